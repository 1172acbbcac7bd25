// The engine stand-in's runtime: the object registry, the life cycle (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, delayed Destroy, Instantiate's deep copy,
// scene loading, the simulated frame clock, typed input, and the blank-placeholder fill that the start uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static List<(Object obj, float due)> toDestroy = new List<(Object, float)>();
        static List<Behaviour> pendingAwake = new List<Behaviour>();
        static bool loading;
        /// <summary>Frame hooks of the stand-ins (tweens, animations, physics), run after the coroutines.</summary>
        public static event Action OnFrame;
        /// <summary>Builders of the scenes, by build index; the start fills them.</summary>
        public static Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static int ActiveScene { get; private set; } = -1;
        internal static int pendingScene = -1;
        internal static AsyncOperation pendingOp;
        public static bool QuitRequested { get; internal set; }

        internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static bool IsStandIn(Type t) => typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Host).Assembly
            && !t.IsAbstract && !typeof(Transform).IsAssignableFrom(t);

        // ---- messages ----
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[key] = m;
        }
        internal static object Send(Component c, string name, params object[] args)
        {
            var m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                var r = m.Invoke(c, args.Length == 0 ? null : args);
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
                return r;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        // ---- activation ----
        internal static HashSet<Behaviour> ActiveSet(GameObject go)
        {
            var set = new HashSet<Behaviour>();
            void Walk(Transform t)
            {
                foreach (var c in t.gameObject.components.OfType<Behaviour>()) if (c.isActiveAndEnabled) set.Add(c);
                foreach (var ch in t.children) Walk(ch);
            }
            Walk(go.transform);
            return set;
        }
        internal static void ActivationChanged(HashSet<Behaviour> before, HashSet<Behaviour> after)
        {
            foreach (var b in before.Where(b => !after.Contains(b)).ToList()) Disable(b);
            foreach (var b in Ordered(after.Where(b => !before.Contains(b)))) Refresh(b);
        }
        static IEnumerable<Behaviour> Ordered(IEnumerable<Behaviour> set)
        {
            var all = new HashSet<Behaviour>(set);
            return objects.SelectMany(o => o.components).OfType<Behaviour>().Where(all.Contains).ToList();
        }
        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b) Refresh(b);
        }
        /// <summary>Brings a behaviour's Awake/OnEnable/OnDisable in line with its state.</summary>
        internal static void Refresh(Behaviour b)
        {
            if (b.destroyed || b.gameObject == null) return;
            if (!b.gameObject.activeInHierarchy) return;
            if (loading) { if (!pendingAwake.Contains(b)) pendingAwake.Add(b); return; }
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); if (b.destroyed) return; }
            if (b.enabled && !b.onEnabled && b.gameObject.activeInHierarchy) { b.onEnabled = true; Send(b, "OnEnable"); }   // Awake may have deactivated it
            else if (!b.enabled && b.onEnabled) Disable(b);
        }
        static void Disable(Behaviour b)
        {
            if (!b.onEnabled) return;
            b.onEnabled = false;
            if (b is MonoBehaviour mb && !b.gameObject.activeInHierarchy) StopCoroutines(c => c.owner == mb);
            Send(b, "OnDisable");
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float t) => toDestroy.Add((obj, Time.time + t));
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var ch in go.transform.children.ToList()) DestroyNow(ch.gameObject);
                foreach (var c in go.components.ToList()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.onEnabled) Disable(b);
                    if (b.awoken) Send(b, "OnDestroy");
                }
                if (c is MonoBehaviour mb) { StopCoroutines(x => x.owner == mb); invokes.RemoveAll(i => i.owner == mb); }
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---- instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return original;
            var map = new Dictionary<object, object>();
            var wasLoading = loading;
            loading = true;
            var copy = CopyTree(srcGo, map, true);
            foreach (var pair in map.ToList()) if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            copy.transform.SetParent(parent, worldStays);
            loading = wasLoading;
            if (!loading) FlushAwake();
            return original is GameObject ? copy : (Object)map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, bool root = false)
        {
            var go = new GameObject(root ? src.name + "(Clone)" : src.name);
            go.tag = src.tag; go.layer = src.layer; go.active = src.active;
            map[src] = go; map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (src.transform is RectTransform r && go.transform is RectTransform r2) { r2.sizeDelta = r.sizeDelta; r2.pivot = r.pivot; }
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var cc = c.CloneFor(go);
                map[c] = cc;
                go.components.Add(cc);
            }
            foreach (var ch in src.transform.children) CopyTree(ch.gameObject, map).transform.SetParent(go.transform, false);
            foreach (var cc in go.components.OfType<Behaviour>()) Refresh(cc);
            return go;
        }
        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(c, n); }
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out var n)) na.SetValue(n, i);
                        f.SetValue(c, na);
                    }
                    else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in l) nl.Add(e is Object eo && map.TryGetValue(eo, out var n) ? n : e);
                        f.SetValue(c, nl);
                    }
                }
        }

        // ---- placeholders ----
        /// <summary>
        /// Gives a placed component's null serialized fields what the scene held: a GameObject or Transform
        /// a new child named after the field, a stand-in component a child carrying it, a game component
        /// the one already placed (else a child carrying a new one, filled the same way), art a blank
        /// asset; arrays, lists and strings empty, as Unity serializes them.
        /// </summary>
        public static T Fill<T>(T c) where T : Component => Fill(c, 0);
        static T Fill<T>(T c, int depth) where T : Component
        {
            for (var t = c.GetType(); t != null && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.IsInitOnly || f.IsStatic) continue;
                    var v = f.GetValue(c);
                    if (v != null && !(v is Object o && o == null)) continue;
                    var ft = f.FieldType;
                    object value = null;
                    if (ft == typeof(GameObject)) value = Child(c, f.Name).gameObject;
                    else if (typeof(Transform).IsAssignableFrom(ft)) value = Child(c, f.Name);
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                    {
                        if (!IsStandIn(ft)) value = objects.SelectMany(g => g.components).FirstOrDefault(x => ft.IsInstanceOfType(x) && !x.destroyed);
                        if (value == null && depth < 6)
                        {
                            var go = Child(c, f.Name).gameObject;
                            var existing = go.components.FirstOrDefault(x => ft.IsInstanceOfType(x));
                            value = existing ?? Fill(go.AddComponent(ft), depth + 1);
                        }
                    }
                    else if (typeof(Object).IsAssignableFrom(ft) && !typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract) value = Resources.Blank(ft, f.Name);
                    else if (ft == typeof(string)) value = "";
                    else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                    if (value != null) f.SetValue(c, value);
                }
            return c;
        }
        static Transform Child(Component c, string name) => c.transform.Find(name);

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, method = method };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }
        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(which).ToList()) { c.done = true; coroutines.Remove(c); }
        }
        static void Advance(Coroutine c)
        {
            c.wait = null; c.endOfFrame = false; c.frame = Time.frameCount;
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); moved = false; c.stack.Clear(); }
                if (c.done) return;
                if (!moved)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); return; }
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator e: c.stack.Push(e); continue;
                    case WaitForEndOfFrame _: c.endOfFrame = true; return;
                    case YieldInstruction y: c.wait = y.Waiter(); return;
                    default: return;
                }
            }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.endOfFrame != endOfFrame || (!endOfFrame && c.frame == Time.frameCount)) continue;
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { StopCoroutines(x => x == c); continue; }
                if (c.wait == null || c.wait()) Advance(c);
            }
        }

        // ---- scenes ----
        internal static void LoadScene(int index)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.dontDestroy).ToList()) DestroyNow(go);
            ActiveScene = index;
            loading = true;
            try { if (Scenes.TryGetValue(index, out var build)) build(); }
            finally { loading = false; }
            FlushAwake();
        }
        static void FlushAwake()
        {
            var list = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (var b in Ordered(list)) Refresh(b);
        }

        // ---- input ----
        static bool tapPending;
        static readonly HashSet<KeyCode> keysPending = new HashSet<KeyCode>();
        internal static bool mouseDown;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        /// <summary>A screen tap: mouse button 0 is down during the next frame.</summary>
        public static void Tap() => tapPending = true;
        public static void Key(KeyCode k) => keysPending.Add(k);

        // ---- frames ----
        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time.Advance();
            mouseDown = tapPending; tapPending = false;
            keysDown = new HashSet<KeyCode>(keysPending); keysPending.Clear();
            StartPending();
            var live = LiveBehaviours();
            foreach (var b in live) if (b.isActiveAndEnabled && b.started && !b.destroyed) Send(b, "Update");
            RunCoroutines(false);
            foreach (var i in invokes.Where(i => Time.time >= i.due).ToList())
            {
                invokes.Remove(i);
                if (i.owner != null && !i.owner.destroyed) Send(i.owner, i.method);
            }
            OnFrame?.Invoke();
            foreach (var b in live) if (b.isActiveAndEnabled && b.started && !b.destroyed) Send(b, "LateUpdate");
            // Destroy takes effect after the Update loop, before rendering, so before the end-of-frame coroutines.
            foreach (var d in toDestroy.Where(d => Time.time >= d.due).ToList()) { toDestroy.Remove(d); DestroyNow(d.obj); }
            RunCoroutines(true);
            if (pendingScene >= 0)
            {
                var i = pendingScene; pendingScene = -1;
                LoadScene(i);
                if (pendingOp != null) { pendingOp.isDone = true; pendingOp.progress = 1; pendingOp = null; }
            }
            PlayerPrefs.Flush();
        }
        static List<MonoBehaviour> LiveBehaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        /// <summary>Runs Start on each active behaviour not started yet: before its first Update, and before the frame in which it could first take input.</summary>
        public static void StartPending()
        {
            foreach (var b in LiveBehaviours())
                if (b.isActiveAndEnabled && !b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
        }
        /// <summary>Runs frames for the given simulated (unscaled) seconds, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            var end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end - 1e-4f && !QuitRequested) Frame();
        }
        /// <summary>Starts a fresh run: no objects, the clock at zero, the seed set, PlayerPrefs read, setup run, the scene loaded.</summary>
        public static void Start(int scene, int seed, Action setup = null)
        {
            // The previous run is gone as a process would be: its objects die without messages.
            foreach (var go in objects.ToList()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); pendingAwake.Clear();
            QuitRequested = false; pendingScene = -1; pendingOp = null;
            Time.Reset();
            Random.InitState(seed);
            PlayerPrefs.Load();
            setup?.Invoke();
            LoadScene(scene);
        }
        /// <summary>The live object at a '/' path from a root object, or null.</summary>
        public static GameObject Lookup(string path)
        {
            var parts = path.Split('/');
            var root = objects.FirstOrDefault(o => o.transform.parent == null && o.name == parts[0]);
            Transform t = root?.transform;
            for (int i = 1; i < parts.Length && t != null; i++) t = t.children.FirstOrDefault(c => c.name == parts[i] && !c.destroyed);
            return t?.gameObject;
        }
        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToList();
    }
}
