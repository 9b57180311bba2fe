using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player, the fairy and the camera on a stage joined as the scripts find each other.
/// </summary>
public class PlayerTests : EngineTest
{
    GameObject Player, Fairy, Model, Fade;
    int builds;

    static Type[] Sounds(int n, params Type[] more)
    {
        return Enumerable.Repeat(typeof(AudioSource), n).Concat(more).ToArray();
    }

    Charactor Stage()
    {
        Application.targetFrameRate = 50;
        Engine.AddScene("S1", () => builds++);
        Engine.Open("S1");
        Model = Make("Model", typeof(Animator));
        Make("UI", "UI", new Type[0]);
        Make("Scene", "Scene", new[] { typeof(GameScene) });
        Fade = Make("FadeCube", typeof(Renderer), typeof(StartFade));
        var camera = Make("MainCamera", "MainCamera", new[] { typeof(Camera) });
        Make("ScreenDamege").transform.parent = camera.transform;
        Make("ScreenHeal").transform.parent = camera.transform;
        Make("DeadGauge");
        Make("DeadGaugeBack");
        Make("WarpGauge");
        Fairy = Make("Fairy(weapon)", "Weapon", Sounds(4, typeof(Rigidbody), typeof(SphereCollider), typeof(Weapon)),
            "SphereCollider.isTrigger", true, "Weapon.HitEffect", Make("HitEffect"), "Weapon.DamegeEffect", Prefab("Spark"),
            "Weapon.MoveMin", new Vector2(-100, -100), "Weapon.MoveMax", new Vector2(100, 100));
        Fairy.transform.position = new Vector3(0, 50, 0);
        Player = Make("Player", "Player", Sounds(8, typeof(Rigidbody), typeof(CapsuleCollider), typeof(Charactor), typeof(CharactorAutoMove)),
            "Charactor.WarpEffect", Make("WarpEffect"), "Charactor.WarpEffectOut", Make("WarpEffectOut"), "Charactor.NotWarpEffect", Make("NotWarpEffect"),
            "Charactor.DamegeEffect", Prefab("DamegeEffect"), "Charactor.WaterBubbleEffect", Make("Bubbles"), "Charactor.WateInEffect", Prefab("Splash"),
            "CharactorAutoMove.Model", Model);
        Player.GetComponent<CharactorAutoMove>().enabled = false;
        return Player.GetComponent<Charactor>();
    }

