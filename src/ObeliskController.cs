using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// One obelisk: makes and paints its territory at start, keeps what the player owes it, and can
/// close its territory to walking.
/// </summary>
public class ObeliskController : MonoBehaviour
{
    public string obName;
    public int obID;
    public int obHeight;
    public Vector3Int obCoords;
    public Tile domainTile;
    public AudioClip pageflip;
    public int playerDebt;
    public bool delinquent;

    public GameObject domain;
    DomainBehavior domainBehavior;

    void Awake() {
        ObeliskManager.Register(this);
    }

    // Start is called before the first frame update
    void Start() {
        GameObject thisDomain = Instantiate(domain, transform.position, Quaternion.identity);
        domainBehavior = thisDomain.GetComponent<DomainBehavior>();
        domainBehavior.obeliskID = obID;
        domainBehavior.obeliskName = obName;
        domainBehavior.obeliskHeight = obHeight;
        domainBehavior.domainCells = GridFunctions.Instance.getRange(obCoords, 2);

        // The territory is the domain's own trigger area and private property on the overlay map.
        Tilemap domainMap = thisDomain.GetComponent<Tilemap>();
        foreach (Vector3Int cell in domainBehavior.domainCells) {
            domainMap.SetTile(cell, domainTile);
            GameController.Instance.overlayMap.SetTile(cell, domainTile);
        }
    }

    /// <summary>
    /// Puts nav obstacles over the territory of obelisk id, or clears them when block is false.
    /// </summary>
    public void BlockDomainToggle(int id, bool block) {
        foreach (Vector3Int cell in ObeliskManager.GetByID(id).domainBehavior.domainCells) {
            GameController.Instance.navMap.SetTile(cell, block ? GameController.Instance.pathStop : null);
        }
    }
}
