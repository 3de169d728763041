/*
 * Integration tests drive the game through typed commands such as click, wait, ui and drag, then
 * check tile maps, positions, texts, flags and the camera. Each test begins with Play, which
 * registers the scenes, seeds Random, loads one scene and runs a frame before any command. The
 * small helpers below then read objects back by name or through singletons. Scene 0 holds the
 * desktop icons, and opening the Game icon loads scene 1: the level with two obelisks, their
 * territories and a gap.
 */
using System.Linq;
using DoodleStudio95;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

// The scenes and the game's static lists are shared, so the tests run one at a time.
public class GameTests
{
    /// <summary>
    /// Builds a scene of example/ and runs its first frame. With seed 3 the pawn over the gap
    /// leaves its debt to obelisk 2.
    /// </summary>
    static void Play(int scene, int seed = 3)
    {
        Scenes.Register();
        // The seed is set before Load so the scene builds from the same random sequence each run;
        // the debt and billing assertions assume seed 3.
        UnityEngine.Random.InitState(seed);
        Engine.Load(scene);
        Engine.Frame();
    }

    static void Type(params string[] lines)
    {
        // Lines run in the given order, so a wait after a click gives the walk that much time
        // before the next command.
        foreach (string line in lines) Commands.Run(line);
    }

    static PlayerController Player => PlayerController.Instance;
    /// <summary>
    /// First throws when no object in Engine.Active has the name, so a missing object fails the
    /// test with an exception rather than giving null.
    /// </summary>
    static GameObject Named(string name) => Engine.Active.First(g => g.name == name);
    static string TextOf(string name) => Named(name).GetComponent<Text>().text;
    static Vector3 At(float x, float y) => new Vector3(x, y, 0);

    /// <summary>
    /// Gives null when the cell is empty or its tile is not a Tile.
    /// </summary>
    static string TileAt(Tilemap map, Vector3Int cell) => map.GetTile<Tile>(cell)?.name;

    [Fact]
    public void LevelRaisesAnObeliskWithATerritoryOnEachFoundationBlock()
    {
        Play(1);
        Type("wait 0.1");
        GameController game = GameController.Instance;

        // Exactly two obelisks are expected, with IDs 1 and 2 in that order.
        Assert.Equal(new[] { 1, 2 }, ObeliskManager.AllObelisks.Select(ob => ob.obID));
        foreach (ObeliskController ob in ObeliskManager.AllObelisks)
        {
            Vector3Int cell = ob.obCoords;
            Assert.Equal("foundation_block", TileAt(game.groundMap, cell));
            Assert.InRange(ob.obHeight, 6, 9);
            Assert.Equal("obelisk_base", TileAt(game.stacksMap, cell with { z = 1 }));
            // The stack sits on the stacks map above the foundation cell: the base is at z 1,
            // blocks fill z 2 to obHeight, and the capstone is at obHeight + 1, so a height of 6
            // spans z 1 to 7.
            for (int z = 2; z <= ob.obHeight; z++) Assert.Equal("obelisk_block", TileAt(game.stacksMap, cell with { z = z }));
            Assert.Equal("obelisk_capstone", TileAt(game.stacksMap, cell with { z = ob.obHeight + 1 }));
            Assert.True(game.navMap.HasTile(cell));
            // The territory cells checked are two to the left, one to the right and one above the
            // foundation cell.
            foreach (Vector3Int territory in new[] { cell with { x = cell.x - 2 }, cell with { x = cell.x + 1 }, cell with { y = cell.y + 1 } })
                Assert.Equal(ob.domainTile, game.overlayMap.GetTile<Tile>(territory));
        }
        Assert.True(game.navMap.HasTile(new Vector3Int(12, 0, 0)));
        Assert.False(game.navMap.HasTile(new Vector3Int(5, 0, 0)));
    }

