// Stand-in for the Unity player around the scripts: `Engine` is the host's part (not Unity API): it
// resets the world, runs frames (scene loads, Start, Update, Invoke, coroutines, LateUpdate, FixedUpdate,
// physics, destroys) and feeds input. Time, Input, Event, PlayerPrefs, Application, Debug and Screen
// stand in for Unity's classes of the same names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Queue<KeyValuePair<string, AsyncOperation>> loadQueue = new Queue<KeyValuePair<string, AsyncOperation>>();
        static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        /// <summary>Raised after a scene load with the scene's name: the host builds that scene's objects here.</summary>
        public static event Action<string> SceneLoaded;
        /// <summary>Where Resources/ and ProjectSettings/ are read from.</summary>
        public static string DataPath = AppContext.BaseDirectory;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        /// <summary>Receives Debug.Log output when set.</summary>
        public static Action<string> LogHandler;
        public static readonly List<string> Errors = new List<string>();

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            loadQueue.Clear();
            Resources.cache.Clear();
            Time.timeScale = 1; Time.time = 0; Time.unscaledTime = 0; Time.deltaTime = 0; Time.unscaledDeltaTime = 0; Time.frameCount = 0;
            Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.axes.Clear(); pendingDown.Clear(); pendingUp.Clear();
            Application.loadedLevelName = "";
            SceneLoaded = null;
            QuitRequested = false;
            Errors.Clear();
            Physics.touching.Clear();
            Event.current = null;
        }

        public static void KeyDown(KeyCode key) { pendingDown.Add(key); }
        public static void KeyUp(KeyCode key) { pendingUp.Add(key); }
        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }
        public static void SendGuiEvent(EventType type, Vector2 delta)
        {
            Event.current = new Event { type = type, delta = delta };
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.isActiveAndEnabled && mb.awoken) Call(mb, "OnGUI");
        }

        public static void Frames(int count, float dt = 1f / 60f) { for (int i = 0; i < count; i++) Frame(dt); }
        public static void RunFor(float seconds, float dt = 1f / 60f) { for (float t = 0; t < seconds - 1e-5f; t += dt) Frame(dt); }

        public static void Frame(float dt = 1f / 60f)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;
            Time.frameCount++;

            while (loadQueue.Count > 0) { var load = loadQueue.Dequeue(); DoLoad(load.Key, load.Value); }

            Input.down.Clear(); Input.up.Clear();
            foreach (KeyCode k in pendingDown) if (Input.held.Add(k)) Input.down.Add(k);
            foreach (KeyCode k in pendingUp) if (Input.held.Remove(k)) Input.up.Add(k);
            pendingDown.Clear(); pendingUp.Clear();

            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
            foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (MonoBehaviour mb in Live())
            {
                foreach (var inv in mb.invokes.Where(i => i.Value <= Time.time).ToList())
                {
                    mb.invokes.Remove(inv);
                    if (Object.Alive(mb)) CallMessage(mb, inv.Key, null);
                }
                if (mb.gameObject.activeInHierarchy) foreach (Coroutine co in mb.coroutines.ToArray()) StepCoroutine(co);
                mb.coroutines.RemoveAll(c => c.done);
            }
            foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            // FixedUpdate runs exactly once per Frame, after LateUpdate, with the frame's delta.
            // Unity runs it zero or more times per frame on a fixed timestep, before Update.
            foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
            Physics.Step(Time.deltaTime);

            foreach (var entry in destroyQueue.Where(e => e.Value <= Time.time).ToList())
            {
                destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
        }

        static IEnumerable<MonoBehaviour> Live() { return behaviours.ToArray().Where(mb => Object.Alive(mb) && Object.Alive(mb.gameObject)); }

        internal static void RequestLoad(string scene, AsyncOperation op) { loadQueue.Enqueue(new KeyValuePair<string, AsyncOperation>(scene, op)); }

        static void DoLoad(string scene, AsyncOperation op)
        {
            bool additive = op != null && op.additive;
            if (!additive)
            {
                foreach (GameObject go in objects.ToArray())
                    if (Object.Alive(go) && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
                Application.loadedLevelName = scene;
                if (!Application.sceneOrder.Contains(scene)) Application.sceneOrder.Add(scene);
            }
            SceneLoaded?.Invoke(scene);
            if (op != null) { op.isDone = true; op.progress = 1; }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (Object.Alive(obj)) destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            // A Transform skips the component branch below and is only flagged destroyed, which
            // leaves its GameObject and siblings in place. Unity refuses to destroy a Transform
            // and logs an error.
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && !go.isAsset) Deactivate(go);
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && Object.Alive(mb)) Call(mb, "OnDestroy");
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.transform.SetParentRaw(null);
                MarkDestroyed(go);
            }
            else if (obj is Component comp && !(obj is Transform))
            {
                if (comp is MonoBehaviour mb)
                {
                    if (mb.enableCalled) Disable(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                    behaviours.Remove(mb);
                }
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) { c.destroyed = true; if (c is MonoBehaviour mb) behaviours.Remove(mb); }
            objects.Remove(go);
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
        }

        /// <summary>Registers a freshly built tree in the scene and wakes what is active.</summary>
        internal static void AddToScene(GameObject root)
        {
            Register(root);
            Activate(root);
        }
        static void Register(GameObject go)
        {
            go.isAsset = false;
            if (!objects.Contains(go)) objects.Add(go);
            foreach (Component c in go.components) if (c is MonoBehaviour mb && !behaviours.Contains(mb)) behaviours.Add(mb);
            foreach (Transform child in go.transform.children) Register(child.gameObject);
        }

        internal static void Activate(GameObject go)
        {
            if (go.isAsset || !go.activeInHierarchy || !objects.Contains(go)) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && Object.Alive(mb) && go.activeInHierarchy) Wake(mb);
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.enableCalled && Object.Alive(mb) && mb.gameObject.activeInHierarchy) Enable(mb);
        }
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (mb.enableCalled) Disable(mb);
                    foreach (Coroutine co in mb.coroutines) co.done = true;
                    mb.coroutines.Clear();
                }
            foreach (Transform child in go.transform.children.ToArray()) if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }
        internal static void Enable(MonoBehaviour mb) { mb.enableCalled = true; Call(mb, "OnEnable"); }
        internal static void Disable(MonoBehaviour mb) { mb.enableCalled = false; Call(mb, "OnDisable"); }

        static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.FullName + ":" + name + ":" + parameterCount;
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount && !m.IsAbstract);
            methodCache[key] = found;
            return found;
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            return m == null ? null : Invoke(m, mb, null);
        }

        /// <summary>Calls a message with one argument (or none, when the method takes none); false when there is no such method.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = value != null ? FindMethod(mb.GetType(), name, 1) : null;
            if (m != null) { Invoke(m, mb, new[] { value }); return true; }
            m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return false;
            Invoke(m, mb, null);
            return true;
        }

        internal static void SendPhysicsMessage(GameObject go, string name, Collider other)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && Object.Alive(mb) && mb.awoken)
                {
                    MethodInfo m = FindMethod(mb.GetType(), name, 1);
                    if (m != null) Invoke(m, mb, new object[] { other });
                }
        }

        internal static void StepCoroutine(Coroutine co)
        {
            if (co.done) return;
            if (co.waiting != null)
            {
                if (co.waiting is Coroutine inner && !inner.done) return;
                if (co.waiting is AsyncOperation op && !op.isDone) return;
                if (co.waiting is YieldInstruction && Time.time < co.resumeAt) return;
                co.waiting = null;
            }
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) { co.waiting = w; co.resumeAt = Time.time + w.seconds; }
                else if (y is Coroutine || y is AsyncOperation) co.waiting = y;
                return;
            }
            co.done = true;
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// The value the host set with SetAxis comes back at once, with no smoothing, and an
        /// unknown axis gives 0. Unity smooths keyboard axes and throws for an axis that is not set
        /// up.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
    }

    public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout }
    public class Event
    {
        public static Event current;
        public EventType type;
        public Vector2 delta;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this static dictionary, so nothing persists past the process, unlike
        /// Unity, which writes them to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool additive;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Application
    {
        internal static readonly List<string> sceneOrder = new List<string>();
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// The index is the position of the scene in the order scenes were first loaded since
        /// start, not a build-settings index as in Unity. LoadLevel(int) indexes the same list, so
        /// it throws for a scene not yet loaded.
        /// </summary>
        public static int loadedLevel { get { return sceneOrder.IndexOf(loadedLevelName); } }
        public static RuntimePlatform platform { get { return Engine.Platform; } }
        public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }
        public static void LoadLevel(int index) { Engine.RequestLoad(sceneOrder[index], null); }
        public static AsyncOperation LoadLevelAsync(string name) { AsyncOperation op = new AsyncOperation(); Engine.RequestLoad(name, op); return op; }
        public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, new AsyncOperation { additive = true }); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { AsyncOperation op = new AsyncOperation { additive = true }; Engine.RequestLoad(name, op); return op; }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is a fixed, writable value. Unity reports the real window or display.
        /// </summary>
        public static int width = 1280;
        public static int height = 800;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.LogHandler?.Invoke(message?.ToString()); }
        public static void LogError(object message) { Engine.Errors.Add(message?.ToString()); Log(message); }
    }
}
