// Stand-in for Unity's built-in components (UnityEngine): audio, camera, rendering, animator, and a plain
// 2D physics (trigger boxes and circles at world positions, rigidbody velocity and gravity), plus
// AndroidJavaClass/Object, which throw as on any player that isn't Android.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }
    public class AudioListener : Behaviour { public static bool pause; }
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
    }
    public class SpriteRenderer : Component { public Sprite sprite; public Color color = Color.white; }
    public class Animator : Behaviour { }
    public class Canvas : Behaviour
    {
        public Canvas rootCanvas { get { var c = this; foreach (var p in GetComponentsInParentOf(transform.parent)) c = p; return c; } }
        static IEnumerable<Canvas> GetComponentsInParentOf(Transform t) { for (; t != null; t = t.parent) foreach (var c in t.gameObject.GetComponents<Canvas>()) yield return c; }
    }

    // ---- 2D physics ----
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1, angularVelocity, drag;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * (mode == ForceMode2D.Impulse ? 1 / mass : Time.fixedDeltaTime / mass);
        public void AddTorque(float torque) => angularVelocity += torque / mass;
        static Rigidbody2D() { Host.OnFrame += Step; }
        static void Step()
        {
            foreach (var b in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (b.bodyType != RigidbodyType2D.Dynamic || b.GetComponents<HingeJoint2D>().Any(h => h.enabled)) continue;
                b.velocity += new Vector2(0, -9.81f * b.gravityScale * Time.deltaTime);
                b.transform.position += (Vector3)(b.velocity * Time.deltaTime);
            }
        }
    }
    public struct JointMotor2D { public float motorSpeed; }
    public class HingeJoint2D : Behaviour { public JointMotor2D motor; }

    public class Collider2D : Behaviour
    {
        public bool isTrigger = true;
        bool Overlaps(Collider2D o)
        {
            var a = Box(); var b = o.Box();
            return Math.Abs(a.center.x - b.center.x) * 2 <= a.size.x + b.size.x && Math.Abs(a.center.y - b.center.y) * 2 <= a.size.y + b.size.y;
        }
        internal virtual Bounds Box() => new Bounds(transform.position, new Vector3(1, 1));
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Collider2D() { Host.OnFrame += () => Triggers(touching, (a, b) => a.gameObject != b.gameObject && a.Overlaps(b), "OnTriggerEnter2D", null); }

        /// <summary>Two active colliders that begin to overlap send the enter message to both objects; with an exit
        /// message, two live ones that stop overlapping send it to both.</summary>
        internal static void Triggers<T>(HashSet<(T, T)> touching, Func<T, T, bool> overlaps, string enter, string exit) where T : Behaviour
        {
            var all = Object.FindObjectsOfType<T>();
            var now = new HashSet<(T, T)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    var a = all[i]; var b = all[j];
                    if (!overlaps(a, b)) continue;
                    var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    now.Add(key);
                    if (!touching.Contains(key)) Send(key, enter);
                }
            if (exit != null)
                foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1.isActiveAndEnabled && p.Item2.isActiveAndEnabled)) Send(pair, exit);
            touching.Clear();
            touching.UnionWith(now);
        }
        static void Send<T>((T a, T b) pair, string message) where T : Behaviour
        {
            foreach (var m in pair.a.GetComponents<MonoBehaviour>()) if (!pair.b.destroyed) Host.Send(m, message, pair.b);
            foreach (var m in pair.b.GetComponents<MonoBehaviour>()) if (!pair.a.destroyed) Host.Send(m, message, pair.a);
        }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Bounds Box() => new Bounds(transform.position, new Vector3(size.x, size.y));
    }
    /// <summary>3D trigger colliders, covered the same way as 2D: a box at the world position; two live colliders that
    /// stop overlapping send OnTriggerExit to both objects.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger = true;
        public Vector3 size = Vector3.one;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Collider() { Host.OnFrame += () => Collider2D.Triggers(touching, Overlaps, "OnTriggerEnter", "OnTriggerExit"); }
        static bool Overlaps(Collider a, Collider b)
        {
            var d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) * 2 <= a.size.x + b.size.x && Math.Abs(d.y) * 2 <= a.size.y + b.size.y && Math.Abs(d.z) * 2 <= a.size.z + b.size.z;
        }
    }
    public class BoxCollider : Collider { }

    // ---- Android ----
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) => throw new InvalidOperationException("AndroidJavaObject is only on Android: " + className);
        protected AndroidJavaObject() => throw new InvalidOperationException("AndroidJavaObject is only on Android");
        public void Call(string method, params object[] args) { }
        public T Call<T>(string method, params object[] args) => default;
        public T GetStatic<T>(string field) => default;
        public void CallStatic(string method, params object[] args) { }
        public T CallStatic<T>(string method, params object[] args) => default;
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base() { }
    }
}
