// Stand-in for Unity's Time, Debug, Application, Screen, PlayerPrefs, Input, the yield instructions and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        internal static bool inFixedStep;
        static float frameDelta;

        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Here this is the sum of the stepped frame lengths, so it holds still within a frame.
        /// Unity's value is wall-clock time and advances during a frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

        internal static void BeginFrame()
        {
            frameCount++;
            unscaledDeltaTime = Engine.FrameSeconds;
            unscaledTime += unscaledDeltaTime;
            frameDelta = unscaledDeltaTime * scale;
            time += frameDelta;
        }

        internal static void Reset()
        {
            scale = 1f; time = unscaledTime = unscaledDeltaTime = frameDelta = 0; frameCount = 0; fixedDeltaTime = 0.02f;
        }
    }

    public static class Debug
    {
        /// <summary>Each line the game logs, also printed with the frame time.</summary>
        public static event Action<string> Logged;

        static void Write(string kind, object message)
        {
            var line = $"[{Time.unscaledTime,7:F2}] {kind}{message}";
            Console.WriteLine(line);
            Logged?.Invoke(line);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        /// <summary>
        /// The context argument is ignored here. Unity uses it to link the message to that object
        /// in the editor console.
        /// </summary>
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.GetFullPath("save");
        /// <summary>
        /// These are fixed defaults that the host may set. In Unity they come from the player
        /// settings.
        /// </summary>
        public static string identifier { get; set; } = "com.ixreria.bod";
        public static string version { get; set; } = "1.1.0";

        /// <summary>Ends the host's run: the host stops stepping frames once this is set.</summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit: the application quits");
            Engine.quitRequested = true;
        }

        /// <summary>The deep link that last opened the application; "" when none did.</summary>
        public static string absoluteURL { get; private set; } = "";
        public static event Action<string> deepLinkActivated;

        static Application()
        {
            Engine.OnReset += () => { absoluteURL = ""; deepLinkActivated = null; };
        }

        /// <summary>
        /// A web page opens in a browser (logged). No other app is installed here, so a link of any other scheme
        /// (e.g. "testapp://host/page1") comes back to this application as a deep link.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) return;
            absoluteURL = url;
            deepLinkActivated?.Invoke(url);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    /// <summary>Saved as one JSON file, PlayerPrefs.json, under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static Dictionary<string, object> Values
        {
            get
            {
                var file = FilePath;
                if (values == null || loadedFrom != file)
                {
                    loadedFrom = file;
                    values = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)) : new Dictionary<string, object>();
                }
                return values;
            }
        }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        /// <summary>
        /// Each change is written to the file at once. Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) ? Convert.ToInt32(v) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? Convert.ToString(v) : defaultValue; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Mouse0 = 323 }

    /// <summary>Input of one frame, set by the host before the frame is stepped.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static TouchPhase? touch;
        static bool held;

        /// <summary>
        /// The host can set this, and it starts at a fixed point. Unity's mousePosition is
        /// read-only and follows the real pointer.
        /// </summary>
        public static Vector3 mousePosition { get; set; } = new Vector3(540, 960, 0);

        /// <summary>The host presses a key for the coming frame.</summary>
        public static void PressKey(KeyCode key) { down.Add(key); }

        /// <summary>The host sets the finger of the coming frame: Began, Stationary or Ended (null: no finger).</summary>
        public static void SetTouch(TouchPhase? phase) { touch = phase; held = phase == TouchPhase.Began || phase == TouchPhase.Stationary || phase == TouchPhase.Moved; }

        internal static void EndFrame()
        {
            down.Clear();
            if (touch == TouchPhase.Began) touch = TouchPhase.Stationary;
            else if (touch == TouchPhase.Ended) touch = null;
        }

        internal static void Clear() { down.Clear(); touch = null; held = false; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && touch == TouchPhase.Began; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && touch == TouchPhase.Ended; }
        public static int touchCount { get { return touch.HasValue ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (!touch.HasValue || index != 0) throw new ArgumentException("Index out of bounds.");
            return new Touch { fingerId = 0, phase = touch.Value, position = mousePosition };
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        readonly float until;
        /// <summary>
        /// The end time is fixed here at construction, and waitTime is not read again. Unity starts
        /// the wait at the first check and reads waitTime then.
        /// </summary>
        public WaitForSecondsRealtime(float time) { waitTime = time; until = Time.unscaledTime + time; }
        public override bool keepWaiting { get { return Time.unscaledTime < until; } }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }
    /// <summary>
    /// The required type is discarded, so nothing can add it when the component is added. Unity
    /// adds the required components automatically.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    /// <summary>Base of the attributes that mark a field for a custom inspector drawer; no drawer here.</summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public abstract class PropertyAttribute : Attribute { }
    /// <summary>An object told when it has been read from its data (JsonUtility, Resources), to rebuild what the serializer cannot hold.</summary>
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
