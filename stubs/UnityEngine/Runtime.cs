// A stand-in for Unity (not the engine): time, input, saved values, the log, the application,
// resources, physics settings, coroutine waits and the inspector's attributes.
// See shared/ENGINE.md, sections 3, 4 and 6.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixed;
        internal static float frameDelta;

        public static float timeScale { get; set; } = 1f;
        public static float time { get; internal set; }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
        public static float unscaledDeltaTime { get; internal set; }

        internal static void Reset()
        {
            timeScale = 1f;
            time = 0f;
            frameDelta = 0f;
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftShift, RightShift, LeftControl, RightControl, Mouse0, Mouse1, Mouse2,
        Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
        Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9
    }

    // The host presses and releases keys between frames; they take effect at the next frame.
    public static class Input
    {
        internal static readonly List<(KeyCode key, bool down)> queued = new List<(KeyCode, bool)>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        internal static void Reset()
        {
            queued.Clear();
            axes.Clear();
            held.Clear();
            down.Clear();
            up.Clear();
        }

        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            foreach (var (key, press) in queued)
            {
                if (press && held.Add(key))
                {
                    down.Add(key);
                }
                if (!press && held.Remove(key))
                {
                    up.Add(key);
                }
            }
            queued.Clear();
        }

        // Unity's key names: "r", "q", "space".
        static KeyCode Key(string name)
        {
            return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
        }

        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Key(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }
    }

    // Values are read from one file at first use; Save writes them all to it.
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
        }

        static string path;
        static Store store;

        static Store Values
        {
            get { return store ??= File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store(); }
        }

        internal static void Open(string file)
        {
            path = file;
            store = null;
        }

        internal static Dictionary<string, string> Snapshot()
        {
            return Values.Strings.Concat(Values.Ints.Select(p => new KeyValuePair<string, string>(p.Key, p.Value.ToString())))
                .ToDictionary(p => p.Key, p => p.Value);
        }

        public static void SetString(string key, string value)
        {
            Values.Ints.Remove(key);
            Values.Strings[key] = value ?? "";
        }

        public static void SetInt(string key, int value)
        {
            Values.Strings.Remove(key);
            Values.Ints[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.Strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.Ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.Strings.ContainsKey(key) || Values.Ints.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Strings.Remove(key);
            Values.Ints.Remove(key);
        }

        public static void DeleteAll()
        {
            store = new Store();
        }

        public static void Save()
        {
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message?.ToString() ?? "Null");
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        static void Write(string line)
        {
            Engine.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        // Saved values are written to disk on quitting, as Unity does.
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.Quitting = true;
        }

        // Nothing is opened: the address is kept and logged.
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.resources.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}
