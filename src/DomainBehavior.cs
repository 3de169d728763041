/*
 * Trigger area for one obelisk's domain. When the player enters, it checks the player's agreements
 * list for obeliskID. Without an agreement, and while not falling, it locks input and shows the
 * agreement letter. With an agreement, it shows a scroll with the current debt above the obelisk
 * and points the camera at it. Leaving the area reverses the scroll and the camera. Start finds
 * its scene objects by name and tag, and gets its ObeliskController from ObeliskManager.GetByID,
 * so obeliskID must be set first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public class DomainBehavior : MonoBehaviour
{



    public int obeliskID;
    public string obeliskName;
    public int obeliskHeight;
    public GameObject playerObject;
    public GameObject obeliskObject;
    private ObeliskController obeliskController;


    public GameObject letterObject;
    public GameObject scrollPopup;
    public GameObject scrollDebtText;
    private bool hasAgreement;
    private bool hasDelinquency;
    public Tilemap obTilemap;


    private Animator letterAnimator;
    public Animator scrollAnimator;
    public AudioSource obeliskAudio;

    public List<Vector3Int> domainCells;

    /// <summary>
    /// Every entering collider is appended and never removed, so repeated entries add duplicates.
    /// </summary>
    public List<Collider2D> triggered = new List<Collider2D>();


    void OnTriggerEnter2D(Collider2D target) {
        Debug.Log($"{obeliskID} collided with {target}", gameObject);

        triggered.Add(target);

       
        // Read before the tag check, so a player object must exist even when a non-player collider
        // enters.
        bool playerFalling = playerObject.GetComponent<PlayerController>().falling;
        if (target.tag == "Player") {

           
            List<int> playerAgreements = playerObject.GetComponent<PlayerController>().agreements;

            // Reset on each entry so a result from an earlier visit is not carried over.
            hasAgreement = false;


            if (playerAgreements.Contains(obeliskID)) {
                hasAgreement = true;
            }
            // A falling player with no agreement gets no letter and no scroll.
            if (!hasAgreement && !playerFalling) {
                
                playerObject.GetComponent<PlayerController>().inputLock = true;
                letterObject.GetComponent<AgreementBehavior>().WriteAgreement(obeliskName, obeliskHeight, obeliskID);
                letterAnimator.SetTrigger("letterIn");
            }

            if (hasAgreement) {
                Vector3 thisObeliskBasePosition = obeliskController.gameObject.transform.position;


                // Places the scroll half the obelisk's height above its base, with z fixed at 1.
                // For example, height 8 gives an offset of 4, so base y 2 puts the scroll at y 6.
                float heightOffset = obeliskHeight* 0.5f;
                Vector3 popupPosition = new Vector3(thisObeliskBasePosition.x, thisObeliskBasePosition.y + heightOffset, 1);
                scrollPopup.transform.position = popupPosition;

                scrollPopup.SetActive(true);
                scrollAnimator.SetTrigger("scrollIn");
                obeliskAudio.PlayOneShot(obeliskController.pageflip);

                scrollDebtText.GetComponent<Text>().text = obeliskController.playerDebt + " stones";
                if (obeliskController.delinquent) {
                    // Replaces the plain debt text set just above with one that adds a delinquency
                    // line.
                    scrollDebtText.GetComponent<Text>().text = obeliskController.playerDebt + " stones\n" + "DELINQUENT";
                }
                scrollDebtText.GetComponent<Text>().enabled = true;

                // The camera lerps toward the scroll until OnTriggerExit2D clears the override.
                CameraController.Instance.SetTarget(scrollPopup.transform);
            }

        }
    }

    /// <summary>
    /// Only the player leaving closes the scroll and plays the page sound.
    /// </summary>
    void OnTriggerExit2D(Collider2D target) {
        if (target.tag != "Player") return;

        
        scrollAnimator.SetTrigger("scrollOut");
        obeliskAudio.PlayOneShot(obeliskController.pageflip);
        // With no override, CameraController's next LateUpdate sets the position straight back to
        // the player offset, with no easing.
        CameraController.Instance.overrideFollowTarget = null;

    }


    // Start is called before the first frame update
    void Start() {
        playerObject = GameObject.FindWithTag("Player");
        scrollPopup = GameObject.Find("Scroll");
        scrollDebtText = GameObject.Find("scrollText");

        letterObject = GameObject.Find("Letter");
        letterAnimator = letterObject.GetComponent<Animator>();

        scrollAnimator = scrollPopup.GetComponent<Animator>();
        // The obelisk must already be registered with ObeliskManager when this Start runs.
        obeliskController = ObeliskManager.GetByID(obeliskID);
        obeliskObject = obeliskController.gameObject;
        obeliskAudio = obeliskObject.GetComponent<AudioSource>();

        obTilemap = this.gameObject.GetComponent<Tilemap>();
    }

    // Update is called once per frame
    void Update() {
       
    }
}