    CharactorBlackEye BlackEye(GameObject player)
    {
        var runner = player.AddComponent<CharactorBlackEye>();
        object[] fields = { "fairy", Fairy, "scene", GameObject.Find("Scene"), "UI", GameObject.Find("UI"), "DeadGauge", GameObject.Find("DeadGauge"),
            "DeadGaugeBack", GameObject.Find("DeadGaugeBack"), "WarpGauge", GameObject.Find("WarpGauge"), "Model", Model, "WarpEffect", Make("BlackWarp"),
            "WarpEffectOut", Make("BlackWarpOut"), "DamegeEffect", Prefab("BlackDamege"), "FadeCube", Fade };
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(runner, (string)fields[i], fields[i + 1]);
        }
        return runner;
    }

    GameObject Enemy(Vector3 at)
    {
        var enemy = Make("Eneme", "Eneme", new[] { typeof(SphereCollider), typeof(Eneme) }, "SphereCollider.isTrigger", true,
            "Eneme.DeathEffect", Prefab("Boom"));
        enemy.transform.position = at;
        return enemy;
    }

    AudioSource Sound(int index)
    {
        return Player.GetComponents<AudioSource>()[index];
    }

    float FadeAlpha { get { return Fade.GetComponent<Renderer>().material.color.a; } }

    [Fact]
    public void P1_WalkAndRun()
    {
        Stage();
        Frames(2);
        Engine.SetAxis("Horizontal", 1);
        Frames(3);
        Assert.Equal(40, Player.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.True(Player.transform.position.x > 1);
        Assert.True(Model.GetComponent<Animator>().GetBool("Walk") && Model.GetComponent<Animator>().GetBool("Run"));
        Assert.True(Sound(4).isPlaying);
        Assert.Equal(5, PlayerPrefs.GetInt("NowTime_sec"));

        Engine.SetAxis("Horizontal", -0.3f);
        Frames(2);
        Assert.Equal(-10, Player.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.False(Model.GetComponent<Animator>().GetBool("Run"));
        Assert.True(Player.transform.forward.z < 0);
        Frames(92);
        Assert.Equal(0, PlayerPrefs.GetInt("NowTime_sec"));
    }

    [Fact]
    public void P2_WarpToTheFairyTwiceThenRefused()
    {
        Stage();
        Fairy.transform.position = new Vector3(30, 5, 0);
        Frames(3);
        Tap(KeyCode.Space);
        Assert.True(Player.transform.position.x > 20);
        Assert.Equal(1, Sound(2).oneShots);
        Assert.True(GameObject.Find("WarpEffect").activeSelf && GameObject.Find("NotWarpEffect").activeSelf);
        Frames(3);
        Tap(KeyCode.Space);
        Assert.False(GameObject.Find("WarpGauge") != null || GameObject.Find("NotWarpEffect") != null);
        Frames(3);
        Tap(KeyCode.Space);
        Assert.Equal(2, PlayerPrefs.GetInt("Warp"));
        Assert.Equal(1, Sound(3).oneShots);
    }

    [Fact]
    public void P2_OnLocksWarpingUntilARefusedPress()
    {
        Stage();
        Frames(3);
        Player.SendMessage("ON");
        Tap(KeyCode.Space);
        Assert.Equal(1, Sound(3).oneShots);
        Frames(3);
        Tap(KeyCode.Space);
        Assert.Equal(1, PlayerPrefs.GetInt("Warp"));
    }

    [Fact]
    public void P3_EveryHitTakesALifeAndTheFifthKills()
    {
        var player = Stage();
        Engine.SetAxis("Horizontal", -0.005f);
        Frames(5);
        Enemy(Player.transform.position);
        Frames(1);
        Engine.SetAxis("Horizontal", 0);
        Assert.Equal(3f, Get<float>(player, "life"));
        Vector3 knockback = Player.GetComponent<Rigidbody>().velocity;
        Assert.True(knockback.x <= -350 && knockback.y == 350);
        Assert.Equal(1, Count("DamegeEffect(Clone)"));
        Assert.True(GameObject.Find("MainCamera/ScreenDamege").activeSelf);
        Frames(1);
        Assert.False(Player.GetComponent<CapsuleCollider>().enabled);

        Frames(250);
        Assert.Equal(5, PlayerPrefs.GetInt("Damage"));
        Assert.Equal(1, PlayerPrefs.GetInt("Death"));
        Assert.False(player.enabled);
        Frames(100);
        Assert.True(FadeAlpha >= 1);
        Assert.Equal(1, builds);
    }

    [Fact]
    public void P3_ModesChangeLivesAndWaits()
    {
        PlayerPrefs.SetString("Mode", "OneLife");
        Stage();
        Frames(5);
        Enemy(Player.transform.position);
        Frames(2);
        Assert.Equal(1, PlayerPrefs.GetInt("Death"));

        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("Mode", "HardMode");
        Stage();
        Frames(5);
        Enemy(Player.transform.position);
        Frames(30);
        Assert.Equal(2, PlayerPrefs.GetInt("Damage"));

        PlayerPrefs.SetString("Mode", "InfiniteMode");
        Stage();
        for (int i = 0; i < 4; i++)
        {
            Frames(3);
            Tap(KeyCode.Space);
        }
        Assert.Equal(4, PlayerPrefs.GetInt("Warp"));
    }

    [Fact]
    public void P4_WaterRaisesTheOxygenGaugeAndAirSounds()
    {
        var player = Stage();
        Frames(5);
        var water = Zone("Water", Player.transform.position, 4);
        Frames(10);
        Assert.True(GameObject.Find("Bubbles").activeSelf && GameObject.Find("DeadGauge").activeSelf);
        Assert.Equal(1, Count("Splash(Clone)"));
        Assert.Equal(19, player.speed, 3);

        water.transform.position = new Vector3(0, 100, 0);
        Frames(3);
        Assert.Null(GameObject.Find("Bubbles"));
        Assert.Null(GameObject.Find("DeadGauge"));

        var air = Zone("Air", Player.transform.position);
        Frames(1);
        Assert.True(Sound(7).isPlaying);
        air.transform.position = new Vector3(0, 100, 0);
        Frames(1);
        Assert.False(Sound(7).isPlaying);
    }

    [Fact]
    public void P4_AFullGaugeDrownsOnce()
    {
        var player = Stage();
        Frames(5);
        Zone("Water", Player.transform.position, 4);
        Frames(905);
        Assert.Equal(1, PlayerPrefs.GetInt("Death"));
        Assert.False(player.enabled || Fairy.GetComponent<Weapon>().enabled);
        Assert.DoesNotContain(Engine.Log, line => line.Contains("requires 1"));
        Assert.True(FadeAlpha > 0);
        Frames(150);
        Assert.Equal(2, builds);
    }

    void Pickup(string heal)
    {
        Make(heal, null, new[] { typeof(SphereCollider), typeof(HealObject) }, "SphereCollider.isTrigger", true,
            "HealObject.HealName", heal, "HealObject.GetEffect", Prefab("Get")).transform.position = Player.transform.position;
        Frames(2);
    }

    [Fact]
    public void P5_HealPickups()
    {
        var player = Stage();
        Frames(5);
        Set(player, "life", 1f);
        Pickup("LifeHeal");
        Assert.Equal(4f, Get<float>(player, "life"));
        Assert.Equal(1, PlayerPrefs.GetInt("LifeHeal"));
        Assert.Null(GameObject.Find("LifeHeal"));
        Assert.Equal(1, Count("Get(Clone)"));

        Tap(KeyCode.Space);
        Frames(3);
        Tap(KeyCode.Space);
        Pickup("WarpHeal");
        Tap(KeyCode.Space);
        Assert.Equal(3, PlayerPrefs.GetInt("Warp"));

        Set(player, "deadGauge", 50f);
        Frames(1);
        Pickup("O2Heal");
        Assert.Null(GameObject.Find("DeadGauge"));
    }

    GameObject Label(bool best)
    {
        var label = Make("Label", typeof(UnityEngine.UI.Text));
        Make("Counter", null, new[] { typeof(Time_Counter) }, "Time_Counter.fpsLabel", label.GetComponent<UnityEngine.UI.Text>(), "Time_Counter.Best", best);
        return label;
    }

    [Fact]
    public void P6_GoalSavesTheBestTimeAndWalksOut()
    {
        PlayerPrefs.SetString("Mode", "Normal");
        var player = Stage();
        var label = Label(false);
        Frames(30);
        Assert.Equal("Time        0 : 30", label.GetComponent<UnityEngine.UI.Text>().text);
        Zone("End", Player.transform.position);
        Frames(5);
        Assert.Equal(31, PlayerPrefs.GetInt("BestTime_secS1Normal"));
        Assert.False(player.enabled);
        Assert.Equal(10, Player.GetComponent<Rigidbody>().velocity.x, 3);

        var best = Label(true);
        var record = Make("Label", typeof(UnityEngine.UI.Text));
        Make("Record", null, new[] { typeof(Time_RecordUI) }, "Time_RecordUI.fpsLabel", record.GetComponent<UnityEngine.UI.Text>(), "Time_RecordUI.Mode", "Normal", "Time_RecordUI._scene", "S1");
        Frames(1);
        Assert.Equal("BestTime        0 : 31", best.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("S1   0:31", record.GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void P6_OnlyAFasterTimeReplacesTheBest()
    {
        PlayerPrefs.SetString("Mode", "Normal");
        PlayerPrefs.SetInt("BestTime_minS1Normal", 0);
        PlayerPrefs.SetInt("BestTime_secS1Normal", 20);
        Stage();
        Frames(30);
        Zone("End", Player.transform.position);
        Frames(1);
        Assert.Equal(20, PlayerPrefs.GetInt("BestTime_secS1Normal"));

        PlayerPrefs.SetInt("BestTime_minS1Normal", 1);
        Stage();
        Frames(30);
        Zone("End", Player.transform.position);
        Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("BestTime_minS1Normal"));
        Assert.Equal(31, PlayerPrefs.GetInt("BestTime_secS1Normal"));
    }

    [Fact]
    public void P7_TimeAttackEndsPastTheBest()
    {
        PlayerPrefs.SetString("Mode", "Normal");
        PlayerPrefs.SetString("Mode_TimeAttack", "true");
        PlayerPrefs.SetInt("BestTime_secS1Normal", 20);
        var player = Stage();
        Frames(20);
        Assert.True(player.enabled);
        Frames(2);
        Assert.False(player.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Death"));
        Assert.True(FadeAlpha > 0);

        PlayerPrefs.SetInt("BestTime_secS1Normal", 98);
        player = Stage();
        Frames(98);
        Assert.True(player.enabled);
        Frames(1);
        Assert.False(player.enabled);
    }

    [Fact]
    public void P8_HelpStopsThePlayerAndWarping()
    {
        Stage();
        Frames(5);
        Engine.SetAxis("Horizontal", 1);
        Zone("Help", Player.transform.position, 10);
        Frames(3);
        Assert.Equal(0, Player.GetComponent<Rigidbody>().velocity.x, 3);
        Tap(KeyCode.Space);
        Assert.Equal(0, PlayerPrefs.GetInt("Warp"));
        Frames(15);
        Assert.Equal(40, Player.GetComponent<Rigidbody>().velocity.x, 3);
    }

    [Fact]
    public void P9_WalkInHandsControlBackAtStart()
    {
        var player = Stage();
        Player.GetComponent<CharactorAutoMove>().enabled = true;
        var foot = Make("Foot", "PlayerSub", new[] { typeof(SphereCollider) });
        foot.transform.parent = Player.transform;
        Zone("Start", new Vector3(3, 0, 0));
        Frames(3);
        Assert.False(player.enabled || Player.GetComponent<CapsuleCollider>().enabled);
        Assert.Equal(10, Player.GetComponent<Rigidbody>().velocity.x, 3);
        Frames(15);
        Assert.True(player.enabled);
        Assert.False(Player.GetComponent<CharactorAutoMove>().enabled);
    }

    [Fact]
    public void P10_BlackEyeTakesOverAtTheEnd()
    {
        var player = Stage();
        var runner = BlackEye(Player);
        runner.enabled = false;
        Frames(5);
        Zone("End", Player.transform.position);
        Frames(3);
        Assert.True(runner.enabled);
        Assert.False(player.enabled);
        Assert.Equal(10, Player.GetComponent<Rigidbody>().velocity.x, 3);
    }

    GameObject Runner()
    {
        Stage();
        Engine.Prefab(Player);
        Player = Make("Player", "Player", Sounds(5, typeof(Rigidbody), typeof(CapsuleCollider)));
        BlackEye(Player);
        return Player;
    }

    [Fact]
    public void P10_BlackEyeRunsWarpsHealsAndDies()
    {
        var runner = Runner().GetComponent<CharactorBlackEye>();
        Fairy.transform.position = new Vector3(30, 5, 0);
        Frames(3);
        Tap(KeyCode.Space);
        Assert.True(Player.transform.position.x > 20);
        for (int i = 0; i < 500; i++)
        {
            Player.SendMessage("GaugeM");
        }
        Frames(1);
        Assert.True(GameObject.Find("DeadGauge").activeSelf);
        Zone("Heal", Player.transform.position, 2, typeof(HealObject));
        Set(GameObject.Find("Heal").GetComponent<HealObject>(), "HealName", "PoisonHeal");
        Set(GameObject.Find("Heal").GetComponent<HealObject>(), "GetEffect", Prefab("Get"));
        Frames(2);
        Assert.Null(GameObject.Find("DeadGauge"));

        Engine.SetAxis("Horizontal", -0.005f);
        for (int i = 1; i <= 5; i++)
        {
            Enemy(Player.transform.position + new Vector3(i * 2, 0, 0));
        }
        Frames(60);
        Assert.False(runner.enabled);
        Assert.True(FadeAlpha > 0);
    }

    [Fact]
    public void P10_AFullPoisonGaugeSendsDeathAllRound()
    {
        var runner = Runner().GetComponent<CharactorBlackEye>();
        Frames(2);
        for (int i = 0; i < 1000; i++)
        {
            Player.SendMessage("GaugeM");
        }
        Frames(1);
        Assert.False(runner.enabled || Fairy.GetComponent<Weapon>().enabled);
        Assert.DoesNotContain(Engine.Log, line => line.Contains("requires 1"));
        Frames(150);
        Assert.Equal(2, builds);
    }

    [Fact]
    public void P11_FairyFollowsTheStickAndHitsEnemies()
    {
        PlayerPrefs.SetString("Controller", "XBOX");
        Stage();
        Engine.SetAxis("Horizontal2", 1);
        Frames(200);
        Assert.Equal(18, Fairy.transform.position.x, 0);
        Assert.True(Fairy.GetComponents<AudioSource>()[0].isPlaying);

        var enemy = Enemy(Fairy.transform.position);
        Frames(1);
        Assert.Equal(4, enemy.GetComponent<Eneme>().HP);
        Assert.True(GameObject.Find("HitEffect").activeSelf);
        Assert.Equal(1, Count("Spark(Clone)"));
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(Fairy.GetComponent<Rigidbody>().velocity.x < 0);

        Fairy.SendMessage("deathM");
        Assert.False(Fairy.GetComponent<Weapon>().enabled);
    }

    [Fact]
    public void P12_CameraEasesTowardThePlayerOrTheFairy()
    {
        Stage();
        var camera = GameObject.Find("MainCamera");
        camera.AddComponent<CameraMove>();
        Set(camera.GetComponent<CameraMove>(), "Player", Player);
        Frames(300);
        Assert.Equal(5, camera.transform.position.x, 1);
        Assert.Equal(2, camera.transform.position.y, 1);
        Engine.Press(KeyCode.Joystick1Button3);
        Frames(300);
        Assert.Equal(7, camera.transform.position.y, 1);

        PlayerPrefs.SetString("Mode", "FairyMode");
        Stage();
        Fairy.transform.position = new Vector3(-2, 1, 0);
        var fairyCamera = Make("Camera2", null, new[] { typeof(CameraMove) }, "CameraMove.Player", Player);
        Frames(300);
        Assert.Equal(3, fairyCamera.transform.position.x, 1);
    }
}
