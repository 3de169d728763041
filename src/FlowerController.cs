/*
 * A flower that registers with FlowerManager on Awake, starts with the young animation, and
 * switches to the mature one when Grow is called. On Start it finds the Ground, Overlays and
 * Stacks tilemaps by name. It also converts its world position to a grid cell, with z flattened to
 * 0. Each frame it logs whether ground exists in that cell. It destroys itself when an overlay
 * tile covers the cell.
 */
using DoodleStudio95;
using UnityEngine;
using UnityEngine.Tilemaps;

public class FlowerController : MonoBehaviour {

    public DoodleAnimationFile selectedDoodle;
    public DoodleAnimationFile youngFlower;
    public DoodleAnimationFile matureFlower;

    DoodleAnimator animator;

    public Tilemap groundMap;
    public Tilemap stacksMap;
    public Tilemap overlayMap;
    private Tile thisTile;
    private Vector3Int groundPosition;
    public Vector3Int flowerGridPosition;
    // Start is called before the first frame update

    void Awake() {
        // Registering in Awake puts the flower in the list before any day-end Propagate can run.
        FlowerManager.Register(this);
    }
    void Start() {
        animator = GetComponent<DoodleAnimator>();
        animator.ChangeAnimation(youngFlower);

        groundMap = GameObject.Find("Ground").GetComponent<Tilemap>();
        overlayMap = GameObject.Find("Overlays").GetComponent<Tilemap>();
        stacksMap = GameObject.Find("Stacks").GetComponent<Tilemap>();


        flowerGridPosition = groundMap.WorldToCell(transform.position);
        // Drops z so lookups hit the ground layer; a cell of (3,-2,5) is checked as (3,-2,0).
        groundPosition = new Vector3Int(flowerGridPosition.x, flowerGridPosition.y, 0);
        thisTile = groundMap.GetTile<Tile>(groundPosition);
        Debug.Log("Flower at " + flowerGridPosition + " has ground at " + groundPosition);

    }
    public void Grow() {
        // Uses the animator assigned in Start, so it needs Start to have run first.
        animator.ChangeAnimation(matureFlower);
    }
  

    // Update is called once per frame
    void Update() {


        if(!groundMap.HasTile(groundPosition)) {
            Debug.Log("A flower at " + flowerGridPosition + "thinks there's no ground at location " + groundPosition);
        }
        else {
            Debug.Log("Flower at " + flowerGridPosition + "thinks it has ground at " + groundPosition);
        }
        // An overlay tile on the cell destroys the flower, checked every frame; it leaves
        // FlowerManager's list first so Propagate never reaches it.
        if (overlayMap.HasTile(groundPosition)){
            Debug.Log("A flower was on private property" + groundPosition);
            FlowerManager.AllFlowers.Remove(this);
            Destroy(this.gameObject);
        }

       
        
    }
}
