// Stand-in for Unity's runtime services (UnityEngine): the simulated clock, logging, the player's
// application and screen, typed input, PlayerPrefs in a JSON file, Resources, scenes, and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public const float FrameLength = 1f / 60;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime => FrameLength;
        public static float realtimeSinceStartup => unscaledTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static int frameCount { get; private set; }
        internal static void Advance()
        {
            frameCount++;
            unscaledTime += FrameLength;
            deltaTime = FrameLength * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { time = unscaledTime = deltaTime = 0; frameCount = 0; timeScale = 1; }
    }

    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Where the log goes; stderr with its level by default.</summary>
        public static Action<LogType, string> Sink = (t, m) => Console.Error.WriteLine("[" + t + "] " + m);
        public static void Log(object m) => Sink(LogType.Log, m?.ToString());
        public static void LogWarning(object m) => Sink(LogType.Warning, m?.ToString());
        public static void LogError(object m) => Sink(LogType.Error, m?.ToString());
        public static void LogException(Exception e) => Sink(LogType.Exception, e.ToString());
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static string productName => "Game";
        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".knife-game");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout;
    }
    public static class Handheld { public static void Vibrate() { } }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, LeftShift = 304 }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseDown;
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static bool dirty;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
        internal static void Load()
        {
            values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>();
            dirty = false;
        }
        internal static void Flush()
        {
            if (!dirty) return;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
            dirty = false;
        }
        static void Set(string key, object v) { values[key] = v; dirty = true; }
        public static void SetInt(string key, int v) => Set(key, (long)v);
        public static void SetFloat(string key, float v) => Set(key, (double)v);
        public static void SetString(string key, string v) => Set(key, v);
        public static int GetInt(string key, int d = 0) => values.TryGetValue(key, out var v) && v is long l ? (int)l : d;
        public static float GetFloat(string key, float d = 0) => values.TryGetValue(key, out var v) && (v is double || v is long) ? Convert.ToSingle(v) : d;
        public static string GetString(string key, string d = "") => values.TryGetValue(key, out var v) && v is string s ? s : d;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { values.Remove(key); dirty = true; }
        public static void DeleteAll() { values.Clear(); dirty = true; }
        public static void Save() { dirty = true; Flush(); }
    }

    // ---- assets ----
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }
    public class Texture : Object { public int width = 1, height = 1; }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
    }
    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture?.name ?? "" };
    }
    public class AudioClip : Object { }

    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(GameObject));
        /// <summary>Data loads from the Resources folder; art is a blank placeholder; missing data is null.</summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
                var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file == null) return null;
                var text = File.ReadAllText(file);
                if (type == typeof(TextAsset)) return new TextAsset(text) { name = Path.GetFileName(path) };
                var so = (Object)Activator.CreateInstance(type, true);
                JsonConvert.PopulateObject(text, so);
                so.name = Path.GetFileName(path);
                return so;
            }
            return Blank(type, Path.GetFileName(path));
        }
        internal static Object Blank(Type type, string name)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(name, true);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
        public static Object[] FindObjectsOfTypeAll(Type type) => Object.FindObjectsOfType(type);
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1 };
    }

    // ---- yield instructions ----
    public class YieldInstruction { internal virtual Func<bool> Waiter() => null; }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> wait;
        internal bool done, endOfFrame;
        internal int frame;
        internal override Func<bool> Waiter() => () => done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
        internal override Func<bool> Waiter() { var end = Time.time + seconds; return () => Time.time >= end - 1e-5f; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float end;
        public WaitForSecondsRealtime(float seconds) { end = Time.realtimeSinceStartup + seconds; }
        public override bool keepWaiting => Time.realtimeSinceStartup < end - 1e-5f;
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation
        {
            get => allow;
            set
            {
                allow = value;
                if (value && scene >= 0 && !isDone) { Host.pendingScene = scene; Host.pendingOp = this; }
                else if (!value && Host.pendingOp == this) { Host.pendingScene = -1; Host.pendingOp = null; }
            }
        }
        bool allow = true;
        internal int scene = -1;
        internal override Func<bool> Waiter() => () => isDone;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name => "Scene" + buildIndex;
    }
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.ActiveScene };
        public static void LoadScene(int index) => Host.pendingScene = index;
        public static AsyncOperation LoadSceneAsync(int index)
        {
            var op = new AsyncOperation { scene = index, progress = 0.9f };
            op.allowSceneActivation = true;
            return op;
        }
    }
}
