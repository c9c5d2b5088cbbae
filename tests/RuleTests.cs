/*
 * Checks single rules of the game one at a time. Each test builds scene 1 through Play, then
 * writes the Manager's static fields, level values or status effects directly and checks the
 * result of one call or one frame. The cases sit on both sides of the thresholds the game uses,
 * such as difficulty, deaths, level number and eaten apples, and include names and effects the
 * game does not know.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void checkLevel_gates_each_tag_and_lets_an_unknown_one_through()
    {
        Play.Game();
        // Each goblin kind is tested just below and at its difficulty threshold: the armoured one
        // needs 125 and the ranged one 135, while the basic one is allowed at any difficulty.
        Manager.setDiff = 124.9f;
        Assert.False(Manager.checkLevel("goblin_a"));
        Manager.setDiff = 125f;
        Assert.True(Manager.checkLevel("goblin_a"));
        Manager.setDiff = 134.9f;
        Assert.False(Manager.checkLevel("goblin_r"));
        Manager.setDiff = 135f;
        Assert.True(Manager.checkLevel("goblin_r"));
        Assert.True(Manager.checkLevel("goblin_b"));

        // Boots depend on the level and the deaths: on level index 1, four deaths are not enough
        // and five are, while on index 2 no deaths are needed.
        Manager.currLevel = 1;
        Manager.numDeaths = 4;
        Assert.False(Manager.checkLevel("boots_a"));
        Assert.False(Manager.checkLevel("boots_s"));
        Assert.False(Manager.checkLevel("boots_j"));
        Manager.numDeaths = 5;
        Assert.True(Manager.checkLevel("boots_a"));
        Manager.currLevel = 2;
        Manager.numDeaths = 0;
        Assert.True(Manager.checkLevel("boots_a"));
        Assert.True(Manager.checkLevel("boots_s"));
        Assert.True(Manager.checkLevel("boots_j"));

        // A healthy apple needs gotHitOnce and a poison apple needs an appleCount of 1. An unknown
        // name such as dragon is allowed.
        Assert.False(Manager.checkLevel("apple_h"));
        Manager.gotHitOnce = true;
        Assert.True(Manager.checkLevel("apple_h"));
        Assert.False(Manager.checkLevel("apple_p"));
        Manager.appleCount = 1;
        Assert.True(Manager.checkLevel("apple_p"));
        Assert.True(Manager.checkLevel("dragon"));
    }

    [Fact]
    public void the_actual_difficulty_is_0_until_complete_and_the_next_one_mirrors_it()
    {
        Manager manager = Play.Game();
        Play.Clear("Enemy");
        Level level = manager.levels[0];
        level.expecDiff = 100f;
        level.expecTime = 60f;
        level.timer = 70f;
        level.deathCount = 3;
        level.expecDeath = 1;
        // The actual difficulty is 0 until the level is complete. These inputs, ten seconds over
        // the expected time and two deaths over, then give 112, and the next frame sets 100 - (112
        // - 100) = 88 and moves currLevel to 1.
        Assert.Equal(0f, level.actDiffCalc());

        level.isComplete = true;
        Assert.Equal(112f, level.actDiffCalc(), 3);
        Play.Frames(1);
        Assert.Equal(88f, Manager.setDiff, 3);
        Assert.Equal(1, Manager.currLevel);
    }

    [Fact]
    public void Status_caps_health_gives_each_boost_once_ignores_unknown_effects_and_poison_at_1_kills()
    {
        Play.Game();
        Play.Clear("Enemy");
        Status status = Play.Status;
        // Health is capped at 2, and an unknown effect changes nothing.
        status.addEffect('h');
        Assert.Equal(2, status.health);
        status.addEffect('?');
        Assert.Equal(2, status.health);
        Assert.False(status.isArmored || status.isFast || status.hasJump);

        // The speed boost applies only once: two 'f' effects leave the run speed at 54, which is
        // 40 times 1.35, not 72.9.
        status.addEffect('f');
        status.addEffect('f');
        Assert.Equal(54f, Play.Player.GetComponent<PlayerMovement>().runSpeed, 3);
        // Poison at two hearts sets gotHitOnce without a death. Poison at one heart counts a death
        // and removes the player, who is back with two hearts one frame later.
        status.addEffect('p');
        Assert.True(Manager.gotHitOnce);
        Assert.Equal(0, Manager.numDeaths);
        status.addEffect('p');
        Assert.Equal(1, Manager.numDeaths);
        Assert.Null(Play.Player);
        Play.Frames(1);
        Assert.Equal(2, status.health);
        Assert.NotNull(Play.Player);
    }

    [Fact]
    public void a_zone_never_draws_Empty_draws_a_disallowed_object_again_and_resets_the_same_layout()
    {
        Play.Game();
        Zone zone = Play.Zone;
        // In thirty redraws at difficulty 100, every drawn slot (the first numObjects, rounded up)
        // must hold a basic goblin, so no drawn slot is empty.
        for (int draw = 0; draw < 30; draw++)
        {
            zone.createObjects();
            Assert.All(zone.spawnedObjects.Take((int)System.Math.Ceiling(zone.numObjects)), o => Assert.Same(zone.goblin_b, o));
        }

        Play.Clear("Enemy");
        // With the enemies cleared, resetZone must respawn goblins at exactly the stored positions
        // of the filled slots.
        zone.resetZone();
        Assert.Equal(zone.objPos.Where((p, i) => zone.spawnedObjects[i] != null),
            GameObject.FindGameObjectsWithTag("Enemy").Select(e => (Vector2)e.transform.position));
    }

    [Fact]
    public void traps_moving_blocks_and_bolt_throwers_are_gated_by_the_difficulty_at_start()
    {
        // At 114 the level keeps otherPlat and has neither a trap nor a moving block; at 120 it is
        // the other way round.
        Play.Game(114f);
        Assert.Null(GameObject.FindGameObjectWithTag("Trap"));
        Assert.Null(GameObject.Find("movingBlock"));
        Assert.NotNull(GameObject.Find("otherPlat"));

        Play.Game(120f);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Trap"));
        Assert.NotNull(GameObject.Find("movingBlock"));
        Assert.Null(GameObject.Find("otherPlat"));
    }

    [Fact]
    public void a_kill_box_spares_platforms_and_traps_sends_boxes_up_turns_moving_blocks_and_removes_the_rest()
    {
        Play.Game(120f);
        Vector3 kill = GameObject.Find("killBox").transform.position;
        GameObject trap = GameObject.FindGameObjectWithTag("Trap");
        GameObject platform = GameObject.Find("rotatingBlock");
        RandomUpDownBox box = GameObject.Find("upDownBox").GetComponent<RandomUpDownBox>();
        MovingBlock moving = GameObject.Find("movingBlock").GetComponent<MovingBlock>();
        GameObject goblin = GameObject.FindGameObjectWithTag("Enemy");
        // The five objects are placed 4 apart, from 8 left of the kill box to 8 right of it. One
        // frame later the trap and platform must survive, the box must have playerIsOn set, the
        // moving block must turn left and the goblin must be gone.
        GameObject[] things = { trap, platform, box.gameObject, moving.gameObject, goblin };
        for (int i = 0; i < things.Length; i++)
        {
            things[i].transform.position = kill + new Vector3(4f * i - 8f, 0f, 0f);
        }
        Play.Frames(1);
        Assert.False(trap == null || platform == null);
        Assert.True(box.playerIsOn);
        Assert.True(moving.movingLeft);
        Assert.True(goblin == null);
    }

    [Fact]
    public void poison_apples_are_allowed_only_after_a_healthy_apple_is_eaten()
    {
        Play.Game();
        Play.Clear("Enemy");
        // gotHitOnce is already set, so only an eaten apple is missing for apple_p. After one
        // healthy apple, up to thirty redraws must place a poison apple.
        Manager.gotHitOnce = true;
        Manager.setDiff = 100f;
        Zone zone = Play.Zone;
        Assert.False(Manager.checkLevel("apple_p"));

        Play.Eat(zone.apple_h);
        Assert.True(Manager.checkLevel("apple_p"));
        for (int draw = 0; draw < 30 && !zone.spawnedObjects.Contains(zone.apple_p); draw++)
        {
            zone.createObjects();
        }
        Assert.Contains(zone.apple_p, zone.spawnedObjects);
    }

    [Fact]
    public void boosts_are_carried_to_the_next_levels_player()
    {
        Manager manager = Play.Game();
        Play.Clear("Enemy");
        Play.Eat(Play.Zone.boots_s);
        Play.Eat(Play.Zone.boots_j);
        // Jump force is read after both boosts. Completing the level must keep the boosted jump
        // and the run speed of 54 on the new level's player, with both icons on.
        float jumpForce = Play.Player.GetComponent<PlayerController>().jumpForce;

        manager.levels[0].isComplete = true;
        Play.Frames(1);
        Assert.Equal(1, Manager.currLevel);
        Assert.Equal(54f, Play.Player.GetComponent<PlayerMovement>().runSpeed, 3);
        Assert.Equal(jumpForce, Play.Player.GetComponent<PlayerController>().jumpForce, 3);
        UIController icons = GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>();
        Assert.True(icons.speedON.activeSelf && icons.jumpON.activeSelf);
    }

    [Fact]
    public void the_start_plays_typed_commands_and_names_an_unknown_one()
    {
        // Seed 7 fixes the random draws so the typed commands end the same way every run. play
        // must enter level 1 and right 150 must reach level 2, while an unknown command lists the
        // known ones.
        UnityEngine.Random.InitState(7);
        UnityEngine.SceneManagement.SceneManager.sceneBuilder = Scenes.Build;
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Assert.StartsWith("level 1 |", Program.Run("play"));
        Assert.StartsWith("level 2 |", Program.Run("right 150"));
        Assert.Contains("unknown command 'fly'; commands: play, quit", Program.Run("fly"));
    }
}
