/*
 * Plays whole game features end to end through the Play helper. Each test builds scene 1 afresh
 * with a fixed random seed and usually removes the goblins first. It then holds keys for a counted
 * number of frames and checks positions, flags, statuses and UI text. Every frame is one fixed
 * step of 0.02 s, so 50 frames stand for one second and the frame counts below are timings. All
 * tests share the engine's one static scene and the Manager's static fields, which is why the last
 * test restores the quit flag and the time scale it changed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test a job of the game, played on the scene that the start builds.</summary>
public class JobTests
{
    [Fact]
    public void the_player_runs_jumps_only_from_the_ground_and_crouches()
    {
        Play.Game();
        Play.Clear("Enemy");
        GameObject player = Play.Player;
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Animator animator = player.GetComponent<Animator>();

        // Holding right for fifty frames is one second of running, and the test expects the player
        // to end near x 8.
        Play.Frames(50, "right");
        Assert.InRange(player.transform.position.x, 7.5f, 8.5f);

        // Space is held for one frame and then let go, so it counts as down in exactly that frame.
        // The five empty frames after it let the jump take effect before the sound, the jumping
        // flag and the height are checked.
        Play.Frames(1, "space");
        Play.Frames(5);
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        Assert.True(animator.GetBool("isJumping"));
        Assert.True(player.transform.position.y > 1f);

        // A second press in the air does not jump again.
        float rising = body.velocity.y;
        // Frames let go of space at the end of the earlier call, so this Hold counts as a fresh
        // press. The vertical speed must still fall, which it could not do if the press had
        // launched a second jump.
        Play.Frames(1, "space");
        Play.Frames(1);
        Assert.True(body.velocity.y < rising);

        // Until waits up to its limit of 1000 frames for the landing, and the player must rest at
        // height 0.5, checked to one decimal place.
        Play.Until(() => !animator.GetBool("isJumping"));
        Assert.Equal(0.5f, player.transform.position.y, 1);

        // The crouch flag must stay set while s is held for ten frames and be cleared two frames
        // after it is let go.
        Play.Frames(10, "s");
        Assert.True(animator.GetBool("isCrouching"));
        Play.Frames(2);
        Assert.False(animator.GetBool("isCrouching"));
    }

    [Fact]
    public void items_heal_poison_and_give_each_boost_with_its_icon()
    {
        Play.Game();
        Play.Clear("Enemy");
        Zone zone = Play.Zone;
        Status status = Play.Status;
        UIController icons = GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>();

        // A poison apple eaten at full health leaves one heart and hides the second heart icon,
        // and a healthy apple then brings both back.
        Play.Eat(zone.apple_p);
        Assert.Equal(1, status.health);
        Assert.False(icons.heart2.activeSelf);
        Play.Eat(zone.apple_h);
        Assert.Equal(2, status.health);
        Assert.True(icons.heart2.activeSelf);

        // Jump force is read before the boots so the jump boost can be checked as a factor. The
        // run speed of 54 is 40 times 1.35, and the jump force must grow by the same 1.35.
        float jumpForce = Play.Player.GetComponent<PlayerController>().jumpForce;
        Play.Eat(zone.boots_s);
        Play.Eat(zone.boots_j);
        Play.Eat(zone.boots_a);
        Assert.Equal(54f, Play.Player.GetComponent<PlayerMovement>().runSpeed, 3);
        Assert.Equal(jumpForce * 1.35f, Play.Player.GetComponent<PlayerController>().jumpForce, 3);
        Assert.True(status.isArmored);
        Assert.True(icons.speedON.activeSelf && icons.jumpON.activeSelf && icons.armON.activeSelf);
        Assert.False(icons.speedOFF.activeSelf || icons.jumpOFF.activeSelf || icons.armOFF.activeSelf);
        // Each item was picked up in its own frame by Eat, so none may be left in the scene.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
    }

    [Fact]
    public void goblins_walk_turn_at_turn_around_boxes_and_ranged_ones_shoot_every_5_s()
    {
        Play.Game();
        Play.Clear("Enemy");
        // A basic goblin placed at x 5 must walk left, ending below x 4.5 after one second. It
        // must then turn and head right again.
        Enemy walker = Play.Spawn(Play.Zone.goblin_b, 5f, 0.5f).GetComponent<Enemy>();
        Play.Frames(50);
        Assert.True(walker.transform.position.x < 4.5f);
        Play.Until(() => !walker.facingLeft);
        float turnedAt = walker.transform.position.x;
        Play.Frames(25);
        Assert.True(walker.transform.position.x > turnedAt);

        // The ranged goblin is timed from its spawn. After 245 frames (4.9 s) there must be no
        // bolt yet, and 10 more frames reach 5.1 s, when a bolt must exist to its left while the
        // shooter stays at x 12.
        GameObject shooter = Play.Spawn(Play.Zone.goblin_r, 12f, 0.5f);
        Play.Frames(245);
        Assert.Null(GameObject.Find("bolt"));
        Play.Frames(10);
        GameObject bolt = GameObject.Find("bolt");
        Assert.NotNull(bolt);
        Assert.True(bolt.transform.position.x < 12f);
        Assert.Equal(12f, shooter.transform.position.x);
    }

    [Fact]
    public void a_goblin_body_costs_a_heart_or_the_armour_and_pushes_the_player_off()
    {
        Play.Game();
        Play.Clear("Enemy");
        Status status = Play.Status;
        GameObject player = Play.Player;

        // The goblin is placed 1.1 to the right of the player, so it reaches the player without
        // the player moving. The hit must take a heart and throw the player up and to the left,
        // away from it.
        Play.Spawn(Play.Zone.goblin_b, 1.1f, 0.5f);
        Play.Until(() => status.health < 2);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 0f);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.x < 0f);

        Play.Clear("Enemy");
        // With armour added, the next body hit must take the armour instead of a heart, so health
        // stays at the 1 left over from the first hit.
        status.addEffect('a');
        Play.Spawn(Play.Zone.goblin_b, player.transform.position.x + 1.1f, 0.5f);
        Play.Until(() => !status.isArmored);
        Assert.Equal(1, status.health);
    }

    [Fact]
    public void landing_on_a_goblin_head_bounces_the_player_and_costs_its_armour_then_its_health()
    {
        Play.Game();
        Play.Clear("Enemy");
        GameObject player = Play.Player;
        GameObject goblin = Play.Spawn(Play.Zone.goblin_a, 5f, 0.5f);
        Status goblinStatus = goblin.GetComponent<Status>();

        // Each pass drops the player from rest, 1.5 above the goblin, and waits for an upward
        // bounce faster than 5. After three bounces the goblin must have lost its armour and then
        // been destroyed, while the player keeps both hearts.
        for (int hit = 0; hit < 3; hit++)
        {
            player.transform.position = goblin.transform.position + new Vector3(0f, 1.5f, 0f);
            player.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            Play.Until(() => player.GetComponent<Rigidbody2D>().velocity.y > 5f);
        }
        Assert.Equal(2, Play.Status.health);
        Assert.False(goblinStatus.isArmored);
        Assert.True(goblin == null);
        Assert.True(GameObject.FindGameObjectWithTag("SoundController").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void bolt_throwers_fire_from_145_and_a_bolt_costs_a_heart_and_is_removed()
    {
        // No bolt thrower is built at difficulty 144, but one is at 145. The first bolt may take
        // up to 351 frames, a little over 7 s, and once it hits, health must fall from 2 to 1 with
        // no bolt left.
        Play.Game(144f);
        Assert.Null(GameObject.Find("boltThrower"));

        Play.Game(145f);
        Play.Clear("Enemy");
        Play.Until(() => GameObject.Find("bolt") != null, limit: 351);
        Play.Until(() => Play.Status.health < 2);
        Assert.Equal(1, Play.Status.health);
        Assert.Null(GameObject.Find("bolt"));
    }

    [Fact]
    public void a_falling_trap_drops_when_the_player_passes_under_and_is_put_back_on_respawn()
    {
        Play.Game(115f);
        Play.Clear("Enemy");
        GameObject trap = GameObject.FindGameObjectWithTag("Trap");
        Vector3 start = trap.transform.position;
        // The trap must not fall during thirty frames while the player stays away from it.
        Play.Frames(30);
        Assert.Equal(start.y, trap.transform.position.y);

        // Running right past x 7 takes the player under the trap, and twenty frames later the trap
        // must have dropped more than one unit.
        Play.Until(() => Play.Player.transform.position.x > 7f, "right");
        Play.Frames(20);
        Assert.True(trap.transform.position.y < start.y - 1f);

        // Killing the player must put the trap back at its start height within one frame, and it
        // must stay there while the respawned player is away.
        Manager.killObject(Play.Player);
        Play.Frames(1);
        Assert.Equal(start.y, trap.transform.position.y);
        Play.Frames(20);
        Assert.Equal(start.y, trap.transform.position.y);
    }

    [Fact]
    public void platforms_move_turn_orbit_rise_and_carry_the_player()
    {
        Play.Game(120f);
        Play.Clear("Enemy");
        GameObject player = Play.Player;

        MovingBlock moving = GameObject.Find("movingBlock").GetComponent<MovingBlock>();
        // The test waits until the moving block turns left, which must happen between x 15.5 and
        // 15.8, and then sets the player 0.75 above it.
        Play.Until(() => moving.movingLeft);
        Assert.InRange(moving.transform.position.x, 15.5f, 15.8f);
        player.transform.position = moving.transform.position + new Vector3(0f, 0.75f, 0f);
        Play.Frames(5);
        // Once landed, the player is a child of the block, so its offset from the block must hold
        // to three decimals while the block moves.
        Assert.Same(moving.transform, player.transform.parent);
        float offset = player.transform.position.x - moving.transform.position.x;
        Play.Frames(20);
        Assert.Equal(offset, player.transform.position.x - moving.transform.position.x, 3);

        RotatingBlock rotating = GameObject.Find("rotatingBlock").GetComponent<RotatingBlock>();
        Vector2 before = rotating.transform.position;
        Play.Frames(20);
        Vector2 after = rotating.transform.position, center = rotating.center.position;
        Assert.NotEqual(before.y, after.y);
        // The rotating block's height must change over 20 frames while its distance from the
        // center stays the same to three decimals, which shows it is orbiting.
        Assert.Equal((before + -center).magnitude, (after + -center).magnitude, 3);

        RandomUpDownBox box = GameObject.Find("upDownBox").GetComponent<RandomUpDownBox>();
        // The player starts one unit above the up-down box. The box must rise past height 4
        // carrying the player, then sink back below 4 within 20 frames.
        player.transform.position = box.transform.position + new Vector3(0f, 1f, 0f);
        Play.Until(() => box.transform.position.y > 4f);
        Assert.True(player.transform.position.y > 4f);
        Play.Frames(20);
        Assert.True(box.transform.position.y < 4f);
    }

    [Fact]
    public void a_death_resets_hearts_boosts_goblins_and_items_and_the_player_reappears_at_the_start()
    {
        Manager manager = Play.Game();
        Zone zone = Play.Zone;
        // Goblin positions are taken before the death so their count can be compared after the
        // reset.
        Vector2[] goblins = GameObject.FindGameObjectsWithTag("Enemy").Select(e => (Vector2)e.transform.position).ToArray();
        Play.Eat(zone.apple_p);
        Play.Eat(zone.boots_s);
        Play.Spawn(zone.apple_h, 9f, 5f);

        // Holding left runs until the first death. Afterwards the death count is 1, the hearts,
        // speed boost and run speed of 40 are reset, the player is back at x 0, and no items
        // remain. Goblins must stand again at the zone's stored positions for every filled slot.
        Play.Until(() => Manager.numDeaths == 1, "left");
        Assert.Equal(1, manager.levels[0].deathCount);
        Assert.Equal(2, Play.Status.health);
        Assert.False(Play.Status.isFast);
        Assert.Equal(40f, Play.Player.GetComponent<PlayerMovement>().runSpeed);
        Assert.Equal(0f, Play.Player.transform.position.x);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
        Assert.Equal(zone.objPos.Where((p, i) => zone.spawnedObjects[i] != null),
            GameObject.FindGameObjectsWithTag("Enemy").Select(e => (Vector2)e.transform.position));
        Assert.Equal(goblins.Length, zone.spawnedObjects.Count(o => o != null));
    }

    [Fact]
    public void reaching_the_objective_opens_the_next_level_at_the_adapted_difficulty()
    {
        Manager manager = Play.Game();
        Play.Clear("Enemy");
        // Armour is added before the run, and it must still be there after the level change.
        Play.Status.addEffect('a');
        Level first = manager.levels[0];

        Play.Until(() => Manager.currLevel == 1, "right");
        Play.Frames(1);
        Assert.True(GameObject.FindGameObjectWithTag("SoundController").GetComponents<AudioSource>()[2].isPlaying);
        Assert.False(first.gameObject.activeSelf);
        Assert.True(manager.levels[1].gameObject.activeSelf);
        // The next difficulty mirrors the first level's error: for an expected 100 and an actual
        // 112 it is 100 + (100 - 112) = 88.
        Assert.Equal(first.expecDiff + (first.expecDiff - first.actDiff), Manager.setDiff);
        Assert.Equal("2", manager.levelText.text);
        Assert.Equal("0", manager.deathText.text);
        // The timer shows minutes, then seconds padded to two digits; here the first level took
        // about three seconds.
        Assert.Equal("0 m 03 s ", manager.timer.text);
        Assert.True(Play.Status.isArmored);
    }

    [Fact]
    public void a_zone_spawns_one_to_objLim_objects_that_the_level_allows()
    {
        Play.Game();
        Zone zone = Play.Zone;
        GameObject[] spawned = zone.spawnedObjects.Where(o => o != null).ToArray();
        // At the default difficulty of 100, every spawned object must be a basic goblin. Their
        // count must lie between 1 and objLim and match the number of tagged enemies.
        Assert.InRange(spawned.Length, 1, zone.objLim);
        Assert.All(spawned, o => Assert.Same(zone.goblin_b, o));
        Assert.Equal(spawned.Length, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void after_the_15th_level_the_end_screen_shows_the_totals_and_replay_starts_again()
    {
        Manager manager = Play.Game();
        // Only 15 levels are kept, so completing one per frame walks through the whole game. One
        // more frame must show the end screen, stop the manager's sound and remove the player.
        manager.levels = manager.levels.Take(15).ToArray();
        for (int level = 0; level < 15; level++)
        {
            manager.levels[Manager.currLevel].isComplete = true;
            Play.Frames(1);
        }
        Play.Frames(1);
        Assert.True(manager.endScreen.activeSelf);
        Assert.False(manager.GetComponent<AudioSource>().isPlaying);
        Assert.Null(Play.Player);
        Assert.Equal("0", manager.totalDeathtext.text);
        Assert.Equal(Manager.setDiff.ToString("000"), manager.setDiffText.text);
        Assert.Matches("^[0-9]{3}$", manager.setDiffText.text);
        Assert.Matches("^0 m [0-9]{2} s $", manager.totalTimetext.text);

        // One frame after the replay, the total time must equal a single 0.02 s step. The first
        // level must be active again, with the player at (0, 0.5) and the sound playing.
        manager.resetGame();
        Play.Frames(1);
        Assert.Equal(Time.deltaTime, Manager.totalTime, 3);
        Assert.False(manager.endScreen.activeSelf);
        Assert.Equal(0, Manager.currLevel);
        Assert.True(manager.levels[0].gameObject.activeSelf);
        Assert.Equal(new Vector2(0f, 0.5f).ToString(), ((Vector2)Play.Player.transform.position).ToString());
        Assert.True(manager.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void P_pauses_and_P_or_the_resume_button_goes_on()
    {
        Play.Game();
        Assert.Null(GameObject.Find("PausePanel"));
        // A one-frame press of p opens the pause panel and sets the time scale to 0, which makes
        // Time.deltaTime 0. Fifty paused frames must therefore leave the total time unchanged.
        Play.Frames(1, "p");
        Assert.NotNull(GameObject.Find("PausePanel"));
        Assert.Equal(0f, Time.timeScale);
        float time = Manager.totalTime;
        Play.Frames(50);
        Assert.Equal(time, Manager.totalTime);

        // Each Frames call lets go of p at its end, so the next call is a new press. The first
        // press closes the panel, the second opens it again, and the resume button then closes it
        // without a key.
        Play.Frames(1, "p");
        Assert.Null(GameObject.Find("PausePanel"));
        Play.Frames(1, "p");
        Play.Frames(1);
        GameObject.Find("ResumeButton").GetComponent<resumeScene>().ContinueGame();
        Assert.Null(GameObject.Find("PausePanel"));
        Play.Frames(5);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Manager.totalTime > time);
    }

    [Fact]
    public void the_menu_loads_the_game_and_the_quit_buttons_end_the_program()
    {
        SceneManager.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene(0);
        // Application.quitting is static and outlives a test, so it is cleared before each quit
        // button is checked and again at the end. The time scale is set back to 1 because the
        // pause in this test set it to 0.
        Application.quitting = false;
        GameObject.Find("QuitButton").GetComponent<quit>().onClick();
        Assert.True(Application.quitting);

        // Loading index 1 through the play button replaces the menu scene with the game scene.
        GameObject.Find("PlayButton").GetComponent<LoadScene>().LoadByIndex(1);
        Assert.Null(GameObject.Find("PlayButton"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("GameController"));
        Play.Frames(1);
        Play.Frames(1, "p");
        Play.Frames(1);
        Application.quitting = false;
        GameObject.Find("QuitGameButton").GetComponent<quiteGame>().quit();
        Assert.True(Application.quitting);
        Application.quitting = false;
        Time.timeScale = 1f;
    }
}
