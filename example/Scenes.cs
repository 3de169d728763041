// The scenes in build order, built in code as the Unity editor's scene files would hold them.
// Art and sound are blank placeholders.
using System.Collections.Generic;
using DoodleStudio95;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Each scene is a method that creates its objects in code. Register puts these methods in build
/// order so that Engine.Load(i) runs the i-th one.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing first keeps a second Register call from adding duplicates. Desktop then sits at
        // index 0 and Level at index 1, matching Engine.Load(0) and the scene index that Look
        // prints.
        SceneManager.scenesInBuild.Clear();
        SceneManager.scenesInBuild.Add(Desktop);
        SceneManager.scenesInBuild.Add(Level);
    }

    /// <summary>A fresh play: the static lists start empty.</summary>
    static void ClearStatics()
    {
        // Scripts add themselves to these static lists (ObeliskController does so in Awake), and a
        // scene load only marks the old objects destroyed. Without this step, a reloaded scene
        // would list the old entries next to the new ones. It runs while the scene is being built,
        // before any Awake, so the new registrations come after the clear.
        ObeliskManager.AllObelisks.Clear();
        FlowerManager.AllFlowers.Clear();
        GUIController.AllIcons.Clear();
        GridCursor.Interactables.Clear();
    }

    static GameObject Make(string name, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// With no parent, the label is top-level and always visible to Look. With a parent, it is
    /// shown only while that parent is active in the hierarchy.
    /// </summary>
    static Text Label(string name, string text, GameObject parent = null)
    {
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        label.transform.parent = parent?.transform;
        return label;
    }

    /// <summary>
    /// Assets are bare objects carrying only a name, which is all the output prints for them.
    /// </summary>
    static Tilemap Map(string name) => new GameObject(name).AddComponent<Tilemap>();
    static Tile Tile(string name) => new Tile { name = name };
    static AudioClip Clip(string name) => new AudioClip { name = name };
    static DoodleAnimationFile Doodle(string name) => new DoodleAnimationFile { name = name };

    /// <summary>Scene 0: a desktop with the Game and ReadMe icons.</summary>
    public static void Desktop()
    {
        ClearStatics();
        Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
        canvas.scaleFactor = 2;
        new GameObject("GUIController").AddComponent<GUIController>();

        IconBehavior game = Icon("Game", canvas, new Vector2(40, 40));
        game.doubleClickEvent.AddListener(game.startGame);

        IconBehavior readMe = Icon("ReadMe", canvas, new Vector2(40, 120));
        readMe.doubleClickEvent.AddListener(readMe.openPanel);
        // The panel's children are created while it is still active and hidden at the end. Until
        // openPanel runs, "ui Close" cannot find the Close button, because Find ignores inactive
        // hierarchies.
        readMe.panel = new GameObject("Panel");
        Label("PanelText", "Walk the land of the obelisks. Sign their work agreements and pay the stones you owe.", readMe.panel);
        Button close = new GameObject("Close").AddComponent<Button>();
        close.transform.parent = readMe.panel.transform;
        close.onClick.AddListener(readMe.closePanel);
        readMe.panel.SetActive(false);
    }

    static IconBehavior Icon(string name, Canvas canvas, Vector2 position)
    {
        GameObject g = new GameObject(name);
        g.AddComponent<RectTransform>().anchoredPosition = position;
        g.AddComponent<Image>();
        IconBehavior icon = g.AddComponent<IconBehavior>();
        // canvas is a private serialized field, so it is set by reflection the way a scene file
        // would set it.
        Engine.Serialize(icon, "canvas", canvas);
        // A fresh event is assigned here because Desktop adds its listener right after Icon
        // returns.
        icon.doubleClickEvent = new UnityEvent();
        icon.icon = new GameObject(name + "Sprite");
        icon.icon.AddComponent<Image>();
        icon.text = Label(name + "Label", name);
        return icon;
    }

    /// <summary>
    /// Scene 1: ground of rows 0 to 4, split by the empty column x 12, with foundation blocks at
    /// (2, 2) and (8, 2).
    /// </summary>
    public static void Level()
    {
        ClearStatics();
        new GameObject("Grid").AddComponent<Grid>();
        Tilemap ground = Map("Ground"), stacks = Map("Stacks"), overlays = Map("Overlays"), nav = Map("Nav");
        Tile grass = Tile("ground"), foundation = Tile("foundation_block");
        // Ground spans x 0 to 16 and y 0 to 4, leaving out column 12, which gives 16 × 5 = 80
        // cells. A player walking across x 12 finds no ground tile below and starts to fall in
        // PlayerController.Update.
        for (int x = 0; x <= 16; x++)
            for (int y = 0; y <= 4; y++)
                if (x != 12) ground.SetTile(new Vector3Int(x, y, 0), grass);
        // The foundation tiles replace grass, so those two cells still count as ground for
        // HasTile.
        ground.SetTile(new Vector3Int(2, 2, 0), foundation);
        ground.SetTile(new Vector3Int(8, 2, 0), foundation);

        GameObject player = Make("Player", 5, 0);
        player.tag = "Player";
        player.AddComponent<BoxCollider2D>();
        // The frame loop applies gravity to every Rigidbody2D. A scale of 0 keeps the player in
        // place until PlayerController raises it to 15 where there is no ground.
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        // Fields set after AddComponent are already in place when Awake and Start run, because
        // Awake waits until the whole scene is built.
        PlayerController playerController = player.AddComponent<PlayerController>();
        playerController.groundMap = ground;
        playerController.speed = 3;
        // Camera.ScreenToWorldPoint returns the point unchanged, so the X Y of a click command are
        // world coordinates, and the camera's own position does not shift them.
        GameObject camera = Make("Main Camera", 5, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();

        GridFunctions gridFunctions = new GameObject("GridFunctions").AddComponent<GridFunctions>();
        // groundMap and navMap are private serialized fields, filled by reflection.
        Engine.Serialize(gridFunctions, "groundMap", ground);
        Engine.Serialize(gridFunctions, "navMap", nav);
        new GameObject("GridCursor").AddComponent<GridCursor>();

        MessageManager messages = new GameObject("MessageManager").AddComponent<MessageManager>();
        messages.messageScroll = new GameObject("MessageScroll");
        messages.messageScroll.AddComponent<Animator>();
        messages.scrollText = Label("MessageText", "");

        GameObject letter = new GameObject("Letter");
        letter.AddComponent<Animator>();
        letter.AddComponent<AgreementBehavior>();
        // AgreementBehavior.Start finds this object by the exact name "LetterText", so renaming it
        // would leave the letter's text unset.
        Label("LetterText", "");
        BillBehavior bill = new GameObject("Bill").AddComponent<BillBehavior>();
        bill.billAnimator = bill.gameObject.AddComponent<Animator>();
        bill.billAudio = bill.gameObject.AddComponent<AudioSource>();
        bill.billSound = Clip("bill");
        Label("BillText", "");
        new GameObject("Scroll").AddComponent<Animator>();
        // This label is disabled, so Look never lists it.
        Label("scrollText", "").enabled = false;
        GameObject gameOver = new GameObject("GameOver");
        Label("GameOverText", "GAME OVER", gameOver);

        // A prefab is removed from the scene, so it gets no Awake or Update and appears in no
        // Find. Only its clones run.
        GameObject domain = Engine.Prefab("Domain");
        domain.AddComponent<Tilemap>();
        // The trigger only reports contacts when the other collider's object has a Rigidbody2D,
        // which the player and the neighbours carry.
        domain.AddComponent<TilemapCollider2D>().isTrigger = true;
        domain.AddComponent<DomainBehavior>();
        GameObject obelisk = Engine.Prefab("Obelisk");
        obelisk.AddComponent<AudioSource>();
        ObeliskController obeliskController = obelisk.AddComponent<ObeliskController>();
        // Instantiate remaps only references that point to the original object, so every obelisk
        // clone keeps this same domain prefab and instantiates its own territory from it in Start.
        obeliskController.domain = domain;
        obeliskController.pageflip = Clip("pageflip");

        Neighbor("Neighbor1", 5, 4, ground, "The obelisks keep count of every stone.");
        // This neighbour stands at (12, 2), inside the column that has no ground.
        Neighbor("Neighbor2", 12, 2, ground, "Don't look down.");
        Flower("Flower1", 3, 2);
        Flower("Flower2", 14, 3);
        FlowerManager flowers = new GameObject("FlowerManager").AddComponent<FlowerManager>();

        GameController gameController = new GameObject("GameController").AddComponent<GameController>();
        gameController.gameOverScreen = gameOver;
        gameController.groundMap = ground;
        gameController.stacksMap = stacks;
        gameController.overlayMap = overlays;
        gameController.navMap = nav;
        gameController.block = Tile("obelisk_base");
        gameController.stackBlock = Tile("obelisk_block");
        gameController.capstone = Tile("obelisk_capstone");
        gameController.pathStop = Tile("path_stop");
        gameController.domainPatterns = new[] { Tile("domain_a"), Tile("domain_b") };
        gameController.obelisk = obelisk;
        gameController.player = player;
        gameController.dayLength = 20;
        gameController.flowerManager = flowers;
        gameController.bill = bill;
    }

    /// <summary>
    /// Each neighbour gets a 1 × 2 trigger box and a gravity-free body, so trigger contacts with
    /// the player are reported. Its bubble and message objects start inactive.
    /// </summary>
    static void Neighbor(string name, int x, int y, Tilemap ground, string message)
    {
        GameObject g = Make(name, x, y);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Rigidbody2D>().gravityScale = 0;
        g.AddComponent<AudioSource>();
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(1, 2);
        NeighborBehavior neighbor = g.AddComponent<NeighborBehavior>();
        // interactionColliders is private, so the list holding the trigger box is set by
        // reflection.
        Engine.Serialize(neighbor, "interactionColliders", new List<Collider2D> { box });
        neighbor.groundMap = ground;
        neighbor.message = message;
        neighbor.lamentSound = Clip("lament");
        neighbor.shadow = new GameObject(name + "Shadow");
        neighbor.shadow.AddComponent<SpriteRenderer>();
        neighbor.wordBubble = new GameObject(name + "Bubble");
        neighbor.wordBubble.AddComponent<Animator>();
        neighbor.wordBubble.SetActive(false);
        neighbor.bubbleMessage = Label(name + "Message", "").gameObject;
        neighbor.bubbleMessage.SetActive(false);
    }

    static void Flower(string name, int x, int y)
    {
        GameObject g = Make(name, x, y);
        g.AddComponent<DoodleAnimator>();
        FlowerController flower = g.AddComponent<FlowerController>();
        flower.youngFlower = Doodle("youngFlower");
        flower.matureFlower = Doodle("matureFlower");
    }
}
