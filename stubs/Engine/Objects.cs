// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, MonoBehaviour):
// a plain runtime that runs the game's scripts with Unity's semantics where they rely on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [Flags] public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class Object
    {
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }
        public HideFlags hideFlags;
        internal bool destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public int GetInstanceID() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Host.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Host.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Host.Clone(original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var o = (T)Host.Clone(original, parent, false);
            var t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public static Object Instantiate(Object original, Transform parent) => Host.Clone(original, parent, false);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            if (typeof(GameObject).IsAssignableFrom(type)) return Host.objects.Where(g => g.activeInHierarchy).ToArray();
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => type.IsInstanceOfType(c) && !c.destroyed && (!(c is Behaviour b) || b.enabled)).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, dontDestroy, asset;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] types) : this(name, false) { foreach (var t in types) AddComponent(t); }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = new RectTransform();
            transform.Attach(this);
            components.Add(transform);
            if (!asset) Host.Register(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            var before = Host.ActiveSet(this);
            active = value;
            Host.ActivationChanged(before, Host.ActiveSet(this));
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Host.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            var c = components.FirstOrDefault(x => type.IsInstanceOfType(x) && !x.destroyed);
            if (c == null && Host.IsStandIn(type)) c = AddComponent(type);
            return c;
        }
        public T[] GetComponents<T>() => components.Where(x => x is T && !x.destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            void Walk(Transform t)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.asset) return;
                list.AddRange(t.gameObject.GetComponents<T>());
                foreach (var ch in t.children.ToList()) Walk(ch);
            }
            Walk(transform);
            return list.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (var g in Host.objects)
                if (g.activeInHierarchy && (g.name == name || g.transform.Path() == name || g.transform.Path().EndsWith("/" + name))) return g;
            return null;
        }
    }

    public class Component : Object
    {
        GameObject _go;
        public GameObject gameObject => _go;
        public Transform transform => _go?.transform;
        public string tag { get => _go.tag; set => _go.tag = value; }
        public override string name { get => _go != null ? _go.name : base.name; set { if (_go != null) _go.name = value; } }
        internal virtual void Attach(GameObject go) => _go = go;
        public T GetComponent<T>() => _go.GetComponent<T>();
        public Component GetComponent(Type t) => _go.GetComponent(t);
        public T[] GetComponents<T>() => _go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
        public bool CompareTag(string t) => _go.CompareTag(t);
        internal virtual Component CloneFor(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c._go = go;
            c.destroyed = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, onEnabled, started;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Host.Refresh(this);
            }
        }
        public bool isActiveAndEnabled => _enabled && gameObject != null && gameObject.activeInHierarchy;
        internal override Component CloneFor(GameObject go)
        {
            var b = (Behaviour)base.CloneFor(go);
            b.awoken = b.onEnabled = b.started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Host.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
            return Host.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(Coroutine routine) => Host.StopCoroutines(c => c == routine);
        public void StopCoroutine(IEnumerator routine) => Host.StopCoroutines(c => c.owner == this && c.root == routine);
        public void StopCoroutine(string methodName) => Host.StopCoroutines(c => c.owner == this && c.method == methodName);
        public void StopAllCoroutines() => Host.StopCoroutines(c => c.owner == this);
        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time });
        public void CancelInvoke() => Host.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            var world = position;
            var before = Host.ActiveSet(gameObject);
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            if (p != null) gameObject.dontDestroy = false;
            Host.ActivationChanged(before, Host.ActiveSet(gameObject));
        }
        public Transform GetChild(int index) => children[index];
        public void SetSiblingIndex(int i) { if (_parent == null) return; _parent.children.Remove(this); _parent.children.Insert(Math.Clamp(i, 0, _parent.children.Count), this); }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void Rotate(Vector3 euler) => eulerAngles = eulerAngles + euler;
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>A child by name or '/' path; in the blank-placeholder scene a missing child is made.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                var next = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if (next == null)
                {
                    next = new GameObject(part, t.gameObject.asset).transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            return t;
        }
        internal string Path() => _parent == null ? name : _parent.Path() + "/" + name;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin, anchorMax, pivot = new Vector2(0.5f, 0.5f);
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
