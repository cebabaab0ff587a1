// Stand-in for the Game Data Editor (GDE) runtime: records read from Resources/gde_data.json, field writes kept in PlayerPrefs
// under "<key>_<field>" (so they outlive a scene load; EngineHost.Reset clears them with PlayerPrefs).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    // Marks a field shown read-only in the editor; no behaviour.
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class ReadOnlyAttribute : System.Attribute { }

    public static class GDEDataManager
    {
        static JsonElement root;
        static bool loaded;

        static GDEDataManager() { EngineHost.Resetting += () => loaded = false; }

        static void Init()
        {
            if (loaded) return;
            root = JsonDocument.Parse(File.ReadAllText(Path.Combine(EngineHost.ResourcesPath, "gde_data.json"))).RootElement;
            loaded = true;
        }

        public static bool Exists(string key)
        {
            Init();
            return root.TryGetProperty(key, out _);
        }

        public static string GetSchema(string key)
        {
            Init();
            return root.TryGetProperty(key, out JsonElement r) ? r.GetProperty("_gdeSchema").GetString() : null;
        }

        // Keys of that schema in file order.
        public static List<string> GetKeys(string schema)
        {
            Init();
            List<string> keys = new List<string>();
            foreach (JsonProperty p in root.EnumerateObject())
                if (p.Value.GetProperty("_gdeSchema").GetString() == schema) keys.Add(p.Name);
            return keys;
        }

        // The PlayerPrefs value when one was written, else the file's value, else the type's default.
        static T Get<T>(string key, string field, System.Func<string, T> fromPrefs, System.Func<JsonElement, T> fromFile)
        {
            Init();
            string k = key + "_" + field;
            if (PlayerPrefs.HasKey(k)) return fromPrefs(k);
            return root.TryGetProperty(key, out JsonElement r) && r.TryGetProperty(field, out JsonElement v) ? fromFile(v) : default(T);
        }

        public static int GetInt(string key, string field) { return Get(key, field, PlayerPrefs.GetInt, v => v.GetInt32()); }
        public static void SetInt(string key, string field, int value) { PlayerPrefs.SetInt(key + "_" + field, value); }

        public static float GetFloat(string key, string field) { return Get(key, field, PlayerPrefs.GetFloat, v => v.GetSingle()); }
        public static void SetFloat(string key, string field, float value) { PlayerPrefs.SetFloat(key + "_" + field, value); }

        public static bool GetBool(string key, string field) { return Get(key, field, k => PlayerPrefs.GetInt(k) != 0, v => v.GetBoolean()); }
        public static void SetBool(string key, string field, bool value) { PlayerPrefs.SetInt(key + "_" + field, value ? 1 : 0); }

        // Also a reference field: the other record's key.
        public static string GetString(string key, string field) { return Get(key, field, PlayerPrefs.GetString, v => v.GetString()); }
        public static void SetString(string key, string field, string value) { PlayerPrefs.SetString(key + "_" + field, value); }

        // File: [r, g, b, a]; PlayerPrefs: "r,g,b,a".
        public static Color GetColor(string key, string field)
        {
            return Get(key, field, k =>
            {
                string[] c = PlayerPrefs.GetString(k).Split(',');
                return new Color(F(c[0]), F(c[1]), F(c[2]), F(c[3]));
            }, v => new Color(v[0].GetSingle(), v[1].GetSingle(), v[2].GetSingle(), v[3].GetSingle()));
        }

        public static void SetColor(string key, string field, Color value)
        {
            PlayerPrefs.SetString(key + "_" + field, string.Format(CultureInfo.InvariantCulture, "{0:R},{1:R},{2:R},{3:R}", value.r, value.g, value.b, value.a));
        }

        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    }
}
