// Stand-in for the Unity engine: the player loop (messages, invokes, coroutines, destroys, scene
// loads), time, input, PlayerPrefs, Debug, Resources, scenes, attributes, and the small host surface
// through which a host program builds scenes, runs frames and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static int buildDepth;
        internal static bool buildingAsset;
        internal static string sceneToLoad;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (Type k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (var mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
            return methods[(t, name)] = m;
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type == typeof(int)) return (int)Math.Round(System.Convert.ToDouble(value));
            return System.Convert.ChangeType(value, type);
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(target, args);
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogError(ex.InnerException.GetType().Name + ": " + ex.InnerException.Message + " in " + m.DeclaringType.Name + "." + m.Name);
            }
        }

        internal static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m != null) Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        internal static void Register(MonoBehaviour mb)
        {
            if (mb.gameObject.isAsset) return;
            behaviours.Add(mb);
            if (buildDepth > 0) pendingAwake.Add(mb);
            else if (mb.gameObject.activeInHierarchy) Wake(new List<MonoBehaviour> { mb });
        }

        internal static void EndBuild()
        {
            if (--buildDepth > 0) return;
            var list = pendingAwake.FindAll(b => b && b.gameObject.activeInHierarchy).Distinct().ToList();
            pendingAwake.Clear();
            Wake(list);
        }

        // Awake for all, then OnEnable for the enabled ones, as when a scene finishes loading.
        static void Wake(List<MonoBehaviour> list)
        {
            foreach (var b in list) if (b && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
            foreach (var b in list) if (b && b.enabledField && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now == was) return;
            var list = new List<MonoBehaviour>(go.GetComponents<MonoBehaviour>());
            foreach (Transform c in go.transform) list.AddRange(c.gameObject.GetComponentsInChildren<MonoBehaviour>(false));
            if (now)
            {
                if (buildDepth > 0) pendingAwake.AddRange(list);
                else Wake(list);
            }
            else
            {
                foreach (var b in list) if (b.awoken && b.enabledField) Send(b, "OnDisable");
                coroutines.RemoveAll(c => list.Contains(c.owner));
            }
        }

        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            bool asset = buildingAsset;
            buildingAsset = false;
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            buildingAsset = asset;
            go.activeSelfField = src.activeSelfField;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            var made = new List<Component>();
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)c.ShallowCopy();
                copy.go = go;
                if (copy is MonoBehaviour mb) { mb.awoken = mb.started = false; }
                go.components.Add(copy);
                map[c] = copy;
                made.Add(copy);
            }
            foreach (Transform child in src.transform) CloneTree(child.gameObject, map).transform.Attach(go.transform);
            foreach (var c in made) Remap(c, map);
            foreach (var c in made) if (c is MonoBehaviour mb) Register(mb);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(c, n); }
                    else if (v is Array a)
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out var n)) na.SetValue(n, i);
                        f.SetValue(c, na);
                    }
                    else if (v is IList l && v.GetType().IsGenericType)
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in l) nl.Add(e is Object u && map.TryGetValue(u, out var n) ? n : e);
                        f.SetValue(c, nl);
                    }
                    else if (v is IDictionary d)
                    {
                        var nd = (IDictionary)Activator.CreateInstance(v.GetType());
                        foreach (DictionaryEntry e in d) nd[e.Key] = e.Value;
                        f.SetValue(c, nd);
                    }
                }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(false)) if (b.awoken && b.enabledField) Send(b, "OnDisable");
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                // Destroyed behaviours get OnDisable but never OnDestroy here, while Unity also
                // sends OnDestroy to each destroyed script that was awake. The same holds for the
                // roots removed by a scene load and for single destroyed components.
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.awoken && b.enabledField && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
        }

        internal static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception ex)
            {
                Debug.LogError(ex.GetType().Name + ": " + ex.Message + " in coroutine of " + co.owner.GetType().Name);
                more = false;
            }
            if (!more) { co.done = true; return; }
            co.frame = Time.frameCount;
            // Only WaitForSeconds sets a wait. Any other yielded value, a nested IEnumerator or
            // Coroutine included, resumes on the next frame, while Unity waits for a nested
            // coroutine to finish.
            co.due = Time.time + (co.routine.Current is WaitForSeconds w ? w.seconds : 0f);
        }

        static void ForEach(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b && b.started && b.enabledField && b.gameObject.activeInHierarchy) Send(b, message);
        }

        static void StartPending()
        {
            foreach (var b in behaviours.ToArray())
                if (b && b.awoken && !b.started && b.enabledField && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
        }

        internal static void Step()
        {
            Time.frameCount++;
            // Each frame lasts exactly FrameTime times timeScale, which is 0.02 s at scale 1 and 0
            // at timeScale 0. Unity measures the real frame time instead.
            Time.deltaTime = EngineHost.FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            StartPending();
            for (Time.fixedAccumulator += Time.deltaTime; Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-6f; Time.fixedAccumulator -= Time.fixedDeltaTime)
            {
                ForEach("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            StartPending();
            ForEach("Update");
            foreach (var inv in invokes.ToArray())
            {
                if (inv.due > Time.time || !invokes.Contains(inv)) continue;
                if (!inv.owner) { invokes.Remove(inv); continue; }
                if (inv.repeat < 0) invokes.Remove(inv); else inv.due += Mathf.Max(inv.repeat, 0.0001f);
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method);
                if (m != null) Call(inv.owner, m, null);
            }
            foreach (var co in coroutines.ToArray())
                if (!co.done && co.owner && co.frame < Time.frameCount && co.due <= Time.time) Advance(co);
            coroutines.RemoveAll(c => c.done || !c.owner);
            foreach (var go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (var a in go.GetComponents<AI.NavMeshAgent>()) if (a.enabled) a.Tick(Time.deltaTime);
            ForEach("LateUpdate");
            foreach (var d in destroyQueue.ToArray())
                if (d.due <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            behaviours.RemoveAll(b => !b);
            if (sceneToLoad != null) LoadScene();
            Input.EndFrame();
        }

        static void LoadScene()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
            invokes.RemoveAll(i => !i.owner);
            destroyQueue.RemoveAll(d => !d.obj);
            // The builder is looked up only after the old roots are destroyed, so an unknown name
            // leaves no scene objects but those kept by dontDestroy. Unity logs its error at the
            // LoadScene call and keeps the current scene.
            if (!scenes.TryGetValue(name, out var builder)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            SceneManager.activeScene = name;
            EngineHost.Build(builder);
        }
    }

    /// <summary>The host program's side: builders for scenes and prefabs, frames, input and reset.</summary>
    public static class EngineHost
    {
        public const float FrameTime = 0.02f;
        public static Func<string, GameObject> PrefabBuilder;
        public static Action<string> Log = Console.WriteLine;

        public static void RegisterScene(string name, Action builder) { Engine.scenes[name] = builder; }

        public static void Build(Action build)
        {
            Engine.buildDepth++;
            try { build(); }
            finally { Engine.EndBuild(); }
        }

        public static List<GameObject> SceneObjects { get { return new List<GameObject>(Engine.objects); } }

        public static void Reset()
        {
            foreach (var go in Engine.objects.ToArray()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            Engine.objects.Clear(); Engine.behaviours.Clear(); Engine.pendingAwake.Clear(); Engine.invokes.Clear();
            Engine.coroutines.Clear(); Engine.destroyQueue.Clear(); Engine.scenes.Clear(); Engine.prefabs.Clear();
            Engine.buildDepth = 0; Engine.buildingAsset = false; Engine.sceneToLoad = null;
            SceneManager.activeScene = "";
            PrefabBuilder = null;
            PlayerPrefs.DeleteAll();
            Time.time = 0f; Time.frameCount = 0; Time.timeScale = 1f; Time.fixedAccumulator = 0f; Time.deltaTime = FrameTime;
            Input.Clear();
            AudioListener.volume = 1f;
            RenderSettings.ambientLight = Color.gray; RenderSettings.fogColor = Color.gray;
            Physics.Clear();
            Random.InitState(12345);
        }

        public static void Step() { Engine.Step(); }
        public static void Run(float seconds) { for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--) Engine.Step(); }

        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        public static void Drag(Vector2 delta, int fingers = 1)
        {
            const int moves = 10;
            var p = new Vector2(500f, 500f);
            Touches(fingers, p, Vector2.zero, TouchPhase.Began);
            for (int i = 0; i < moves; i++)
            {
                p += delta / moves;
                Touches(fingers, p, delta / moves, TouchPhase.Moved);
            }
            Touches(fingers, p, Vector2.zero, TouchPhase.Ended);
        }

        static void Touches(int fingers, Vector2 p, Vector2 delta, TouchPhase phase)
        {
            for (int f = 0; f < fingers; f++)
                Input.touchList.Add(new Touch { fingerId = f, position = p + new Vector2(0f, 50f * f), deltaPosition = delta, phase = phase });
            Engine.Step();
        }

        public static void Click(GameObject ui)
        {
            PointerDown(ui, Vector2.zero);
            PointerUp(ui, Vector2.zero);
            var b = ui.GetComponent<UI.Button>();
            if (b && b.IsInteractable() && ui.activeInHierarchy) b.onClick.Invoke();
        }

        static PointerEventData Pointer(Vector2 position) { return new PointerEventData(null) { position = position }; }
        public static void PointerDown(GameObject ui, Vector2 position) { foreach (var h in ui.GetComponents<IPointerDownHandler>()) h.OnPointerDown(Pointer(position)); }
        public static void PointerDrag(GameObject ui, Vector2 position) { foreach (var h in ui.GetComponents<IDragHandler>()) h.OnDrag(Pointer(position)); }
        public static void PointerUp(GameObject ui, Vector2 position) { foreach (var h in ui.GetComponents<IPointerUpHandler>()) h.OnPointerUp(Pointer(position)); }
    }

    public static class Time
    {
        public static float time, deltaTime = EngineHost.FrameTime, timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;
        internal static float fixedAccumulator;
    }

    public enum KeyCode
    {
        /// <summary>
        /// The members take the default numbers 0, 1, 2 and on, not Unity's KeyCode values, where
        /// Space is 32 and A is 97. A KeyCode cast from or to an int therefore differs.
        /// </summary>
        None, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly List<Touch> touchList = new List<Touch>();
        public static bool multiTouchEnabled;

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        /// <summary>
        /// This stub always returns 0, whatever keys are pressed or touches are fed. Unity returns
        /// the axis value set up in its input manager.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }

        internal static void EndFrame() { keysDown.Clear(); touchList.Clear(); }
        internal static void Clear() { EndFrame(); multiTouchEnabled = false; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The values live only in memory and are gone when the process ends or EngineHost.Reset
        /// runs. Unity keeps them on disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Log?.Invoke(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Log("Error: " + message); }
        /// <summary>
        /// This stub draws nothing, while Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            if (Engine.prefabs.TryGetValue(path, out var p)) return p;
            bool was = Engine.buildingAsset;
            Engine.buildingAsset = true;
            try { p = EngineHost.PrefabBuilder?.Invoke(path); }
            finally { Engine.buildingAsset = was; }
            // A missing path logs an error and its null result is cached, so later loads return
            // null without asking PrefabBuilder again. Unity returns null without logging
            // anything.
            if (p == null) Debug.LogError("Resources.Load: no prefab '" + path + "'");
            return Engine.prefabs[path] = p;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } }

    public static class SceneManager
    {
        internal static string activeScene = "";
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = activeScene }; }
    }
}
