// Stand-in for Unity's Time, Application, Input, Touch, Screen, Debug, PlayerPrefs, Resources, TextAsset and Random.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal const float FixedStep = 0.02f;
        internal static double now, fixedNow;
        internal static bool inFixed;
        internal static float frameDelta = 0.02f, scale = 1f;

        public static float time => (float)(inFixed ? fixedNow : now);
        public static float deltaTime => inFixed ? FixedStep : frameDelta;
        public static float smoothDeltaTime => frameDelta;
        public static float timeScale { get => scale; set => scale = value < 0 ? 0 : value; }
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
    }

    public static class Application
    {
        internal static string pendingLevel;
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isLoadingLevel { get; internal set; }
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform => Host.platform;
        public static NetworkReachability internetReachability => Host.internetReachability;

        public static string persistentDataPath
        {
            get
            {
                try { Directory.CreateDirectory(Host.persistentDataPath); } catch (Exception) { }
                return Host.persistentDataPath;
            }
        }

        // The scene changes at the end of the frame (see Host.Frame).
        public static void LoadLevel(string name)
        {
            pendingLevel = name;
            isLoadingLevel = true;
        }

        /// <summary>
        /// Unity opens the address in the system browser or app. This stub only prints it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static bool[] lastMouse = new bool[3];

        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount => multiTouchEnabled ? Host.touches.Count : Math.Min(1, Host.touches.Count);
        public static Touch[] touches => Host.touches.GetRange(0, touchCount).ToArray();
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 mousePosition => Host.mousePosition;
        public static bool GetMouseButton(int button) => button >= 0 && button < Host.mouseButtons.Length && Host.mouseButtons[button];
        public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && !(button < lastMouse.Length && lastMouse[button]);
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public static class Screen
    {
        public static int width => Host.screenWidth;
        public static int height => Host.screenHeight;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity writes PlayerPrefs to persistent storage. Here values live only in this dictionary
        /// for the life of the process.
        /// </summary>
        internal static readonly Dictionary<string, string> store = new Dictionary<string, string>();
        public static void SetString(string key, string value) => store[key] = value;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();

        public static Object Load(string path) => Load(path, typeof(Object));

        // What the host registered, else Resources/<path>.txt beside the built assembly as a TextAsset.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Host.resources.TryGetValue(path, out Object o) && o != null && systemTypeInstance.IsInstanceOfType(o)) return o;
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            if (texts.TryGetValue(path, out TextAsset t)) return t;
            foreach (string dir in new[] { Path.GetDirectoryName(typeof(Object).Assembly.Location), AppContext.BaseDirectory })
            {
                if (string.IsNullOrEmpty(dir)) continue;
                string file = Path.Combine(dir, "Resources", path + ".txt");
                if (File.Exists(file))
                    return texts[path] = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    public static class Random
    {
        /// <summary>
        /// Unity seeds its generator differently on each run. This fixed seed gives the same
        /// sequence every run.
        /// </summary>
        internal static System.Random rng = new System.Random(0);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }
}
