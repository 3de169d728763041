using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

// The scenes and the game's static lists are shared, so the tests run one at a time.
public class GameTests
{
    /// <summary>Builds a scene of example/ with Random seeded, and runs its first frame.</summary>
    static void Play(int scene, int seed = 1)
    {
        Scenes.Register();
        UnityEngine.Random.InitState(seed);
        Engine.Load(scene);
        Engine.Frame();
    }

    static void Type(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    static string TileAt(Tilemap map, Vector3Int cell) => map.GetTile<Tile>(cell)?.name;

    [Fact]
    public void LevelRaisesAnObeliskWithATerritoryOnEachFoundationBlock()
    {
        Play(1);
        Type("wait 0.1");
        GameController game = GameController.Instance;

        Assert.Equal(new[] { 1, 2 }, ObeliskManager.AllObelisks.Select(ob => ob.obID));
        foreach (ObeliskController ob in ObeliskManager.AllObelisks)
        {
            Vector3Int cell = ob.obCoords;
            Assert.Equal("foundation_block", TileAt(game.groundMap, cell));
            Assert.InRange(ob.obHeight, 6, 9);
            Assert.Equal("obelisk_base", TileAt(game.stacksMap, cell with { z = 1 }));
            for (int z = 2; z <= ob.obHeight; z++) Assert.Equal("obelisk_block", TileAt(game.stacksMap, cell with { z = z }));
            Assert.Equal("obelisk_capstone", TileAt(game.stacksMap, cell with { z = ob.obHeight + 1 }));
            Assert.True(game.navMap.HasTile(cell));
            foreach (Vector3Int territory in new[] { cell with { x = cell.x - 2 }, cell with { x = cell.x + 1 }, cell with { y = cell.y + 1 } })
                Assert.Equal(ob.domainTile, game.overlayMap.GetTile<Tile>(territory));
        }
        Assert.True(game.navMap.HasTile(new Vector3Int(12, 0, 0)));
        Assert.False(game.navMap.HasTile(new Vector3Int(5, 0, 0)));
    }
}
