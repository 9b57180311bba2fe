/*
 * Builds scenes through Engine.AddScene and drives them with clicks, key taps, axis values and
 * frame steps. It then checks what the menu, pause, fade, sound, movie and editor components did
 * by reading build counts, loaded scene names, Time.timeScale, the selected UI object, audio
 * volumes and PlayerPrefs. The Scene helper wraps every build callback so the per-instance builds
 * dictionary records each build, and Built reads it back. A reload therefore shows up as that
 * scene's count rising by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Scenes, menus, pause, sound, the movie and the tools, as scenes join them.
/// </summary>
public class SceneTests : EngineTest
{
    /// <summary>
    /// Counts how many times each scene's build callback has run, keyed by scene name. It is filled
    /// only by callbacks registered through Scene.
    /// </summary>
    readonly Dictionary<string, int> builds = new Dictionary<string, int>();

    public SceneTests()
    {
        // The frame counts below are chosen against this rate: at 50 frames a second, 100 frames
        // are 2 seconds.
        Application.targetFrameRate = 50;
    }

    void Scene(string name, Action build = null)
    {
        // The count is raised before the optional build action runs, so it still includes a build
        // whose action throws.
        Engine.AddScene(name, () => { builds[name] = Built(name) + 1; build?.Invoke(); });
    }

    int Built(string name)
    {
        // Returns 0 for a scene that was never built, since GetValueOrDefault supplies the int
        // default.
        return builds.GetValueOrDefault(name);
    }

    static GameObject Button<T>(string name, Action<T> press, params Type[] more) where T : Component
    {
        var button = Make(name, new[] { typeof(Button), typeof(T) }.Concat(more).ToArray());
        // The listener looks up T when the button is pressed, not when it is made, and passes that
        // component to press.
        button.GetComponent<Button>().onClick.AddListener(() => press(button.GetComponent<T>()));
        return button;
    }

    static string Selected
    {
        // Throws a NullReferenceException when there is no current event system or nothing is
        // selected, which fails the assertion instead of yielding a name.
        get { return EventSystem.current.currentSelectedGameObject.name; }
    }

    [Fact]
    public void S1_ButtonFadesOutOnceThenLoads()
    {
        Scene("Title", () => Make("FadeCube", typeof(Renderer), typeof(StartFade)));
        Scene("Select");
        Engine.Open("Title");
        var fade = GameObject.Find("FadeCube");
        Frames(1);
        // One frame after Title opens, the fade has already lowered the cube's alpha to 0.99,
        // compared to three decimals.
        Assert.Equal(0.99f, fade.GetComponent<Renderer>().material.color.a, 3);
        var button = Button<ButtonFunction>("Button1", b => b.StringArgFunction("Select"));
        Set(button.GetComponent<ButtonFunction>(), "fadeCube", fade);
        Engine.Click("Button1");
        Frames(60);
        // The second click comes 60 frames into the fade. If it restarted the wait, the load would
        // fall well after the 105 frames checked below.
        Engine.Click("Button1");
        Frames(35);
        // Select is still unbuilt 95 frames after the first click and built exactly once by 105,
        // about two seconds. The repeated click neither restarts the load nor doubles it.
        Assert.Equal(0, Built("Select"));
        Frames(10);
        Assert.Equal(1, Built("Select"));
        Assert.Equal("Select", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void S1_NullStaysBlack()
    {
        Scene("Title", () => Make("FadeCube", typeof(Renderer), typeof(StartFade)));
        Engine.Open("Title");
        // A deathM message carrying the string null keeps the screen black: after 150 frames alpha
        // is still at least 1, Title is not rebuilt and nothing is logged.
        GameObject.Find("FadeCube").SendMessage("deathM", "null");
        Frames(150);
        Assert.True(GameObject.Find("FadeCube").GetComponent<Renderer>().material.color.a >= 1);
        Assert.Equal(1, Built("Title"));
        Assert.Empty(Engine.Log);
    }

    [Fact]
    public void S2_PauseAndDeathReload()
    {
        Scene("S1", () => { Make("UI"); Make("Scene", typeof(GameScene)); Make("FadeCube", typeof(Renderer), typeof(StartFade)); });
        Scene("PoseScene", () =>
        {
            Make("Pose", typeof(PoseScene));
            Button<ButtonFunctionPose>("Back", b => b.StringArgFunction("PoseScene"));
            // GameObject.Find runs when PoseScene is built, so S1's FadeCube must already be
            // loaded for the retry button to receive it.
            Set(Button<ButtonFunctionReStart>("Retry", b => b.StringArgFunction("")).GetComponent<ButtonFunctionReStart>(), "fadeCube", GameObject.Find("FadeCube"));
        });
        Engine.Open("S1");
        // Escape loads PoseScene alongside S1 and stops time. The second Escape unloads it and
        // restores timeScale 1 without building it again.
        Tap(KeyCode.Escape);
        Assert.Contains("PoseScene", Engine.LoadedScenes);
        Assert.Equal(0, Time.timeScale);
        Tap(KeyCode.Escape);
        Assert.Equal(new[] { "S1" }, Engine.LoadedScenes);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Built("PoseScene"));

        // Joystick button 9 opens the pause menu as Escape does. Back then closes it within one
        // frame and time runs again.
        Tap(KeyCode.Joystick1Button9);
        Engine.Click("Back");
        Frames(1);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("PoseScene", Engine.LoadedScenes);

        Tap(KeyCode.Escape);
        Engine.Click("Retry");
        Frames(110);
        Assert.Equal(2, Built("S1"));
        Assert.Equal(1, Time.timeScale);

        // After deathM the reload falls between frame 149 and frame 151, about three seconds, and
        // the S1 count goes from 2 to 3.
        GameObject.Find("Scene").SendMessage("deathM");
        Frames(148);
        Assert.Equal(2, Built("S1"));
        Frames(3);
        Assert.Equal(3, Built("S1"));
    }

    [Fact]
    public void S3_LeavingToTitleAndQuitting()
    {
        Scene("Title");
        Make("Exit", typeof(Exit));
        // Title is registered but never opened, so this tap on the Exit object is what builds it.
        Tap(KeyCode.Joystick1Button7);
        Assert.Equal(1, Built("Title"));
        Button<ButtonFunctionExit>("Quit", b => b.StringArgFunction(""));
        PlayerPrefs.SetInt("Score", 10);
        // Clicking Quit must both ask the engine to quit and get the Score set just before into
        // the prefs file.
        Engine.Click("Quit");
        Assert.True(Engine.Quitting);
        Assert.Contains("Score", System.IO.File.ReadAllText(PrefsFile));

        // Quitting is cleared before each later check, so EndGame and WEB_page must each set it
        // again on their first frame.
        Engine.Quitting = false;
        Make("End", typeof(EndGame));
        Frames(1);
        Assert.True(Engine.Quitting);

        Engine.Quitting = false;
        Make("Web", typeof(WEB_page));
        Frames(1);
        Assert.Equal(new[] { "http://studio-home.example/game" }, Engine.OpenedUrls);
        Assert.True(Engine.Quitting);
    }

    static void Canvas(int buttons)
    {
        var canvas = Make("Canvas");
        for (int i = 1; i <= buttons; i++)
        {
            // Buttons are numbered from 1 and parented under Canvas, so paths such as
            // /Canvas/Button11 find them.
            Make("Button" + i, typeof(Button)).transform.parent = canvas.transform;
        }
    }

    [Fact]
    public void S5_MenusSelectTheirFirstButton()
    {
        PlayerPrefs.SetString("Mode_TimeAttack", "true");
        Canvas(50);
        Make("Select", typeof(SelectStage));
        var boss = Make("Boss", typeof(Button), typeof(Mode_Counter_Boss));
        Frames(1);
        // With time attack on, SelectStage picks Button11 on its first frame and Mode_Counter_Boss
        // disables the Boss button. A Mouse0 tap then moves selection to Button1.
        Assert.Equal("Button11", Selected);
        Assert.False(boss.GetComponent<Button>().enabled);
        Tap(KeyCode.Mouse0);
        Assert.Equal("Button1", Selected);

        foreach (Type menu in new[] { typeof(menu), typeof(Gallery) })
        {
            // Another button is selected before each menu is made, so only the menu component can
            // bring selection back to Button1. Menu objects from earlier passes stay in the scene.
            GameObject.Find("/Canvas/Button11").GetComponent<Button>().Select();
            Make("Menu", menu);
            Frames(1);
            Assert.Equal("Button1", Selected);
            GameObject.Find("/Canvas/Button5").GetComponent<Button>().Select();
            Tap(KeyCode.Mouse2);
            Assert.Equal("Button1", Selected);
        }
    }

    [Fact]
    public void S6_GalleryShowsAnImageAndGoesBack()
    {
        var canvas = Make("Canvas");
        var gallery = Make("Gallery", null, new[] { typeof(AudioSource), typeof(GalleryBigMode) }, "GalleryBigMode.Canvas", canvas);
        for (int i = 1; i <= 10; i++)
        {
            var image = Make("Image" + i, null, new[] { typeof(AudioSource), typeof(GalleryBack) }, "GalleryBack.Canvas", canvas);
            image.SetActive(false);
            Set(gallery.GetComponent<GalleryBigMode>(), "Image" + i, image);
            // image is declared inside the loop, so each listener captures its own image. Button
            // G3, for example, sends the message G3 to the gallery.
            Make("G" + i, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => gallery.SendMessage(image.name.Replace("Image", "G")));
        }
        Frames(1);
        Engine.Click("G3");
        Frames(1);
        // GameObject.Find returns only active objects, so these checks show which of Image3 and
        // Canvas is showing. Space closes the image and shows the canvas again.
        Assert.NotNull(GameObject.Find("Image3"));
        Assert.Null(GameObject.Find("Canvas"));
        Tap(KeyCode.Space);
        Assert.Null(GameObject.Find("Image3"));
        Assert.NotNull(GameObject.Find("Canvas"));
    }

    [Fact]
    public void S9_MusicFadesAndTheLoopTakesOver()
    {
        var loop = Make("Loop", typeof(AudioSource), typeof(GameAudio));
        var music = Make("Music", null, new[] { typeof(AudioSource), typeof(GameAudio) }, "GameAudio.fadetime", 1f, "GameAudio.LoopBGM", loop);
        var title = Make("Title", typeof(AudioSource), typeof(StartAudio));
        Frames(45);
        // After 45 frames the music has faded to 0.135 while the loop is still off. By 65 frames
        // the loop is active at about 0.15 and the music has fallen below 0.13, with nothing
        // logged.
        Assert.False(loop.activeSelf);
        Assert.Equal(0.135f, music.GetComponent<AudioSource>().volume, 3);
        Frames(20);
        Assert.True(loop.activeSelf);
        Assert.Equal(0.15f, loop.GetComponent<AudioSource>().volume, 2);
        Assert.True(music.GetComponent<AudioSource>().volume < 0.13f);
        Assert.Empty(Engine.Log);

        Assert.Equal(0.195f, title.GetComponent<AudioSource>().volume, 3);
        Tap(KeyCode.Joystick1Button7);
        Frames(1);
        // One frame after the Joystick button 7 tap, the title track has dropped from 0.195 to
        // 0.192.
        Assert.Equal(0.192f, title.GetComponent<AudioSource>().volume, 3);
    }

    [Fact]
    public void S9_SelectAndPlaySounds()
    {
        var select = Make("Select", typeof(AudioSource), typeof(SelectSE));
        Set(select.GetComponent<SelectSE>(), "selectSE", select.GetComponents<AudioSource>());
        var click = Make("Click", typeof(AudioSource), typeof(PlaySound));
        Set(click.GetComponent<PlaySound>(), "sources", click.GetComponents<AudioSource>());
        // Holding Vertical at -1 replays the select sound: it plays on the first frame, has
        // stopped by the seventh and plays again on the eighth.
        Engine.SetAxis("Vertical", -1);
        Frames(1);
        Assert.True(select.GetComponent<AudioSource>().isPlaying);
        Frames(6);
        Assert.False(select.GetComponent<AudioSource>().isPlaying);
        Frames(1);
        Assert.True(select.GetComponent<AudioSource>().isPlaying);
        Tap(KeyCode.Joystick1Button0);
        Assert.True(click.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void S10_MovieHidesTheManagerUntilItsEndOrASkip()
    {
        var movie = new MovieTexture();
        var manager = Make("SceneManeger");
        // This movie gets no manager field, and the only object named SceneManeger stays hidden
        // through 99 frames. It shows on the 100th frame, two seconds, matching EndTime 2.
        Make("Movie", null, new[] { typeof(Movie) }, "Movie.movie", movie, "Movie.EndTime", 2f);
        Frames(99);
        Assert.True(movie.isPlaying);
        Assert.False(manager.activeSelf);
        Frames(1);
        Assert.True(manager.activeSelf);

        var skipped = Make("Manager2");
        Make("Movie2", null, new[] { typeof(Movie) }, "Movie.movie", movie, "Movie.EndTime", 100f, "Movie.SceneManeger", skipped);
        Frames(1);
        // With EndTime 100 the second movie would still be running, so the active manager right
        // after Escape comes from the skip.
        Tap(KeyCode.Escape);
        Assert.True(skipped.activeSelf);
    }

    [Fact]
    public void T1_EffectEditorPanel()
    {
        Scene("Tools");
        Engine.Open("Tools");
        Engine.AddResource("Effect/Test/TestPrefabName", new GameObject("TestPrefabName"));
        GameObject camera = Make("Camera"), spot = Make("Spot");
        spot.transform.position = new Vector3(1, 2, 3);
        var rig = Make("Rig", null, new[] { typeof(EditorUI) }, "EditorUI.Camera", camera, "EditorUI.InstancePosition", spot);
        // The camera is parented after EditorUI is made, so moving the rig carries the camera with
        // it.
        camera.transform.parent = rig.transform;
        Engine.Click("速度0.1");
        Engine.Click("+5");
        Frames(3);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal(65, Application.targetFrameRate);
        Assert.Contains("65", Engine.GuiTexts);
        Engine.Slide(0, 2);
        Frames(20);
        Assert.Equal(2, Time.timeScale);

        Engine.Click("プレハブ生成");
        Frames(1);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("TestPrefabName(Clone)").transform.position);
        Engine.Type("Missing");
        Engine.Click("プレハブ生成");
        Frames(1);
        // An unknown prefab name shows up as a logged ArgumentException, and the test keeps
        // running.
        Assert.True(Logged("ArgumentException"));

        Engine.SetAxis("Mouse X", 4.5f);
        Engine.Press(KeyCode.Mouse0);
        Frames(2);
        Engine.Release(KeyCode.Mouse0);
        Engine.SetAxis("Horizontal", 1);
        Engine.Press(KeyCode.R);
        Frames(10);
        // Two frames of dragging with Mouse X at 4.5, then ten frames with Horizontal held and R
        // down, leave the rig up, right and behind the origin, turned 45 degrees from world
        // forward.
        Assert.True(rig.transform.position.x > 1 && rig.transform.position.z < -1 && rig.transform.position.y > 1);
        Assert.Equal(45, Vector3.Angle(rig.transform.forward, Vector3.forward), 3);
        Engine.SetAxis("Horizontal", 0);
        Engine.Release(KeyCode.R);
        Engine.Click("速度0.1");
        Frames(3);
        Tap(KeyCode.Q);
        Frames(10);
        Assert.Equal(new Vector3(0, 0, 0), camera.transform.position);
        Engine.Click("シーンの初期化");
        Frames(1);
        // The reset button rebuilds Tools, its second build after the Open above.
        Assert.Equal(2, Built("Tools"));
    }

    [Fact]
    public void T2_SaveCountsUpAndDataClear()
    {
        Make("Save", typeof(Save));
        Frames(3);
        // Score rises by one each frame, so three frames give 3.
        Assert.Equal(3, PlayerPrefs.GetInt("Score"));
        Engine.Click("Data Clear");
        Frames(1);
        Assert.False(PlayerPrefs.HasKey("Score"));
    }
}
