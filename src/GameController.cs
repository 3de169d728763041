/*
 * Builds the level in Start and runs the game's day cycle in Update. Start scans the ground
 * tilemap: every empty cell becomes a nav obstacle, and every foundation_block cell gets an
 * obstacle and an obelisk with a random name, a height of 6 to 9, and a sequential ID.
 * SetObstacles then marks cells that hold stack tiles. Update ends the game when the player falls
 * too low. Every dayLength seconds it grows the flowers and bills the player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;

public class GameController : MonoBehaviour {
    public static GameController Instance {
        get;
        private set;
    }

    public GameObject gameOverScreen;

    /// <summary>
    /// Static, so it survives scene loads; Start resets it so a reloaded scene does not begin in
    /// the game-over state.
    /// </summary>
    public static bool gameOver;

    private Grid grid;

    public Tilemap groundMap;
    public Tilemap stacksMap;
    public Tilemap overlayMap;
    public Tilemap navMap;


    public Tile block;
    public Tile stackBlock;
    public Tile capstone;
    public Tile pathStop;
    public Tile[] domainPatterns;
    Tile defaultPattern;

    public GameObject obelisk;
    /// <summary>
    /// Added to for each obelisk without being reset, so any value set in the inspector is included
    /// in the total.
    /// </summary>
    public int numberOfObelisks;

    public GameObject player;

    public float dayLength;
    public FlowerManager flowerManager;
    public BillBehavior bill;
    float dayTime;
    void Awake() {
        Instance = this;
    }


    // Start is called before the first frame update
    void Start()
    {
        gameOver = false;
        gameOverScreen.SetActive(false);

        int obeliskID = 1;

        // domainPatterns must hold at least one tile, or this indexing throws.
        defaultPattern = domainPatterns[0];


        // Scans from -size to size-1 on each axis; for example, size.x 20 covers x from -20 to 19,
        // and cells outside that range are never visited.
        for (int x = -groundMap.size.x; x < groundMap.size.x; x++) {
            for (int y = -groundMap.size.y; y < groundMap.size.y; y++) {


                Tile groundTile = groundMap.GetTile<Tile>(new Vector3Int(x, y, groundMap.origin.z));


                if (groundTile != null) {
                    if (groundTile.name == "foundation_block") {
                        navMap.SetTile(new Vector3Int(x, y, groundMap.origin.z), pathStop);
                        Debug.Log ("setting nav obstacle at " + new Vector3Int(x, y, groundMap.origin.z));

                       // The integer Random.Range excludes its upper bound, so heights run from 6
                       // to 9.
                       GrowObelisk(new Vector3Int(x, y, groundMap.origin.z), UnityEngine.Random.Range(6, 10), obeliskID);
                        numberOfObelisks = numberOfObelisks + 1;

                        // IDs count up from 1 in scan order, x outer and y inner, so the lowest x
                        // column is numbered first.
                        obeliskID = obeliskID + 1;


                    }
                }
                else {
                    navMap.SetTile(new Vector3Int(x, y, groundMap.origin.z), pathStop);
              
                }
                

            }
        }
        SetObstacles();
    }

    /// <summary>
    /// Joins one random pick from each of three lists (13, 17 and 17 entries), giving 3757 equally
    /// likely draws. Names can repeat, and "ron" appears twice in the third list, so it comes up
    /// twice as often. For example, indices 0, 0, 0 give "C'xithothagn".
    /// </summary>
    string NameObelisk() {
        List<string> first = new List<string>();
        first.Add("C'");
        first.Add("F'");
        first.Add("H'");
        first.Add("Na-");
        first.Add("Nafl'");
        first.Add("Ng'");
        first.Add("Nnn-");
        first.Add("Ph'");
        first.Add("Y");
        first.Add("Ul");
        first.Add("Zor");
        first.Add("Lu");
        first.Add("Omn");
        int namepart1 = UnityEngine.Random.Range(0, first.Count);
        string namepart1string = first[namepart1];


        List<string> second = new List<string>();
        second.Add("xitho");
        second.Add("ftaghu");
        second.Add("ni'");
        second.Add("nulla");
        second.Add("xtax'");
        second.Add("zump");
        second.Add("narga");
        second.Add("thilho");
        second.Add("hai");
        second.Add("ro");
        second.Add("nagulo");
        second.Add("ulvo");
        second.Add("lumno");
        second.Add("bonda");
        second.Add("arga");
        second.Add("pepsi");
        second.Add("blyxo");
        int namepart2 = UnityEngine.Random.Range(0, second.Count);
        string namepart2string = second[namepart2];


        List<string> third = new List<string>();
        third.Add("thagn");
        third.Add("toth");
        third.Add("vul");
        third.Add("hotep");
        third.Add("bugg'");
        third.Add("vagl");
        third.Add("narga");
        third.Add("ron");
        third.Add("'ilyaa");
        third.Add("ron");
        third.Add("dron");
        third.Add("yarnak");
        third.Add("ulth");
        third.Add("stelae");
        third.Add("chuck");
        third.Add("oth");
        third.Add("zon");
        int namepart3 = UnityEngine.Random.Range(0, third.Count);
        string namepart3string = third[namepart3];

        return namepart1string + namepart2string + namepart3string;
    }

    void GrowObelisk(Vector3Int coords, int height, int obeliskNumber ) {


        Vector3 centerCoords = groundMap.CellToWorld(coords);
        
        GameObject thisObelisk = Instantiate(obelisk, centerCoords, Quaternion.identity);
        ObeliskController thisObeliskController = thisObelisk.GetComponent<ObeliskController>();
        thisObeliskController.obName = NameObelisk();
        thisObeliskController.obID = obeliskNumber;
        thisObeliskController.obHeight = height;
        thisObeliskController.obCoords = coords;

        // Each obelisk gets a random domain pattern, so two obelisks can share one.
        int randomNumber = UnityEngine.Random.Range(0, domainPatterns.Length);
        thisObeliskController.domainTile = domainPatterns[randomNumber];

        // With coords.z 0 and height 7, the base block goes to z 1, stack blocks to z 2 through 7,
        // and the capstone to z 8.
        Vector3Int baseCoords = new Vector3Int(coords.x, coords.y, coords.z +1 ); // push them up 1 z 
        stacksMap.SetTile(baseCoords, block);
      

        // Runs height-1 times, filling z 2 to height.
        for (int h = 1; h <= height-1; h++) {
            Vector3Int newPos = new Vector3Int(coords.x, coords.y, h + 1);
            stacksMap.SetTile(newPos, stackBlock);
        }

        Vector3Int capstoneCoords = new Vector3Int(coords.x, coords.y, height + 1);
        stacksMap.SetTile(capstoneCoords, capstone);

    }

    public void SetObstacles() { 
        for (int x = -stacksMap.size.x; x < stacksMap.size.x; x++) {
            for (int y = -stacksMap.size.y; y < stacksMap.size.y; y++) {
                // Only the stacks layer at groundMap.origin.z is read; tiles on other z layers add
                // no obstacle.
                Tile stackTile = stacksMap.GetTile<Tile>(new Vector3Int(x, y, groundMap.origin.z));
                if(stackTile != null) {
                    navMap.SetTile(new Vector3Int(x, y, groundMap.origin.z), pathStop);
                }
            }
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Once set, gameOver stays true until a new Start, so the screen stays shown.
        if (player.transform.position.y < -40) {
            gameOver = true;
        }

        if (gameOver) {
            gameOverScreen.SetActive(true);

        }

        // At each day's end the flowers grow and every obelisk still owed stones under an
        // agreement bills the player.
        dayTime += Time.deltaTime;
        if (dayTime >= dayLength) {
            // Resetting to 0 drops any overshoot; with dayLength 60, a frame ending at 60.3 starts
            // the next day at 0, not 0.3.
            dayTime = 0;
            flowerManager.Propagate();
            foreach (ObeliskController ob in ObeliskManager.AllObelisks) {
                if (PlayerController.Instance.agreements.Contains(ob.obID) && ob.playerDebt > 0) {
                    // Nothing here clears the flag again, even after the debt is paid.
                    ob.delinquent = true;
                    // Every qualifying obelisk bills in the same frame through one shared letter,
                    // so only the last obelisk's text stays shown.
                    bill.WriteBill(ob);
                }
            }
        }

    }
}
