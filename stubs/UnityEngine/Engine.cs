// A stand-in for Unity (not the engine): the host's side. It holds the scene's objects, steps
// frames (Start, fixed steps with physics, Update, coroutines, OnGUI, destroys and scene loads),
// finds messages by name, and takes the host's input. See shared/ENGINE.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string active = "", building;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> loaded = new List<string>();
        static readonly List<(string name, LoadSceneOp op)> sceneOps = new List<(string, LoadSceneOp)>();
        static readonly Dictionary<Object, float> pendingDestroys = new Dictionary<Object, float>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        internal static readonly HashSet<string> guiClicks = new HashSet<string>();
        internal static readonly Dictionary<int, float> guiSlides = new Dictionary<int, float>();
        internal static string guiTyped;
        internal static int guiSlider;
        static double fixedTime, clock;
        static int frame;

        enum LoadSceneOp { Single, Additive, Unload }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
        }

        /// <summary>Every line that Debug.Log and Debug.LogError wrote; errors start with "Error: ".</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>What Box and Label showed in the last OnGUI pass.</summary>
        public static readonly List<string> GuiTexts = new List<string>();
        /// <summary>Addresses given to Application.OpenURL.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>Set by Application.Quit: the host stops.</summary>
        public static bool Quitting;

        public static IReadOnlyList<GameObject> Objects { get { return objects; } }
        public static IReadOnlyList<string> LoadedScenes { get { return loaded; } }

        /// <summary>A clean engine with no objects, whose PlayerPrefs live in the file at prefsPath.</summary>
        public static void Reset(string prefsPath)
        {
            objects.Clear();
            scenes.Clear();
            loaded.Clear();
            sceneOps.Clear();
            pendingDestroys.Clear();
            routines.Clear();
            contacts.Clear();
            resources.Clear();
            Log.Clear();
            GuiTexts.Clear();
            OpenedUrls.Clear();
            guiClicks.Clear();
            guiSlides.Clear();
            guiTyped = null;
            active = "";
            building = null;
            Quitting = false;
            fixedTime = 0;
            clock = 0;
            frame = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Open(prefsPath);
            Application.targetFrameRate = -1;
            Cursor.visible = true;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            EventSystems.EventSystem.current = new EventSystems.EventSystem();
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Loads a registered scene at once, as the first scene of a run.</summary>
        public static void Open(string name)
        {
            Build(name, false);
        }

        /// <summary>Takes a new object out of the scene: a prefab, which nothing runs or finds.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.sceneName = null;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Prefab(child.gameObject);
            }
            return go;
        }

        public static void AddResource(string path, GameObject prefab)
        {
            resources[path] = Prefab(prefab);
        }

        public static void Press(KeyCode key)
        {
            Input.queued.Add((key, true));
        }

        public static void Release(KeyCode key)
        {
            Input.queued.Add((key, false));
        }

        public static void SetAxis(string name, float value)
        {
            Input.axes[name] = value;
        }

        /// <summary>Clicks the enabled UI Button of the active object of that name, else the OnGUI button with that text in the next frame.</summary>
        public static void Click(string name)
        {
            Button button = objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<Button>())
                .FirstOrDefault(b => b != null);
            if (button == null)
            {
                guiClicks.Add(name);
            }
            else if (button.enabled)
            {
                button.onClick.Invoke();
            }
        }

        public static void Type(string text)
        {
            guiTyped = text;
        }

        public static void Slide(int slider, float value)
        {
            guiSlides[slider] = value;
        }

        public static Dictionary<string, string> SavedValues()
        {
            return PlayerPrefs.Snapshot();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                StepFrame();
            }
        }

        static void StepFrame()
        {
            frame++;
            Input.NextFrame();
            double frameTime = Application.targetFrameRate > 0 ? 1.0 / Application.targetFrameRate : 1.0 / 60;
            Time.unscaledDeltaTime = (float)frameTime;
            double dt = frameTime * Time.timeScale;
            // deltaTime is the step between this frame's time and the last, so that they add up.
            Time.frameDelta = (float)(clock + dt) - (float)clock;
            clock += dt;
            Time.time = (float)clock;
            fixedTime += dt;
            RunStarts();
            Time.inFixed = true;
            while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                PhysicsStep();
                RunStarts();
            }
            Time.inFixed = false;
            CallAll("Update");
            ResumeRoutines();
            GuiTexts.Clear();
            guiSlider = 0;
            CallAll("OnGUI");
            guiClicks.Clear();
            guiSlides.Clear();
            guiTyped = null;
            foreach (Object o in pendingDestroys.Where(p => p.Value <= Time.time + 1e-4f).Select(p => p.Key).ToList())
            {
                pendingDestroys.Remove(o);
                DestroyNow(o);
            }
            RunSceneOps();
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Running().ToList())
            {
                if (!b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour b in Running().ToList())
            {
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Call(b, message);
                }
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        static void Call(Component target, string name, params object[] args)
        {
            MethodInfo method = Method(target.GetType(), name);
            if (method != null)
            {
                Invoke(target, method, args);
            }
        }

        // An exception thrown by a script is logged and the frame goes on, as in Unity.
        static void Invoke(Component target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (Exception e)
            {
                Exception cause = (e as TargetInvocationException)?.InnerException ?? e;
                Debug.LogError(cause.GetType().Name + ": " + cause.Message + " (" + target.GetType().Name + "." + method.Name + ")");
            }
        }

        internal static void Send(GameObject target, string name, object value, bool hasValue)
        {
            if (!target.activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = Method(b.GetType(), name);
                if (method == null)
                {
                    continue;
                }
                received = true;
                if (method.GetParameters().Length > 0 && !hasValue)
                {
                    Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name
                        + "\nCalling function " + name + " with no parameters but the function requires 1.");
                    continue;
                }
                Invoke(b, method, new[] { value });
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        internal static void Awaken(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (!b.awake)
                {
                    b.awake = true;
                    Call(b, "Awake");
                }
                if (b.enabled)
                {
                    Call(b, "OnEnable");
                }
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        // Every object below go whose own switch is on changes with it.
        static IEnumerable<GameObject> Switched(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => Switched(c.gameObject)));
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.sceneName == null)
            {
                return;
            }
            foreach (GameObject o in Switched(go).ToList())
            {
                foreach (Component c in o.components.ToList())
                {
                    if (nowActive)
                    {
                        Awaken(c);
                    }
                    else if (c is MonoBehaviour b && b.enabled && b.awake)
                    {
                        Call(b, "OnDisable");
                    }
                }
                if (!nowActive)
                {
                    routines.RemoveAll(r => r.owner.gameObject == o);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour && b.awake && b.gameObject.sceneName != null && b.gameObject.activeInHierarchy)
            {
                Call(b, b.enabled ? "OnEnable" : "OnDisable");
            }
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree((GameObject)original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position ?? copy.transform.position;
            copy.transform.rotation = rotation ?? copy.transform.rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                    }
                }
                ((Component)pair.Value).Copied();
            }
            if (copy.activeInHierarchy)
            {
                ActiveChanged(copy, true);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            go.transform.position = source.transform.position;
            go.transform.rotation = source.transform.rotation;
            go.transform.localScale = source.transform.localScale;
            go.transform.parent = parent;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                CopyTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        // References to the original's own objects and components point at the copy's.
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy[i] = (Object)Remap(copy[i], map);
                }
                return copy;
            }
            return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
        }

        // Of several pending destroys of one object, the earliest wins.
        internal static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            float at = Time.time + t;
            if (!pendingDestroys.TryGetValue(obj, out float old) || at < old)
            {
                pendingDestroys[obj] = at;
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is Component component)
            {
                if (component is MonoBehaviour b && b.awake)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy)
                    {
                        Call(b, "OnDisable");
                    }
                    Call(b, "OnDestroy");
                }
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)obj;
            List<GameObject> tree = Tree(go).ToList();
            if (go.activeInHierarchy)
            {
                ActiveChanged(go, false);
            }
            foreach (MonoBehaviour b in tree.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awake).ToList())
            {
                Call(b, "OnDestroy");
            }
            foreach (GameObject o in tree)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
            go.transform.parent = null;
            routines.RemoveAll(r => r.owner.gameObject.destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
            {
                routines.Add(routine);
            }
            return new Coroutine();
        }

        static bool Advance(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
                return false;
            }
            routine.frame = frame;
            routine.until = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            return true;
        }

        static void ResumeRoutines()
        {
            foreach (Routine routine in routines.ToList())
            {
                if (routine.frame < frame && routine.until <= Time.time + 1e-4f && routines.Contains(routine) && !Advance(routine))
                {
                    routines.Remove(routine);
                }
            }
        }

        static void PhysicsStep()
        {
            List<Component> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            foreach (Rigidbody body in live.OfType<Rigidbody>().Where(b => !b.isKinematic))
            {
                body.velocity *= 1f / (1f + Time.fixedDeltaTime * body.drag);
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            List<Collider> colliders = live.OfType<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Body(a) != Body(b) && Vector3.Distance(a.transform.position, b.transform.position) <= a.Radius + b.Radius)
                    {
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                    }
                }
            }
            foreach (var pair in now)
            {
                Contact(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
            {
                Contact(pair, "Exit");
            }
            contacts = now;
        }

        // Colliders of one rigidbody don't touch each other; two without one don't either.
        static Rigidbody Body(Component c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody body = t.GetComponent<Rigidbody>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }

        // Contact messages go to the collider's object and to its rigidbody's, as in Unity; they
        // reach disabled scripts too, not destroyed or inactive objects.
        static void Contact((Collider a, Collider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                object arg = trigger ? other : new Collision(other.gameObject);
                foreach (GameObject target in new[] { self.gameObject, Body(self)?.gameObject }
                    .Where(o => o != null && o.activeInHierarchy).Distinct())
                {
                    foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
                    {
                        Call(b, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
                    }
                }
            }
        }

        internal static void LoadScene(string name, bool additive)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"
                    + " or the AssetBundle has not been loaded.");
                return;
            }
            sceneOps.Add((name, additive ? LoadSceneOp.Additive : LoadSceneOp.Single));
        }

        internal static bool UnloadScene(string name)
        {
            sceneOps.Add((name, LoadSceneOp.Unload));
            return loaded.Contains(name);
        }

        static void RunSceneOps()
        {
            foreach (var (name, op) in sceneOps.ToList())
            {
                if (op == LoadSceneOp.Unload)
                {
                    loaded.Remove(name);
                    DestroyScene(s => s == name);
                }
                else
                {
                    Build(name, op == LoadSceneOp.Additive);
                }
            }
            sceneOps.Clear();
        }

        // What scripts spawn while a scene goes is taken with it.
        static void DestroyScene(Func<string, bool> which)
        {
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (GameObject o in objects.Where(o => which(o.sceneName) && o.transform.parent == null).ToList())
                {
                    DestroyNow(o);
                }
            }
        }

        static void Build(string name, bool additive)
        {
            if (!additive)
            {
                loaded.Clear();
                DestroyScene(s => true);
                pendingDestroys.Clear();
                contacts.Clear();
                active = name;
            }
            loaded.Add(name);
            building = name;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = null;
            }
        }
    }
}
