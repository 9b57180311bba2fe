/*
 * Builds enemies, traps, floors and effects in scene S1 and makes contacts by placing a player or
 * weapon object inside a Zone. Results are checked through active flags, clone counts by name,
 * positions, Physics.gravity and engine log lines. The constructor opens S1 once, so builds starts
 * at 1 and a death reload shows as 2. Engine.Open("S1") inside a test starts the next case in a
 * reopened scene.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Enemies, traps, floors and effects, with contacts made by moving objects into each other.
/// </summary>
public class StageTests : EngineTest
{
    /// <summary>
    /// Counts builds of S1; the constructor's Open sets it to 1 before any test body runs.
    /// </summary>
    int builds;

    public StageTests()
    {
        Application.targetFrameRate = 50;
        Engine.AddScene("S1", () => builds++);
        Engine.Open("S1");
    }

    static GameObject Player(Vector3 at)
    {
        var player = Make("Player", "Player", new[] { typeof(Rigidbody), typeof(CapsuleCollider) });
        player.transform.position = at;
        return player;
    }

    /// <summary>
    /// Far above the origin, outside every zone these tests place, whose centres sit within 5 units
    /// of it and whose radii are at most 4.
    /// </summary>
    static readonly Vector3 Away = new Vector3(0, 100, 0);

    [Fact]
    public void E1_EnemyDiesAtZeroHp()
    {
        // At 25 frames a second one frame is 0.04 seconds.
        Application.targetFrameRate = 25;
        GameObject on = Make("On"), off = Make("Off"), boom = Prefab("Boom");
        var enemy = Make("Eneme", "Eneme", new[] { typeof(Eneme) }, "Eneme.OnObject", on, "Eneme.OffObject", off, "Eneme.DeathEffect", boom, "Eneme.HP", 2f);
        Frames(1);
        // After Start the On object is hidden. Two hits use up HP 2, and the death shows On, hides
        // Off and spawns one Boom clone.
        Assert.False(on.activeSelf);
        enemy.SendMessage("Damege");
        enemy.SendMessage("Damege");
        Frames(1);
        Assert.Null(GameObject.Find("Eneme"));
        Assert.True(on.activeSelf && !off.activeSelf);
        Assert.Equal(1, Count("Boom(Clone)"));

        // A scene that goes spawns no effect, which would first move the prefab to the enemy.
        Make("Eneme", "Eneme", new[] { typeof(Eneme) }, "Eneme.DeathEffect", boom).transform.position = Vector3.up;
        Frames(1);
        Engine.Open("S1");
        Assert.Equal(Vector3.zero, boom.transform.position);
    }

    [Fact]
    public void E1_ContactDamagesThePlayerAndOutsideHardModeKills()
    {
        // Each pass clears the log and reopens S1 at its end, so the second case starts without
        // the first pass's objects or messages.
        foreach (bool hard in new[] { true, false })
        {
            Engine.Log.Clear();
            var enemy = Zone("Eneme", Vector3.zero, 1, typeof(Eneme)).GetComponent<Eneme>();
            Set(enemy, "HardMode", hard);
            Set(enemy, "DeathEffect", Prefab("Boom"));
            Player(Vector3.zero);
            Frames(2);
            // The player has no DamegeC receiver, so the engine logs the missing receiver. In hard
            // mode the enemy survives the contact; otherwise it is gone.
            Assert.True(Logged("SendMessage DamegeC has no receiver!"));
            Assert.Equal(hard, GameObject.Find("Eneme") != null);
            Engine.Open("S1");
        }
    }

    [Fact]
    public void E2_BossHpGaugeAndTriggerObjects()
    {
        GameObject on = Make("On"), off = Make("Off"), gauge = Make("Gauge");
        GameObject[] marks = { Make("Mark1"), Make("Mark2"), Make("Mark3") };
        var boss = Make("Boss", "Eneme", new[] { typeof(SphereCollider), typeof(BossEneme) }, "SphereCollider.isTrigger", true,
            "BossEneme.OnObject", on, "BossEneme.OffObject", off, "BossEneme.DeathEffect", Prefab("Boom"), "BossEneme.HP", 4f, "BossEneme.HPGauge", gauge,
            "BossEneme.HPTriggerObj1", marks[0], "BossEneme.HPTriggerObj2", marks[1], "BossEneme.HPTriggerObj3", marks[2],
            "BossEneme.HPTrigger1", 3, "BossEneme.HPTrigger2", 2, "BossEneme.HPTrigger3", 1);
        Frames(1);
        Assert.DoesNotContain(marks, m => m.activeSelf);
        Make("Fairy(weapon)", "Weapon", new[] { typeof(Rigidbody), typeof(SphereCollider) });
        Frames(1);
        // The weapon object appears inside the boss's trigger sphere. The gauge's x scale of 0.75
        // matches 3 of 4 HP after that contact.
        Assert.Equal(0.75f, gauge.transform.localScale.x, 3);
        for (int hp = 3; hp >= 1; hp--)
        {
            boss.SendMessage("Damege");
            Frames(1);
            Assert.True(marks[3 - hp].activeSelf);
            // Each hit turns on marks[3 - hp] while the next mark stays off. The hp > 1 guard
            // keeps marks[4 - hp] from reading index 3 on the last pass.
            Assert.False(hp > 1 && marks[4 - hp].activeSelf);
        }
        boss.SendMessage("Damege");
        Frames(1);
        Assert.Null(GameObject.Find("Boss"));
        Assert.True(on.activeSelf && !off.activeSelf);
        Assert.Equal(1, Count("Boom(Clone)"));

        // Without On and Off objects Start stops early, and the boss still dies.
        Make("Bare", null, new[] { typeof(BossEneme) }, "BossEneme.DeathEffect", Prefab("Boom"), "BossEneme.HPGauge", gauge, "BossEneme.HP", 0f);
        Frames(2);
        Assert.Null(GameObject.Find("Bare"));
        Assert.Equal(2, Count("Boom(Clone)"));
    }

    [Fact]
    public void E3_HomingShotTurnsAtMostRotSpeedAndExpires()
    {
        Player(new Vector3(10, 0, 0));
        var shot = Make("Shot", null, new[] { typeof(HomingEneme) }, "HomingEneme.destroyTime", 1f);
        Frames(5);
        // A new object faces world forward, 90 degrees from the player's direction. After five
        // frames it is 72 degrees away, an 18 degree turn, and has moved past z 0.5.
        Assert.Equal(72, Vector3.Angle(shot.transform.forward, Vector3.right), 1);
        Assert.True(shot.transform.position.z > 0.5f);
        // With destroyTime 1 the shot is gone after 51 frames, just past one second.
        Frames(46);
        Assert.Null(GameObject.Find("Shot"));
    }

    [Fact]
    public void E3_OneCheakShotTurnsOnlyAtFirst()
    {
        var player = Player(new Vector3(10, 0, 0));
        var shot = Make("Shot", null, new[] { typeof(HomingEneme) }, "HomingEneme.OneCheakShot", true);
        Frames(10);
        Vector3 heading = shot.transform.forward;
        Assert.True(heading.x > 0.9f);
        player.transform.position = new Vector3(-10, 0, 0);
        Frames(10);
        // After ten frames the shot points almost straight at the player. Moving the player behind
        // it leaves the heading unchanged.
        Assert.Equal(heading, shot.transform.forward);
    }

    [Fact]
    public void E4_AutoShotEveryWaitTime()
    {
        var gun = Make("Gun", null, new[] { typeof(EnemeAutoShot) }, "EnemeAutoShot.EnemeShot", Prefab("EnemeShot"));
        gun.transform.position = new Vector3(3, 0, 0);
        Frames(1);
        Assert.Equal(1, Count("EnemeShot(Clone)"));
        // The first shot spawns on the first frame at the gun's position. A second one has not
        // appeared by frame 25 but has by frame 27.
        Assert.Equal(new Vector3(3, 0, 0), GameObject.Find("EnemeShot(Clone)").transform.position);
        Frames(24);
        Assert.Equal(1, Count("EnemeShot(Clone)"));
        Frames(2);
        Assert.Equal(2, Count("EnemeShot(Clone)"));
    }

    [Fact]
    public void E5_SpawnerWhilePlayerInsideOneAtATime()
    {
        var spawner = Zone("Spawner", Vector3.zero, 4, typeof(AutoInstance));
        Set(spawner.GetComponent<AutoInstance>(), "Object", Prefab("Bat"));
        spawner.GetComponent<AutoInstance>().RandomTime = 0;
        Frames(5);
        // Nothing spawns while the radius-4 zone is empty. One bat appears within two frames of
        // the player entering and a second within 26 more; none appears after the player leaves.
        Assert.Equal(0, Count("Bat(Clone)"));
        var player = Player(Vector3.zero);
        Frames(2);
        Assert.Equal(1, Count("Bat(Clone)"));
        Frames(26);
        Assert.Equal(2, Count("Bat(Clone)"));
        player.transform.position = Away;
        Frames(60);
        Assert.Equal(2, Count("Bat(Clone)"));
    }

    [Fact]
    public void E5_HardModeWaitAndPositionLockWithoutPlayerChack()
    {
        PlayerPrefs.SetString("Mode", "HardMode");
        var bat = Prefab("Bat");
        bat.transform.position = new Vector3(5, 5, 5);
        Make("Spawner", null, new[] { typeof(AutoInstance) }, "AutoInstance.Object", bat, "AutoInstance.PlayerChack", false,
            "AutoInstance.positionLock", true, "AutoInstance.RandomTime", 0f);
        Frames(3);
        // With PlayerChack false the spawner works without a player. positionLock keeps the
        // prefab's x and y but zeroes z: (5, 5, 5) becomes (5, 5, 0).
        Assert.Equal(new Vector3(5, 5, 0), GameObject.Find("Bat(Clone)").transform.position);
        Frames(70);
        Assert.Equal(1, Count("Bat(Clone)"));
        Frames(10);
        // In hard mode the second bat is still absent at frame 73 and present by frame 83.
        Assert.Equal(2, Count("Bat(Clone)"));
    }

    [Fact]
    public void E6_ShotHittingTheStageLeavesAnEffect()
    {
        var shot = Make("Shot", null, new[] { typeof(Rigidbody), typeof(SphereCollider), typeof(StageHitDestroy) }, "SphereCollider.isTrigger", true, "StageHitDestroy.DeathEffect", Prefab("Puff"));
        shot.GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
        Zone("Stage", new Vector3(3, 0, 0));
        Frames(5);
        Assert.NotNull(GameObject.Find("Shot"));
        Frames(10);
        Assert.Null(GameObject.Find("Shot"));
        // The stage zone at x 3 lies in the shot's path. At speed 10 the shot survives 5 frames,
        // is gone by 15, and leaves a Puff clone past x 1.9.
        Assert.True(GameObject.Find("Puff(Clone)").transform.position.x > 1.9f);
    }

    [Fact]
    public void E7_EffectWhenDisabledOrDestroyed()
    {
        var crate = Make("Crate", null, new[] { typeof(AwakeInstance) }, "AwakeInstance.DamegeEffect", Prefab("Dust"));
        crate.transform.position = new Vector3(1, 2, 0);
        crate.SetActive(false);
        // Disabling the crate spawns Dust at its position at once, before any frame runs.
        Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("Dust(Clone)").transform.position);
        crate.SetActive(true);
        UnityEngine.Object.Destroy(crate);
        Frames(1);
        // Object.Destroy takes effect at the end of the frame, so the second Dust is counted after
        // Frames(1).
        Assert.Equal(2, Count("Dust(Clone)"));
    }

    [Fact]
    public void E8_DeathZoneSendsDeathAllRound()
    {
        var zone = Zone("Pit", Vector3.zero, 1, typeof(FastDeath));
        var scene = Make("Scene", typeof(GameScene));
        foreach (string field in new[] { "player", "fairy", "UI" })
        {
            Set(zone.GetComponent<FastDeath>(), field, Make(field));
        }
        Set(zone.GetComponent<FastDeath>(), "scene", scene);
        Player(Vector3.zero);
        Frames(2);
        // Player, fairy and UI are plain objects with no deathM receiver, so each logs once, three
        // lines in all.
        Assert.Equal(3, Engine.Log.FindAll(line => line.Contains("deathM has no receiver")).Count);
        Frames(150);
        // The GameScene object also gets deathM and reloads S1 within 150 frames, its second
        // build.
        Assert.Equal(2, builds);
    }

    [Fact]
    public void E9_GravityTrapAndItsCooldown()
    {
        var trap = Zone("Trap", Vector3.zero, 2, typeof(MoveTrap));
        Set(trap.GetComponent<MoveTrap>(), "gravityX", 10f);
        Set(trap.GetComponent<MoveTrap>(), "gravityY", -100f);
        var player = Player(Vector3.zero);
        Frames(2);
        Assert.Equal(new Vector3(10, -100, 0), Physics.gravity);
        player.transform.position = Away;
        Frames(1);
        // While the player is inside, gravity is the trap's (10, -100, 0). Leaving sets (0, -500,
        // 0).
        Assert.Equal(new Vector3(0, -500, 0), Physics.gravity);
        player.transform.position = Vector3.zero;
        Frames(5);
        // Re-entering right after leaving gives (0, -200, 0) for at least five frames. The trap's
        // gravity returns within 25 more.
        Assert.Equal(new Vector3(0, -200, 0), Physics.gravity);
        Frames(25);
        Assert.Equal(new Vector3(10, -100, 0), Physics.gravity);
    }

    [Fact]
    public void E10_E11_SwitchTrapAndStageSwap()
    {
        GameObject trap = Make("Trap"), on = Make("OnStage"), off = Make("OffStage");
        Zone("Switch", new Vector3(5, 0, 0), 1, typeof(SwitchTrap)).GetComponent<SwitchTrap>().Trap = trap;
        var swap = Zone("Swap", new Vector3(-5, 0, 0), 1, typeof(ObejectCreate)).GetComponent<ObejectCreate>();
        swap.OnStage = on;
        swap.OffStage = off;
        var player = Player(Vector3.zero);
        Frames(1);
        // From the origin the player touches neither zone, since each sits 5 units away with
        // radius 1.
        Assert.False(trap.activeSelf || on.activeSelf);
        player.transform.position = new Vector3(5, 0, 0);
        Frames(1);
        Assert.True(trap.activeSelf);
        player.transform.position = new Vector3(-5, 0, 0);
        Frames(1);
        Assert.True(on.activeSelf && !off.activeSelf);
        // Touching the swap zone shows OnStage, hides OffStage and destroys the Swap object
        // itself.
        Assert.Null(GameObject.Find("Swap"));
    }

    [Fact]
    public void E12_FloorsPingPongAndStandStillWithTime()
    {
        var x = Make("FloorX", null, new[] { typeof(RoopFloorX) }, "RoopFloorX.LeftStart", true, "RoopFloorX.moveRange", 2f);
        var y = Make("FloorY", null, new[] { typeof(RoopFloorY) }, "RoopFloorY.moveRange", 2f);
        float minX = 0, maxY = 0;
        for (int i = 0; i < 100; i++)
        {
            Frames(1);
            minX = Math.Min(minX, x.transform.position.x);
            maxY = Math.Max(maxY, y.transform.position.y);
            Assert.InRange(x.transform.position.x, -2, 0);
            Assert.InRange(y.transform.position.y, 0, 2);
        }
        // Within 100 frames the X floor, started left, gets within 0.1 of -2 and the Y floor
        // within 0.1 of 2, never leaving their ranges.
        Assert.True(minX < -1.9f && maxY > 1.9f);
        Time.timeScale = 0;
        Vector3 still = x.transform.position;
        Frames(10);
        // With timeScale 0 the floor holds still, so its motion follows scaled time.
        Assert.Equal(still, x.transform.position);
    }

    [Fact]
    public void E13_TutorialPromptWhileInside()
    {
        var prompt = Make("Prompt");
        var zone = Zone("Tutorial", Vector3.zero, 2, typeof(AudioSource), typeof(TutorialSwitch));
        Set(zone.GetComponent<TutorialSwitch>(), "tutorialUI", prompt);
        Set(zone.GetComponent<TutorialSwitch>(), "SE", zone.GetComponent<AudioSource>());
        var player = Player(Away);
        Frames(1);
        Assert.False(prompt.activeSelf);
        player.transform.position = Vector3.zero;
        Frames(3);
        Assert.True(prompt.activeSelf);
        // The sound plays once on entering, not once for each frame inside.
        Assert.Equal(1, zone.GetComponent<AudioSource>().oneShots);
        player.transform.position = Away;
        Frames(1);
        Assert.False(prompt.activeSelf);
    }

    [Fact]
    public void E14_EffectsFaceTheCameraScrollSpinAndGo()
    {
        Make("Camera", "MainCamera", new[] { typeof(Camera) }).transform.position = new Vector3(0, 0, -10);
        var billboard = Make("Billboard", null, new[] { typeof(EffectHundle) }, "EffectHundle.DestroyTime", 0.5f);
        billboard.transform.position = new Vector3(5, 0, 0);
        var pinned = Make("Pinned", null, new[] { typeof(EffectDestroy) }, "EffectDestroy.DestroyTime", 1f, "EffectDestroy.positionLock", true);
        pinned.transform.position = new Vector3(1, 1, 3);
        var scroll = Make("Water", null, new[] { typeof(Renderer), typeof(UvScroll) });
        var fixedScroll = Make("Fall", null, new[] { typeof(Renderer), typeof(UvScroll) }, "UvScroll.AutoUvScroll", false);
        var wheel = Make("Wheel", null, new[] { typeof(spin) }, "spin.SpinAuto", new Vector3(0, 0, 2));
        Frames(10);
        // After ten frames the billboard faces (0, 0, -1), not toward the camera's position.
        Assert.Equal(new Vector3(0, 0, -1), billboard.transform.forward);
        Assert.Equal(new Vector3(1, 1, 0), pinned.transform.position);
        // The free scroll has moved x by 0.02 and the fixed one y by 0.1. The wheel turns 2
        // degrees a frame, 20 in ten frames.
        Assert.Equal(0.02f, scroll.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 3);
        Assert.Equal(0.1f, fixedScroll.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y, 3);
        Assert.Equal(20, Vector3.Angle(wheel.transform.right, Vector3.right), 1);
        Frames(20);
        // DestroyTime 0.5 removes the billboard by frame 30, 25 frames at 50 a second. Pinned,
        // with DestroyTime 1, outlasts frame 30 and is gone by frame 55.
        Assert.Null(GameObject.Find("Billboard"));
        Assert.NotNull(GameObject.Find("Pinned"));
        Frames(25);
        Assert.Null(GameObject.Find("Pinned"));
    }
}
