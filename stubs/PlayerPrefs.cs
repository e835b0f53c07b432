// Stand-in for Unity's API: PlayerPrefs (in memory), JsonUtility, Application and SceneManager.
// Not Unity.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        // Typed as in Unity: a key stored as another type reads as the default.
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public static class Application
    {
        /// <summary>StreamingAssets beside the built assembly.</summary>
        public static string streamingAssetsPath => Path.Combine(Path.GetDirectoryName(typeof(Application).Assembly.Location), "StreamingAssets");

        /// <summary>Sends OnApplicationQuit; the stand-in's loop itself goes on.</summary>
        public static void Quit() => Host.Broadcast("OnApplicationQuit");
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        /// <summary>Loads at the end of the frame: all but DontDestroyOnLoad objects go.</summary>
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;

        public static Scene GetActiveScene() => active;
    }
}

// Namespaces that src/ imports and uses nothing from.
namespace UnityEngine.EventSystems { }
namespace UnityEngine.Scripting { }
