/*
 * Drives the settings buttons, key savers and checkers, labels and counters, and checks their
 * effects through PlayerPrefs, the state they all share. Checks placed after
 * Engine.Reset(PrefsFile) show which values outlast a reset from that file.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : EngineTest
{
    [Fact]
    public void S4_SettingsButtonsSaveToDisk()
    {
        // One object carries all four settings components. Only the mode button goes through a
        // click; the other three are called directly.
        var mode = Make("Mode", typeof(Button), typeof(ButtonFunctionMode), typeof(ButtonFunctionMode_TA), typeof(ButtonFunctionLanguage), typeof(ButtonFunctionController));
        mode.GetComponent<Button>().onClick.AddListener(() => mode.GetComponent<ButtonFunctionMode>().StringArgFunction("HardMode"));
        Engine.Click("Mode");
        mode.GetComponent<ButtonFunctionMode_TA>().StringArgFunction("true");
        mode.GetComponent<ButtonFunctionLanguage>().StringArgFunction("English");
        mode.GetComponent<ButtonFunctionController>().StringArgFunction("PS4");

        Engine.Reset(PrefsFile);
        Assert.Equal("HardMode", PlayerPrefs.GetString("Mode"));
        Assert.Equal("true", PlayerPrefs.GetString("Mode_TimeAttack"));
        Assert.Equal("English", PlayerPrefs.GetString("Language"));
        Assert.Equal("PS4", PlayerPrefs.GetString("Controller"));
    }

    static readonly string[] EX = { "EX1", "EX2", "EX3", "EX4", "EX5" };

    GameObject Goal()
    {
        // Each call adds another Goal object with KeyName Key1, HavingKeyName Clear and the five
        // extra key names.
        return Make("Goal", null, new[] { typeof(KeyGeter) }, "KeyGeter.KeyName", "Key1", "KeyGeter.HavingKeyName", "Clear", "KeyGeter.EXKeyName", EX);
    }

    [Fact]
    public void S7_KeyGeterSavesKeysByMode()
    {
        PlayerPrefs.SetString("Mode", "HardMode");
        Goal();
        Frames();
        // In hard mode the saved key gets the mode appended, Key1HardMode, and neither Key1 nor
        // EX1 is written.
        Assert.True(PlayerPrefs.HasKey("Key1HardMode"));
        Assert.False(PlayerPrefs.HasKey("Key1") || PlayerPrefs.HasKey("EX1"));

        PlayerPrefs.SetString("Mode", "Normal");
        // Only the existence of Clear matters here. With Normal mode the goal then writes Key1 and
        // all five extra keys, and they remain after the reset.
        PlayerPrefs.SetString("Clear", "");
        Goal();
        Frames();
        Engine.Reset(PrefsFile);
        Assert.True(PlayerPrefs.HasKey("Key1"));
        Assert.All(EX, key => Assert.True(PlayerPrefs.HasKey(key)));
    }

    [Fact]
    public void S7_DeleteDownAndPHeldEraseAll()
    {
        Goal();
        Engine.Press(KeyCode.Delete);
        Engine.Press(KeyCode.DownArrow);
        // Mode is unset here, so the goal writes plain Key1. Delete and Down held together erase
        // nothing; the keys go only once P is also held for two frames.
        Frames();
        Assert.True(PlayerPrefs.HasKey("Key1"));
        Engine.Press(KeyCode.P);
        Frames(2);
        Assert.False(PlayerPrefs.HasKey("Key1"));
    }

    GameObject[] Chacker(bool modeNamePlus)
    {
        // Each call makes a fresh Dammy, Lock and Stage1 and returns dammy first, so earlier
        // results keep their own objects.
        GameObject dammy = Make("Dammy"), locked = Make("Lock");
        Make("Stage1", null, new[] { typeof(KeyChacker) }, "KeyChacker.KeyName", "Key1", "KeyChacker.ModeNamePlus", modeNamePlus,
            "KeyChacker.LockButton", locked, "KeyChacker.DammyButton", dammy);
        Frames();
        return new[] { dammy, locked };
    }

    [Fact]
    public void S7_KeyChackerHidesDammyOrLockButton()
    {
        PlayerPrefs.SetString("Mode", "HardMode");
        PlayerPrefs.SetString("Key1HardMode", "");
        // Only Key1HardMode exists. With ModeNamePlus in hard mode it is found, which hides the
        // dummy and shows the lock. Without ModeNamePlus, or in Normal mode, the result flips.
        GameObject[] found = Chacker(true);
        Assert.False(found[0].activeSelf);
        Assert.True(found[1].activeSelf);

        GameObject[] bare = Chacker(false);
        Assert.True(bare[0].activeSelf);
        Assert.False(bare[1].activeSelf);

        PlayerPrefs.SetString("Mode", "Normal");
        GameObject[] normal = Chacker(true);
        Assert.True(normal[0].activeSelf);
        Assert.False(normal[1].activeSelf);
    }

    [Fact]
    public void S7_KeyChackerLanguageKeepsOnlyTheSavedLanguage()
    {
        PlayerPrefs.SetString("Language", "English");
        GameObject english = Make("En"), japanese = Make("Ja");
        // A checker keeps its LockButton active only when its saveDeta equals the saved Language.
        Make("L1", null, new[] { typeof(KeyChacker_Language) }, "KeyChacker_Language.saveDeta", "English", "KeyChacker_Language.LockButton", english);
        Make("L2", null, new[] { typeof(KeyChacker_Language) }, "KeyChacker_Language.saveDeta", "Japanese", "KeyChacker_Language.LockButton", japanese);
        Frames();
        Assert.True(english.activeSelf);
        Assert.False(japanese.activeSelf);
    }

    [Fact]
    public void S8_ModeCounterLabel()
    {
        Engine.AddScene("S1", () => { });
        Engine.Open("S1");
        PlayerPrefs.SetString("Mode", "HardMode");
        var label = Make("Label", typeof(Text));
        Make("Counter", null, new[] { typeof(Mode_Counter) }, "Mode_Counter.fpsLabel", label.GetComponent<Text>());
        Frames();
        // The label is the mode, three spaces, then the active scene name. Time attack appends
        // three spaces and [TimeAttack].
        Assert.Equal("HardMode   S1", label.GetComponent<Text>().text);

        PlayerPrefs.SetString("Mode_TimeAttack", "true");
        Make("Counter", null, new[] { typeof(Mode_Counter) }, "Mode_Counter.fpsLabel", label.GetComponent<Text>());
        Frames();
        Assert.Equal("HardMode   S1   [TimeAttack]", label.GetComponent<Text>().text);
    }

    [Fact]
    public void S8_FpsCounterFpsSetAndLockCursor()
    {
        var label = Make("Fps", typeof(Text));
        Make("HUD", null, new[] { typeof(FPS_Counter), typeof(FPSset), typeof(LockCursor) }, "FPS_Counter.fpsLabel", label.GetComponent<Text>(), "FPSset.TargetFPS", 60);
        // The label stays empty for 59 frames and reads Fps:60 on the 60th, at the 60 frames a
        // second that FPSset applies.
        Frames(59);
        Assert.Equal("", label.GetComponent<Text>().text);
        Frames(1);
        Assert.Equal("Fps:60", label.GetComponent<Text>().text);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void T2_DownKeyCheckerLogsTheKeyPressed()
    {
        Make("Tools", typeof(DownKeyChecker));
        Engine.Press(KeyCode.Q);
        Frames(2);
        // Q is held for two frames, yet Assert.Single expects exactly one Q entry, so a press is
        // logged once rather than every frame.
        Assert.Single(Engine.Log, "Q");
    }
}
