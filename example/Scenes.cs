// The host's part of the engine: builds scene 0 (the menu) and scene 1 (the game) from code, as the
// editor would. Blank objects stand in for the art.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Levels are laid 100 units apart, so the 16 of them start at x = 0, 100, ..., 1500.
    /// </summary>
    public const int LevelCount = 16;

    public static void Build(int index)
    {
        if (index == 0)
        {
            // Scene 0 holds only the two menu buttons and no GameController, which Program.Status
            // reads as the menu.
            Make("PlayButton").AddComponent<LoadScene>();
            Make("QuitButton").AddComponent<quit>();
            return;
        }

        GameObject game = Make("GameController", tag: "GameController");
        Manager manager = game.AddComponent<Manager>();
        game.AddComponent<Status>();
        game.AddComponent<AudioSource>().Play();
        manager.debugSetDiff = 100f;

        GameObject ui = Make("UIController", tag: "UIController");
        UIController icons = ui.AddComponent<UIController>();
        icons.heart1 = Make("heart1", ui);
        icons.heart2 = Make("heart2", ui);
        // Each boost icon starts with its ON object hidden and its OFF object shown, as for a
        // player with no boosts.
        icons.jumpON = Make("jumpON", ui, active: false);
        icons.jumpOFF = Make("jumpOFF", ui);
        icons.armON = Make("armON", ui, active: false);
        icons.armOFF = Make("armOFF", ui);
        icons.speedON = Make("speedON", ui, active: false);
        icons.speedOFF = Make("speedOFF", ui);

        // Index 0 is the head hit, 1 the broken armour and 2 the objective.
        GameObject sounds = Make("SoundController", tag: "SoundController");
        // AddComponent appends, so GetComponents lists these sources in the order the comment
        // above gives.
        for (int i = 0; i < 3; i++)
        {
            sounds.AddComponent<AudioSource>();
        }

        GameObject hud = Make("HUD");
        hud.AddComponent<pauseScene>();
        manager.levelText = Make("levelText", hud).AddComponent<Text>();
        manager.timer = Make("timer", hud).AddComponent<Text>();
        manager.deathText = Make("deathText", hud).AddComponent<Text>();

        // The end screen starts hidden, and so do its children. Because ReplayButton is made under
        // it, Find reaches that button only once the screen is shown.
        manager.endScreen = Make("EndScreen", active: false);
        manager.totalTimetext = Make("totalTime", manager.endScreen).AddComponent<Text>();
        manager.totalDeathtext = Make("totalDeaths", manager.endScreen).AddComponent<Text>();
        manager.setDiffText = Make("setDiff", manager.endScreen).AddComponent<Text>();
        Make("ReplayButton", manager.endScreen);

        GameObject panel = Make("PausePanel", tag: "PausePanel");
        Make("ResumeButton", panel).AddComponent<resumeScene>();
        Make("QuitGameButton", panel).AddComponent<quiteGame>();

        // The player is built once at the origin and then kept out of the scene. Each level below
        // gets its own copy.
        GameObject player = Box("player", null, "Player", 0f, 0f, 1f, 1f, false);
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        // AddForce divides by mass, so with mass 2 a jump gives half the speed it would at mass 1.
        // Gravity is scaled by 3.
        body.mass = 2f;
        body.gravityScale = 3f;
        body.constraints = RigidbodyConstraints2D.FreezeRotation;
        player.AddComponent<PlayerController>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        // Set after both scripts exist. Instantiate points each copy's fields at that copy's own
        // scripts.
        movement.controller = player.GetComponent<PlayerController>();
        movement.playerAnimator = player.AddComponent<Animator>();
        movement.jumpSound = player.AddComponent<AudioSource>();
        // MakePrefab takes the player out of the scene, so only the level copies take part in
        // frames.
        player.MakePrefab();

        // The bolt is a thin trigger kept as a prefab. The goblins and the bolt throwers are all
        // handed this one object.
        GameObject bolt = Box("bolt", null, "Untagged", 0f, 0f, 0.5f, 0.2f, true);
        bolt.AddComponent<Bolt>();
        bolt.MakePrefab();

        // In the order of Zone.Objects.
        GameObject[] prefabs =
        {
            Goblin("goblin_b", false, false, bolt), Goblin("goblin_a", true, false, bolt), Goblin("goblin_r", false, true, bolt),
            Item("boots_s", 'f'), Item("boots_j", 'j'), Item("boots_a", 'a'), Item("apple_h", 'h'), Item("apple_p", 'p')
        };

        manager.levels = new Level[LevelCount];
        for (int i = 0; i < LevelCount; i++)
        {
            manager.levels[i] = BuildLevel(i, player, bolt, prefabs);
        }
    }

    /// <summary>
    /// One level, 100 units to the right of the last: ground from the start to the objective, a kill
    /// box below, a zone between two turn-around boxes, and the level's traps and platforms.
    /// </summary>
    static Level BuildLevel(int i, GameObject player, GameObject bolt, GameObject[] prefabs)
    {
        // With i = 3, x is 300, the root is named Level4 and expecDiff is 115. The last level, i =
        // 15, gets an expecDiff of 175.
        float x = 100f * i;
        // Made inactive, so nothing in the level is found or run until the root is switched on.
        GameObject root = Make("Level" + (i + 1), active: false);
        Level level = root.AddComponent<Level>();
        level.expecDiff = 100f + 5f * i;
        level.expecTime = 10f;
        level.expecDeath = 1;
        level.player = player;
        level.startingPosition = Make("start", root, x, 0.5f);
        // The copy is placed at the level's start, (x, 0.5), and parented to the root. It
        // therefore hides with its level, while the player prefab itself never runs.
        Object.Instantiate(player, level.startingPosition.transform.position, Quaternion.identity).transform.parent = root.transform;

        // The ground spans x - 2 to x + 22 with its top at y 0. It lies under both turn boxes and
        // the objective at x + 20.
        Box("ground", root, "Platform", x + 10f, -0.5f, 24f, 1f, false);
        // The kill box is 50 wide and spans y -8 to -6, below the ground, so a fall off either end
        // of the ground reaches it.
        Box("killBox", root, "KillBox", x + 10f, -7f, 50f, 2f, true).AddComponent<KillBox>();
        Box("objective", root, "Untagged", x + 20f, 3f, 1f, 6f, true).AddComponent<Objective>().level = level;
        // The turn boxes at x + 3 and x + 17 bracket the zone, which spans x + 5 to x + 15.
        Box("turnLeft", root, "Untagged", x + 3f, 4f, 0.5f, 8f, true).AddComponent<TurnAroundBox>();
        Box("turnRight", root, "Untagged", x + 17f, 4f, 0.5f, 8f, true).AddComponent<TurnAroundBox>();

        Zone zone = Make("zone", root, x + 10f, 0.5f, 10f, 1f).AddComponent<Zone>();
        zone.objLim = 3;
        // The prefab indices follow the array above: goblins are 0 to 2 and items are 3 to 7.
        zone.goblin_b = prefabs[0];
        zone.goblin_a = prefabs[1];
        zone.goblin_r = prefabs[2];
        zone.boots_s = prefabs[3];
        zone.boots_j = prefabs[4];
        zone.boots_a = prefabs[5];
        zone.apple_h = prefabs[6];
        zone.apple_p = prefabs[7];
        level.zones = new[] { zone };

        GameObject trap = Box("trap", root, "Trap", x + 7f, 1.9f, 1f, 2f, true);
        // Frozen on both axes, so the physics step moves it neither by velocity nor by gravity.
        trap.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY;
        trap.AddComponent<FallingTrap>();

        GameObject otherPlat = Box("otherPlat", root, "Platform", x + 10f, 3.5f, 2f, 0.5f, false);
        // Made at the moving block's own place and hidden, then handed to MovingBlock.
        otherPlat.SetActive(false);
        Platform("movingBlock", root, "MovingPlat", x + 10f, 3.5f).AddComponent<MovingBlock>().otherPlat = otherPlat;

        RotatingBlock rotating = Platform("rotatingBlock", root, "Platform", x + 12f, 7f).AddComponent<RotatingBlock>();
        // The pivot sits 2 units left of the block, so the block turns on a circle of radius 2.
        rotating.center = Make("pivot", root, x + 10f, 7f).transform;

        // One unit tall and centred at y -0.5, so its top is level with the ground's top.
        Platform("upDownBox", root, "UpDownBox", x + 18.5f, -0.5f, 1f).AddComponent<RandomUpDownBox>();
        // The thrower stands past the objective, at x + 21.5, and is handed the bolt prefab.
        Make("boltThrower", root, x + 21.5f, 0.5f).AddComponent<BoltThrower>().bolt = bolt;
        return level;
    }

    // A goblin: a body standing on the ground, with triggers for its body and its head.
    static GameObject Goblin(string name, bool armoured, bool ranged, GameObject bolt)
    {
        // The goblin's own collider is solid; only its two children are triggers.
        GameObject goblin = Box(name, null, "Enemy", 0f, 0f, 1f, 1f, false);
        goblin.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        Enemy enemy = goblin.AddComponent<Enemy>();
        enemy.ranged = ranged;
        enemy.bolt = bolt;
        goblin.AddComponent<Status>().isArmored = armoured;
        // These positions are world ones, but the goblin sits at the origin, so they act as
        // offsets. The body covers y -0.5 to 0 and the head covers y 0.2 to 0.5. Each child's e
        // points at the goblin, and Instantiate points a copy's e at the copied goblin.
        Box("body", goblin, "Untagged", 0f, -0.25f, 1f, 0.5f, true).AddComponent<Collision>().e = goblin;
        Box("head", goblin, "Untagged", 0f, 0.35f, 0.5f, 0.3f, true).AddComponent<CollisionHead>().e = goblin;
        return goblin.MakePrefab();
    }

    static GameObject Item(string name, char effect)
    {
        GameObject item = Box(name, null, "Item", 0f, 0f, 0.5f, 0.5f, true);
        item.AddComponent<Item>().effect = effect;
        return item.MakePrefab();
    }

    // A platform that carries the player: a trigger for its script, over a solid child to stand on.
    static GameObject Platform(string name, GameObject parent, string tag, float x, float y, float height = 0.5f)
    {
        // The trigger and its solid child are the same box, so without IgnoreCollision they would
        // contact each other every step.
        GameObject platform = Box(name, parent, tag, x, y, 2f, height, true);
        GameObject solid = Box("solid", platform, "Platform", x, y, 2f, height, false);
        Physics2D.IgnoreCollision(platform.GetComponent<Collider2D>(), solid.GetComponent<Collider2D>());
        return platform;
    }

    static GameObject Box(string name, GameObject parent, string tag, float x, float y, float width, float height, bool trigger)
    {
        GameObject box = Make(name, parent, x, y, width, height, tag: tag);
        // The stub collider is the object's box, so its size comes from the localScale set in
        // Make.
        box.AddComponent<Collider2D>().isTrigger = trigger;
        return box;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, float width = 1f, float height = 1f, string tag = "Untagged", bool active = true)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, 0f);
        // Width and height go into the scale, which the stub collider uses as its size.
        made.transform.localScale = new Vector3(width, height, 1f);
        // Parenting comes after placing. The given position is a world one and stays put, and
        // later moves of the parent carry the child with it.
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        return made;
    }
}
