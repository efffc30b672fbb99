// Stand-in for UnityEngine (Unity engine): Debug, Time, Application, Screen, PlayerPrefs, Input,
// and the inspector / component attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Debug
    {
        // The host runs the scripts as the editor does, where this is true.
        public static bool isDebugBuild => true;

        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);

        /// <summary>
        /// The body is empty, so this never pauses anything, whereas Unity breaks into an attached
        /// debugger.
        /// </summary>
        public static void DebugBreak()
        {
        }
    }

    // Frame time, advanced by Player.Frame; realtimeSinceStartup follows the frame clock so runs repeat.
    public static class Time
    {
        private static float _deltaTime;
        internal static bool InFixedStep;

        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => InFixedStep ? fixedDeltaTime : _deltaTime;

        internal static void BeginFrame(float delta)
        {
            unscaledDeltaTime = delta;
            unscaledTime += delta;
            realtimeSinceStartup += delta;
            _deltaTime = delta * timeScale;
            time += _deltaTime;
            frameCount++;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 13,
        Android = 11
    }

    public static class Application
    {
        private static string _persistentDataPath;

        public static string version { get; set; } = "1.0.0";
        public static string productName { get; set; } = "NORLAVEX";
        public static bool isEditor => false;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;

        // A temp folder unless the host sets one.
        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    _persistentDataPath = Path.Combine(Path.GetTempPath(), "norlavex-player");
                    Directory.CreateDirectory(_persistentDataPath);
                }
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }

        /// <summary>
        /// This only logs the address, while Unity hands the URL to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        // Sets Player.QuitRequested and raises Player.QuitCalled; the host decides when to stop.
        public static void Quit() => Player.RaiseQuit();
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Both sizes are fixed at 1920 by 1080 whatever the window, where Unity reports the
        /// current screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    // In-memory preferences; Player.SavePrefs/LoadPrefs keep them in a text file.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        internal static IEnumerable<string> ToLines()
        {
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                yield return Escape(pair.Key) + "\t" + type + "\t" + Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
        }

        internal static void FromLines(IEnumerable<string> lines)
        {
            foreach (string line in lines)
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 3)
                {
                    string key = Unescape(parts[0]), value = Unescape(parts[2]);
                    Values[key] = parts[1] == "int" ? int.Parse(value, CultureInfo.InvariantCulture)
                        : parts[1] == "float" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
                }
            }
        }

        private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length)
                {
                    sb.Append(s[i]);
                    continue;
                }
                char n = s[++i];
                sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            return sb.ToString();
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        G = 103,
        K = 107,
        L = 108
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    // Keys and the one pointer are fed by the host (Player.PressKey / Player.Tap): "down" holds for the next frame,
    // "up" for the frame after.
    public static class Input
    {
        private static readonly HashSet<KeyCode> Pending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Up = new HashSet<KeyCode>();
        private static bool _tapPending;
        private static int _pointer;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => _pointer == 1 ? 1 : 0;
        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Up.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && _pointer == 1;
        /// <summary>
        /// This is true only on the tap frame, the same as GetMouseButtonDown, whereas Unity's
        /// GetMouseButton stays true on every frame the button is held.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && _pointer == 1;
        public static bool GetMouseButtonUp(int button) => button == 0 && _pointer == 2;
        /// <summary>
        /// This always returns 0 for any name and never throws, while Unity returns the configured
        /// axis value and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => 0f;
        /// <summary>
        /// The index is ignored and the phase is always Began, while Unity returns the touch at
        /// that index with its own phase.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Began };

        internal static void Press(KeyCode key) => Pending.Add(key);

        internal static void Tap(Vector2 position)
        {
            mousePosition = position;
            _tapPending = true;
        }

        internal static void BeginFrame()
        {
            Up.Clear();
            Up.UnionWith(Down);
            Down.Clear();
            Down.UnionWith(Pending);
            Pending.Clear();
            _pointer = _tapPending ? 1 : _pointer == 1 ? 2 : 0;
            _tapPending = false;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The limits are dropped here, whereas Unity keeps them in the attribute's public min and
        /// max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }

        public AddComponentMenu(string menuName, int order)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}
