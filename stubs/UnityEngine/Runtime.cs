// Stand-in for the Unity engine (not Unity itself): time, input, application, logging,
// PlayerPrefs, Resources, scenes and the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Every frame is one fixed step of game time; nothing waits in real time.</summary>
        public static float deltaTime = 1f / 30f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool buttonHeld;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && buttonHeld;

        // Host members: what the player does before the next frame.
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void SetMouse(Vector3 position, bool held)
        {
            mousePosition = position;
            buttonHeld = held;
        }

        internal static void EndFrame() => keysDown.Clear();
        internal static void Clear()
        {
            keysDown.Clear();
            SetMouse(Vector3.zero, false);
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        internal static NetworkReachability? reachabilityOverride;

        public static void Quit() => Engine.QuitRequested = true;

        /// <summary>Read from the machine's network interfaces unless the host set it.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                if (reachabilityOverride.HasValue) return reachabilityOverride.Value;
                bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                    n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
            set { reachabilityOverride = value; }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Engine.Resource(path) as T;
    }

    /// <summary>Keeps its entries in memory and writes them to the host's file on Save.</summary>
    public static class PlayerPrefs
    {
        class Entries
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static string path;
        static Entries entries = new Entries();

        internal static void Open(string file)
        {
            path = file;
            entries = File.Exists(file) ? JsonSerializer.Deserialize<Entries>(File.ReadAllText(file)) : new Entries();
        }

        public static int GetInt(string key, int defaultValue = 0) => entries.Ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => entries.Strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => entries.Ints[key] = value;
        public static void SetString(string key, string value) => entries.Strings[key] = value;
        public static void Save()
        {
            if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(entries));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The load takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.ActiveScene.index, name = Engine.ActiveScene.name };
    }
}