    [Fact]
    public void DesktopIconsSelectDragAndOpen()
    {
        Play(0);
        IconBehavior game = GUIController.AllIcons[0], readMe = GUIController.AllIcons[1];
        Color white = new Color(255, 255, 255), black = new Color(0, 0, 0);

        Type("ui Game");
        // Selecting an icon inverts it to a black image with white text.
        Assert.Equal((black, white), (game.GetComponent<Image>().color, game.text.color));
        Type("ui ReadMe");
        // Selecting ReadMe restores Game's colours, so only one icon shows as selected at a time.
        Assert.Equal((white, black), (game.GetComponent<Image>().color, game.text.color));
        Assert.Equal((black, white), (readMe.GetComponent<Image>().color, readMe.text.color));

        Type("drag ReadMe 10 -20");
        // After a drag by (10, -20), ReadMe sits at (45, 110), which means it started at (35, 130)
        // if the delta is added unscaled.
        Assert.Equal(new Vector2(45, 110), readMe.GetComponent<RectTransform>().anchoredPosition);

        // The trailing 2 acts as a double click, which opens the icon's panel; ui Close hides it
        // again.
        Type("ui ReadMe 2");
        Assert.True(readMe.panel.activeSelf);
        Type("ui Close");
        Assert.False(readMe.panel.activeSelf);

        Type("ui Game 2");
        // Opening Game switches the active scene to build index 1 within the command, and the
        // level's GameController exists afterwards.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameController.Instance);
    }

    [Fact]
    public void PlayerWalksToTheClickedCellOrTheNearestWalkableOne()
    {
        Play(1);
        Type("click 6 0", "wait 1");
        Assert.Equal(At(6, 0), Player.transform.position);

        Type("click 8 2", "wait 2");
        // Cell (8, 2) is not walkable, so the walk ends at (7, 2), the nearest walkable cell.
        Assert.Equal(At(7, 2), Player.transform.position);
    }

    [Fact]
    public void TerritoryOffersTheAgreementThenShowsTheStonesOwed()
    {
        Play(1);
        ObeliskController obelisk = ObeliskManager.GetByID(1);
        Type("click 4 2", "wait 2");
        // Reaching territory cell (4, 2) with no agreement shows that obelisk's letter and locks
        // input.
        Assert.Contains(obelisk.obName, TextOf("LetterText"));
        Assert.True(Player.inputLock);

        Type("ui Letter");
        // Clicking the letter records obelisk 1's ID in agreements and unlocks input.
        Assert.Equal(new[] { 1 }, Player.agreements);
        Assert.False(Player.inputLock);

        Type("click 5 0", "wait 1", "click 4 2", "wait 1");
        // Leaving for (5, 0) and coming back with the agreement in place shows the scroll with 0
        // stones instead of the letter.
        Assert.Equal("0 stones", TextOf("scrollText"));
        Transform camera = CameraController.Instance.transform, scroll = Named("Scroll").transform;
        Assert.Equal(scroll, CameraController.Instance.overrideFollowTarget);
        float distance = (scroll.position - camera.position).magnitude;
        Type("wait 0.2");
        // After 0.2 the camera must be partway to the scroll: at least 0.01 closer than before,
        // but still more than 0.01 away.
        Assert.InRange((scroll.position - camera.position).magnitude, 0.01f, distance - 0.01f);

        Type("click 5 0", "wait 1");
        Assert.Null(CameraController.Instance.overrideFollowTarget);
        // Walking off the territory clears the override, and after wait 1 the camera is exactly on
        // the player again.
        Assert.Equal(Player.transform.position, camera.position);
    }

    [Fact]
    public void NeighborsTalkLeadThePlayerAndFallWithTheirDebt()
    {
        Play(1);
        NeighborBehavior overTheGap = Named("Neighbor2").GetComponent<NeighborBehavior>();
        Type("wait 0.2", "click 5 4", "wait 2");
        // The click at (5, 4) ends with the player on (5, 3), next to the first neighbour, whose
        // message is then shown.
        Assert.Equal(At(5, 3), Player.transform.position);
        Assert.Equal("The obelisks keep count of every stone.", TextOf("Neighbor1Message"));
        Assert.True(Named("Neighbor1Message").activeSelf);

        // The pawn must compare equal to null while its debt is still read on the next line, so
        // this relies on the object type's == and not on a null reference.
        Assert.True(overTheGap == null);
        Assert.Equal(overTheGap.debt, ObeliskManager.GetByID(2).playerDebt);
        Assert.Equal("You inhereted the pawn's debt", TextOf("MessageText"));
    }

