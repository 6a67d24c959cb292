// Stand-in for the UnityEngine platform services: Application, Screen, Handheld, Debug, Time, Input, Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum KeyCode { None = 0, Escape = 27, Space = 32, LeftArrow = 276, RightArrow = 275 }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer in this stub, unlike Unity, which reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Only prints the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
        public static void Quit()
        {
            Console.WriteLine("quit");
            // Unity closes the player here, but the stub only prints and sets a flag on Engine.
            Engine.QuitRequested = true;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static int width => 1280;
        public static int height => 720;
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class SystemInfo
    {
        public static string deviceUniqueIdentifier => Animator.StringToHash(Environment.MachineName).ToString("x8");
    }

    public sealed class Handheld
    {
        /// <summary>
        /// Empty here, whereas Unity vibrates handheld devices.
        /// </summary>
        public static void Vibrate() { }
    }

    public static class Debug
    {
        static string Text(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) => Console.Error.WriteLine(Text(message));
        public static void LogWarning(object message) => Console.Error.WriteLine(Text(message));
        public static void LogError(object message) => Console.Error.WriteLine(Text(message));
    }

    public static class Time
    {
        public static float time => (float)(Engine.inFixed ? Engine.fixedTime : Engine.time);
        /// <summary>
        /// Outside fixed steps this is a fixed 0.02 s times timeScale, where Unity measures the
        /// last frame.
        /// </summary>
        public static float deltaTime => Engine.inFixed ? fixedDeltaTime : 0.02f * Engine.timeScale;
        public static float unscaledDeltaTime => 0.02f;
        public static float realtimeSinceStartup => (float)Engine.unscaledTime;
        public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelLoadTime);
        public static float fixedTime => (float)Engine.fixedTime;
        public static float fixedDeltaTime { get => Engine.fixedDeltaTime; set => Engine.fixedDeltaTime = value; }
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static GameObject pendingTouch;
        static bool mouseDown;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Same test as GetKey. BeginFrame swaps in the pending keys and EndFrame clears them, so a
        /// key counts for one frame only, unlike Unity's GetKey, which stays true while the key is
        /// held.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        internal static void BeginFrame()
        {
            keys = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
            if (pendingTouch)
            {
                var p = pendingTouch.transform.position;
                mousePosition = new Vector3(p.x, p.y, 0);
                mouseDown = true;
            }
            pendingTouch = null;
        }
        internal static void EndFrame()
        {
            keys.Clear();
            mouseDown = false;
        }
        internal static void Clear()
        {
            EndFrame();
            pendingKeys.Clear();
            axes.Clear();
            pendingTouch = null;
            mousePosition = Vector3.zero;
        }
    }

    public static class Resources
    {
        public static Func<string, Object> Provider;
        public static Object Load(string path) => Provider?.Invoke(path);
        public static Object Load(string path, Type systemTypeInstance)
        {
            var o = Load(path);
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string loadedFrom;

        static Dictionary<string, object> Prefs()
        {
            if (prefs != null && loadedFrom == Engine.PlayerPrefsPath) return prefs;
            prefs = new Dictionary<string, object>();
            loadedFrom = Engine.PlayerPrefsPath;
            if (System.IO.File.Exists(loadedFrom))
                foreach (var line in System.IO.File.ReadAllLines(loadedFrom))
                {
                    var p = line.Split('\t');
                    if (p.Length < 3) continue;
                    string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                    prefs[key] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
                }
            return prefs;
        }
        /// <summary>
        /// Each set rewrites the whole file at once, unlike Unity, which writes on Save or on quit.
        /// </summary>
        static void Set(string key, object v) { Prefs()[key] = v; Save(); }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Prefs())
                lines.Add((kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
                    Uri.EscapeDataString(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString()));
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(loadedFrom)));
            System.IO.File.WriteAllLines(loadedFrom, lines);
        }
        public static bool HasKey(string key) => Prefs().ContainsKey(key);
        public static void DeleteKey(string key) { Prefs().Remove(key); Save(); }
        public static void DeleteAll() { Prefs().Clear(); Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Prefs().TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Prefs().TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs().TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }

    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }
}

namespace UnityEngine.UI { }
