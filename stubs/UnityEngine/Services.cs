// Stand-in for the Unity engine: Debug, Time, PlayerPrefs, Input, KeyCode, Application, Handheld, Gizmos, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => EngineHost.Log(Text(message));
        /// <summary>
        /// The context argument is dropped here; Unity uses it to link the message to that object
        /// in its console.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        /// <summary>
        /// Unity logs warnings and errors as their own log types; here they are plain host lines
        /// told apart only by a text prefix.
        /// </summary>
        public static void LogWarning(object message) => EngineHost.Log("Warning: " + Text(message));
        public static void LogError(object message) => EngineHost.Log("Error: " + Text(message));
        public static void LogError(object message, Object context) => LogError(message);
        static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    // In memory, or kept in the text file the host names (EngineHost.KeepPlayerPrefs): one key a line, "key<TAB>type<TAB>value",
    // rewritten on every change. A value read with another type than it was stored with gives the default, as in Unity.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();
        internal static string file;
        static T Get<T>(string key, T defaultValue) => store.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        static void Set(string key, object value)
        {
            store[key] = value;
            if (file != null)
                File.WriteAllLines(file, store.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
                    + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
        internal static void Load()
        {
            foreach (string line in File.ReadAllLines(file))
            {
                string[] f = line.Split('\t', 3);
                if (f.Length < 3) continue;
                store[f[0]] = f[1] == "int" ? int.Parse(f[2], CultureInfo.InvariantCulture)
                    : f[1] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
            }
        }
        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => store.ContainsKey(key);
    }

    /// <summary>
    /// Only these keys exist in this stub, with the same numbers Unity gives them; Unity's KeyCode
    /// has many more members.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        // true during the one frame after the host pressed the key
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Application
    {
        /// <summary>
        /// Fixed at true here; Unity returns false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
    }

    public static class Handheld
    {
        /// <summary>
        /// Nothing vibrates: the call only writes the line "Handheld.Vibrate" to the host log,
        /// which Unity does not do.
        /// </summary>
        public static void Vibrate() => Debug.Log("Handheld.Vibrate");
    }

    // No renderer: gizmos are only kept as the colour set last.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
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
        // Inside a frame the load happens at the end of that frame, as in Unity; from the host (outside a frame) at once.
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = EngineHost.ActiveScene };
    }
}
