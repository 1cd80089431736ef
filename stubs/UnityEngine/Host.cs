// Stand-in for Unity's player loop: the host-only API (frames, input, scenes, resources, reset) in one class.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        public static float frameTime = 0.02f;
        public static Action<string> sceneLoaded;
        public static List<Touch> touches = new List<Touch>();
        public static bool[] mouseButtons = new bool[3];
        public static Vector3 mousePosition;
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        public static string persistentDataPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn");
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int screenWidth = 1280, screenHeight = 720;
        public static readonly List<Exception> exceptions = new List<Exception>();
        internal static int frameCount { get; private set; }
        public static event Action onReset;

        // One frame in Unity's order: Start, FixedUpdate steps (each followed by the physics check),
        // Update, coroutines, LateUpdate, OnGUI, then destroys and a pending scene load.
        public static void Frame()
        {
            frameCount++;
            // Each frame advances by the fixed frameTime scaled by timeScale, unlike Unity, where
            // deltaTime is measured real time capped by maximumDeltaTime; no such cap is applied
            // here, so the fixed steps below catch up with all of it.
            Time.frameDelta = frameTime * Time.timeScale;
            Time.now += Time.frameDelta;
            foreach (MonoBehaviour mb in MonoBehaviour.all.ToArray())
                if (!mb.started && !mb.destroyed && mb.enabled && mb.go.activeInHierarchy)
                {
                    mb.started = true;
                    Messages.Send(mb, "Start", false, null);
                }
            while (Time.fixedNow + Time.FixedStep <= Time.now + 1e-6)
            {
                Time.fixedNow += Time.FixedStep;
                Time.inFixed = true;
                try { Call("FixedUpdate"); Physics.Step(); }
                finally { Time.inFixed = false; }
            }
            Call("Update");
            Coroutine.ResumeAll();
            Call("LateUpdate");
            Call("OnGUI");
            Object.FlushDestroys();
            if (Application.pendingLevel != null) LoadPendingLevel();
            Object.scene.RemoveAll(o => o.destroyed);
            MonoBehaviour.all.RemoveAll(o => o.destroyed);
            keysDown.Clear();
            Input.lastMouse = (bool[])mouseButtons.Clone();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in MonoBehaviour.all.ToArray())
                if (mb.Runs) Messages.Send(mb, message, false, null);
        }

        static void LoadPendingLevel()
        {
            string level = Application.pendingLevel;
            Application.pendingLevel = null;
            foreach (Object o in Object.scene.ToArray())
                if (o is GameObject g && !g.destroyed && g.tr.parentT == null && !g.keep && !g.asset) Object.DestroyNow(g);
            Application.loadedLevelName = level;
            Application.isLoadingLevel = false;
            sceneLoaded?.Invoke(level);
        }

        // A prefab asset: outside the scene (no messages, not found, kept through loads) until Instantiate copies it.
        // Parent children to it before adding their components, so that none of them wakes.
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        public static void Pause(bool paused) => Broadcast("OnApplicationPause", true, paused);
        public static void Quit() => Broadcast("OnApplicationQuit", false, null);

        static void Broadcast(string message, bool hasArg, object arg)
        {
            foreach (MonoBehaviour mb in MonoBehaviour.all.ToArray())
                if (!mb.destroyed && mb.go.activeInHierarchy) Messages.Send(mb, message, hasArg, arg);
        }

        // Destroys every object at once and puts time, input, scene and stand-in state back to a fresh run.
        public static void Reset()
        {
            foreach (Object o in Object.scene.ToArray())
                if (o is GameObject g && !g.destroyed && g.tr.parentT == null) Object.DestroyNow(g);
            Object.scene.Clear();
            Object.pendingDestroy.Clear();
            MonoBehaviour.all.Clear();
            Coroutine.running.Clear();
            Application.pendingLevel = null;
            Application.loadedLevelName = "";
            Application.isLoadingLevel = false;
            Application.targetFrameRate = -1;
            frameCount = 0;
            frameTime = 0.02f;
            Time.now = Time.fixedNow = 0;
            Time.inFixed = false;
            Time.scale = 1f;
            Time.frameDelta = frameTime;
            Time.maximumDeltaTime = 1f / 3f;
            touches.Clear();
            mouseButtons = new bool[3];
            Input.lastMouse = new bool[3];
            Input.multiTouchEnabled = true;
            mousePosition = Vector3.zero;
            keysDown.Clear();
            sceneLoaded = null;
            resources.Clear();
            Resources.texts.Clear();
            PlayerPrefs.store.Clear();
            Random.rng = new System.Random(0);
            Social.Active = new SocialPlatforms.Local();
            screenWidth = 1280;
            screenHeight = 720;
            platform = RuntimePlatform.Android;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            exceptions.Clear();
            onReset?.Invoke();
        }

        // An exception in a script message is printed and the frame goes on, as in Unity.
        internal static void LogException(Exception e, string where)
        {
            exceptions.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        }
    }
}
