using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Walks the player straight to a chosen cell and drops it where there is no ground.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance {
        get;
        private set;
    }

    public Tilemap groundMap;
    public List<int> agreements = new List<int>();
    public bool falling;
    public bool inputLock;
    public float speed;
    Vector3 walkTarget;
    bool walking;

    void Awake() {
        Instance = this;
    }

    /// <summary>
    /// A cell with a nav obstacle is swapped for the nearest walkable one.
    /// </summary>
    public void walkToLocation(Vector3Int cell) {
        if (GameController.Instance.navMap.HasTile(cell)) {
            cell = GridFunctions.Instance.getNearestWalkableTile(cell);
        }
        walkTarget = groundMap.CellToWorld(cell);
        walking = true;
    }

    // Update is called once per frame
    void Update() {
        Vector3Int playerGridPosition = groundMap.WorldToCell(transform.position);
        // Falls once, like a neighbour; GameController ends the game when it is far enough down.
        if (!groundMap.HasTile(new Vector3Int(playerGridPosition.x, playerGridPosition.y, 0)) && !falling) {
            falling = true;
            walking = false;
            GetComponent<Rigidbody2D>().gravityScale = 15;
        }

        if (walking) {
            transform.position = Vector3.MoveTowards(transform.position, walkTarget, speed * Time.deltaTime);
        }
    }
}
