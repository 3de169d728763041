using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public class NeighborBehavior : CursorInteractableMB
{
    public Tilemap groundMap;
    Rigidbody2D rb;
    Vector3Int neighborGridPosition;
    private SpriteRenderer spriteRenderer;
    public GameObject shadow;
    private SpriteRenderer shadowRenderer;
    private bool falling;
    public string message;
    public GameObject wordBubble; //all of the child bits, one sprite
    public GameObject bubbleMessage;  //<-- text the bubble gets set to
    public Animator bubbleAnimator;
    public AudioSource audioSource;
    public AudioClip lamentSound;
    public ObeliskController obelisk;
    public int debt;

    /// <summary>
    /// Setup waits 0.1 seconds before running; Update waits for it, as rb, renderers and the
    /// Animator are unassigned until then.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(.1f);
        rb = GetComponent<Rigidbody2D>();
        falling = false;
        spriteRenderer = GetComponent<SpriteRenderer>();
        shadowRenderer = shadow.GetComponent<SpriteRenderer>();
        bubbleAnimator = wordBubble.GetComponent<Animator>();

        GridCursor.RegisterInteractable(this);

        audioSource = GetComponent<AudioSource>();  //Need a separate audio source so that neighbors can talk at the same time we run the rest of the SFX!

        //Create or associate a domain!
        int domainID = UnityEngine.Random.Range(1, ObeliskManager.AllObelisks.Count + 1);
        obelisk = ObeliskManager.GetByID(domainID);
        // Debt ranges 20 to 999, since the upper bound is exclusive.
        debt = UnityEngine.Random.Range(20,1000);
        Debug.Log("Pawn's debt is " + debt);


    }

    // Update is called once per frame
    void Update()
    {
        if (rb == null) return;
        neighborGridPosition = groundMap.WorldToCell(this.transform.position);
        Debug.Log("The neighbor thinks it's at location " + neighborGridPosition);
        Vector3Int neighborGridStandingPosition = new Vector3Int(neighborGridPosition.x, neighborGridPosition.y, 0);


        // Falling only starts once, because fall sets the flag and the check needs it clear.
        if (!groundMap.HasTile(neighborGridStandingPosition) && !falling)
        {
            Debug.Log("There's no ground at location " + neighborGridStandingPosition);
            fall();
        }

        // Below y of -100 the neighbour has fallen off screen; its debt replaces the obelisk's
        // player debt rather than adding to it.
        if (this.transform.position.y < -100f)
        {
            if (obelisk != null)
            {
                obelisk.playerDebt = debt;
                Debug.Log("You have inherited the pawn's " + debt + " stone debt");
                MessageManager.Instance.ShowMessage("You inhereted the pawn's debt");
            }
            Destroy(this.gameObject);
        }
    }

    //Registers collision with player
    void OnTriggerEnter2D(Collider2D target)
    {
        Debug.Log("Neighbor met something");
        // Only the player opens the bubble; other triggers are logged and ignored.
        if (target.GetComponent<PlayerController>() != null)
        {
            Debug.Log("Neighbor met the player!");
            // set wordBubble in a certain place above the coords
            wordBubble.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 1, 1);
            // assign random pitch
            audioSource.pitch = UnityEngine.Random.Range(.6f, .9f);
            audioSource.PlayOneShot(lamentSound);
            bubbleAnimator.SetTrigger("bubbleIn");
            wordBubble.SetActive(true);
            bubbleMessage.SetActive(true);
            bubbleMessage.GetComponent<Text>().text = message;
            bubbleMessage.GetComponent<Text>().enabled = true;
            
        }
    }

    void OnTriggerExit2D(Collider2D target)
    {
        // Runs for any collider leaving, not just the player.
        bubbleAnimator.SetTrigger("bubbleOut");
        bubbleMessage.GetComponent<Text>().text = " ";
    }

    //helped by: https://forum.unity.com/threads/dropping-objects-out-of-screen.406593/
    void fall()
    {
        // Disabling the collider stops further trigger events during the fall.
        GetComponent<Collider2D>().enabled = false;
        spriteRenderer.flipY = true;
        // A heavy gravity scale makes it reach the y of -100 cutoff quickly.
        rb.gravityScale = 15;
        rb.mass = 2f;
        spriteRenderer.sortingOrder = -1; //comes up behind
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0); //remove from the drawing plane
        shadowRenderer.enabled = false;
        falling = true;
    }

    public override bool hasInteractionThatOverridesWalkOrWorkAtCurrentMousePos(ref GridCursor.CursorType overrideCursorSprite)
    {
        // Hovering claims the click only outside work mode, so work actions still go through.
        if (interactionCollidersHovered() && !GridCursor.workMode)
        {
            //if I wanted to change the cursor sprite, I could do it here.

            return true;
        }
        else
        {
            return false;
        }
        
    }

    public override void doInteraction()
    {
        // Walks the player to the cell under the neighbour, one row below where it is drawn.
        Vector3Int interactableCoords = PlayerController.Instance.groundMap.WorldToCell(this.transform.position);
        interactableCoords.y -= 1;  //walk to the spot that they're floating over, not their exact location, for better standing
        PlayerController.Instance.walkToLocation(interactableCoords);
    }
}