    [Fact]
    public void DaysEndBillsOnlyAnObeliskWithAnAgreementAndStonesOwed()
    {
        Play(1);
        ObeliskController first = ObeliskManager.GetByID(1), second = ObeliskManager.GetByID(2);
        Type("click 4 2", "wait 2", "ui Letter", "click 5 0", "wait 20");
        // Obelisk 1 has the agreement and only obelisk 2 is owed stones, so the day's end within
        // wait 20 bills neither and leaves the bill text empty.
        Assert.True(second.playerDebt > 0);
        Assert.False(first.delinquent || second.delinquent);
        Assert.Equal("", TextOf("BillText"));
        Assert.Equal("matureFlower", Named("Flower2").GetComponent<DoodleAnimator>().current.name);

        Type("click 7 2", "wait 2", "ui Letter", "wait 20");
        // After the agreement made at (7, 2), the next day marks only obelisk 2 delinquent, since
        // it now has both an agreement and stones owed.
        Assert.True(second.delinquent);
        Assert.False(first.delinquent);
        Assert.Contains(second.obName, TextOf("BillText"));
        Assert.True(Player.inputLock);
        Assert.True(GameController.Instance.navMap.HasTile(new Vector3Int(10, 2, 0)));

        Type("ui Bill");
        Assert.False(Player.inputLock);
        Type("click 5 2", "wait 1", "click 11 2", "wait 1");
        // A delinquent obelisk's scroll adds a DELINQUENT line under its count, for example "5
        // stones" then "DELINQUENT".
        Assert.Equal(second.playerDebt + " stones\nDELINQUENT", TextOf("scrollText"));
    }

    [Fact]
    public void FlowerOnPrivatePropertyDies()
    {
        Play(1);
        Type("wait 0.2");
        // Flower1 stands on private property, so after 0.2 it is gone and Find gives null, while
        // Flower2 remains.
        Assert.Null(GameObject.Find("Flower1"));
        Assert.NotNull(GameObject.Find("Flower2"));
    }

    [Fact]
    public void FallingIntoTheGapEndsTheGame()
    {
        Play(1);
        Type("click 15 0", "wait 5");
        // Clicking (15, 0) leads into the gap, and after wait 5 the player is falling and the
        // game-over screen is shown.
        Assert.True(Player.falling);
        Assert.True(GameController.Instance.gameOverScreen.activeSelf);
    }

    [Fact]
    public void GridFunctionsCountOnlyOrthogonalGroundAndExileWhereNothingIsWalkable()
    {
        Play(1);
        GridFunctions grid = GridFunctions.Instance;
        // Only orthogonal ground cells count, in the order left, below, above; (12, 1) is absent,
        // so it has no ground.
        Assert.Equal(new[] { new Vector3Int(10, 1, 0), new Vector3Int(11, 0, 0), new Vector3Int(11, 2, 0) }, grid.getNeighbors(new Vector3Int(11, 1, 0)));
        Assert.True(grid.hasAtLeastTwoNeighbors(new Vector3Int(11, 0, 0)));
        Assert.False(grid.hasFourNeighbors(new Vector3Int(11, 0, 0)));
        Assert.True(grid.hasFourNeighbors(new Vector3Int(5, 2, 0)));
        Assert.False(grid.hasAtLeastTwoNeighbors(new Vector3Int(17, 0, 0)));

        // Cell (5, 10) has no walkable cell to fall back on, so the result is (0, 0, 0) and the
        // call also shows "exiled from area".
        Assert.Equal(new Vector3Int(0, 0, 0), grid.getNearestWalkableTile(new Vector3Int(5, 10, 0)));
        Assert.Equal("exiled from area", TextOf("MessageText"));
    }

    [Fact]
    public void NoLetterWhileFallingAndNoWalkWhileInputIsLocked()
    {
        Play(1);
        Player.falling = true;
        Type("click 4 2", "wait 2");
        // While falling, the player still walks to (4, 2), but no letter appears and input stays
        // unlocked.
        Assert.Equal(At(4, 2), Player.transform.position);
        Assert.Equal("", TextOf("LetterText"));
        Assert.False(Player.inputLock);

        Player.inputLock = true;
        Type("click 5 0", "wait 1");
        // With input locked, the click at (5, 0) is ignored and the player stays at (4, 2).
        Assert.Equal(At(4, 2), Player.transform.position);
    }
}
