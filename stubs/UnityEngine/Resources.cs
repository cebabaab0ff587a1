// Stand-in for the Unity engine: Resources.Load over the folder EngineHost.ResourcesPath.
// <path>.prefab.json is read into a prefab (an inactive GameObject tree outside the scene),
// <path>.png gives a blank Sprite of the image's pixel size, <path>.json a TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (cache.TryGetValue((path, type), out Object found)) return found;
            string file = Path.Combine(EngineHost.ResourcesPath, path);
            Object asset = null;
            if ((type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && File.Exists(file + ".prefab.json"))
            {
                GameObject prefab = PrefabLoader.Load(file + ".prefab.json");
                asset = type == typeof(GameObject) || type == typeof(Object) ? prefab : prefab.GetComponent(type.Name);
            }
            else if ((type == typeof(Object) || type == typeof(Sprite)) && File.Exists(file + ".png"))
                asset = new Sprite { name = Path.GetFileName(path), rect = PngRect(file + ".png") };
            else if ((type == typeof(Object) || type == typeof(TextAsset)) && File.Exists(file + ".json"))
                asset = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".json") };
            return cache[(path, type)] = asset;
        }

        // width and height are big-endian ints at bytes 16..23 of a PNG file
        static Rect PngRect(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            return new Rect(0, 0, b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
        }
    }

    internal static class PrefabLoader
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static GameObject Load(string file)
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            var pending = new List<(Component, JsonElement)>();
            GameObject root = Build(doc.RootElement, null, pending);
            foreach (var (comp, json) in pending) SetMembers(comp, json, root, file);
            return root;
        }

        static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> pending)
        {
            bool hasComponents = e.TryGetProperty("components", out JsonElement comps);
            bool rect = hasComponents && comps.EnumerateObject().Any(p => p.Name == "RectTransform" || p.Name == "UnityEngine.RectTransform");
            var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject", rect, parent == null);
            if (e.TryGetProperty("active", out JsonElement a)) go.m_Active = a.GetBoolean();
            if (e.TryGetProperty("tag", out JsonElement t)) go.tag = t.GetString();
            if (parent != null) { go.transform.parent_ = parent; parent.children.Add(go.transform); }
            if (hasComponents)
                foreach (JsonProperty p in comps.EnumerateObject())
                {
                    Type type = FindType(p.Name);
                    Component c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.components.FirstOrDefault(x => x.GetType() == type) ?? go.AddComponent(type);
                    pending.Add((c, p.Value));
                }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, pending);
            return go;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // By full name, else by short name when unique; looks into the "Game" assembly too when it is not loaded yet.
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            for (int attempt = 0; attempt < 2 && found == null; attempt++)
            {
                if (attempt == 1) Assembly.Load("Game");
                var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).Where(t => typeof(Component).IsAssignableFrom(t)).ToList();
                found = all.FirstOrDefault(t => t.FullName == name);
                if (found == null)
                {
                    var shorts = all.Where(t => t.Name == name).ToList();
                    if (shorts.Count > 1) throw new InvalidDataException("Prefab component name " + name + " is not unique: give the full name");
                    found = shorts.FirstOrDefault();
                }
            }
            return types[name] = found ?? throw new InvalidDataException("Prefab component type not found: " + name);
        }

        static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static void SetMembers(object target, JsonElement json, GameObject root, string file)
        {
            foreach (JsonProperty p in json.EnumerateObject())
            {
                FieldInfo f = null;
                PropertyInfo prop = null;
                for (Type t = target.GetType(); t != null && f == null && prop == null; t = t.BaseType)
                {
                    f = t.GetField(p.Name, Members | BindingFlags.DeclaredOnly);
                    prop = f == null ? t.GetProperty(p.Name, Members | BindingFlags.DeclaredOnly) : null;
                }
                Type type = f?.FieldType ?? prop?.PropertyType ?? throw new InvalidDataException(file + ": " + target.GetType().Name + " has no member " + p.Name);
                object current = f != null ? f.GetValue(target) : prop.CanRead ? prop.GetValue(target) : null;
                object value = Convert(p.Value, type, current, root, file);
                if (f != null) f.SetValue(target, value);
                else if (prop.CanWrite) prop.SetValue(target, value);
            }
        }

        static object Convert(JsonElement v, Type type, object current, GameObject root, string file)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt64());
            if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type);
            if (typeof(UnityEvent).IsAssignableFrom(type))
            {
                var ev = (UnityEvent)(current ?? Activator.CreateInstance(type));
                foreach (JsonElement call in v.EnumerateArray())
                {
                    // "path:Type.Method"
                    string s = call.GetString();
                    int colon = s.LastIndexOf(':'), dot = s.LastIndexOf('.');
                    GameObject go = Find(root, s.Substring(0, colon), file);
                    string typeName = s.Substring(colon + 1, dot - colon - 1);
                    Object target = typeName == "GameObject" ? go : go.GetComponent(typeName)
                        ?? throw new InvalidDataException(file + ": no " + typeName + " on " + s.Substring(0, colon));
                    ev.AddPersistentListener(target, s.Substring(dot + 1));
                }
                return ev;
            }
            if (type == typeof(Sprite)) return Resources.Load<Sprite>(v.GetString());
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // a path in this tree; failing that, a prefab under Resources
                string path = v.GetString();
                GameObject go = Find(root, path, null) ?? (GameObject)Resources.Load(path, typeof(GameObject))
                    ?? throw new InvalidDataException(file + ": no object " + path + " in the tree or in Resources");
                return type == typeof(GameObject) ? go : (object)go.components.FirstOrDefault(type.IsInstanceOfType);
            }
            if (type.IsArray)
            {
                var arr = Array.CreateInstance(type.GetElementType(), v.GetArrayLength());
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray()) arr.SetValue(Convert(e, type.GetElementType(), null, root, file), i++);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement e in v.EnumerateArray()) list.Add(Convert(e, type.GetGenericArguments()[0], null, root, file));
                return list;
            }
            if (type.IsValueType && v.ValueKind == JsonValueKind.Array)
            {
                // Vector2/3/4, Color, Quaternion: [x, y, z, ...] in field order
                object s = Activator.CreateInstance(type);
                FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray()) fields[i++].SetValue(s, e.GetSingle());
                return s;
            }
            // a nested [Serializable] object
            object obj = current ?? Activator.CreateInstance(type, true);
            SetMembers(obj, v, root, file);
            return obj;
        }

        static GameObject Find(GameObject root, string path, string file)
        {
            Transform t = path == "" ? root.transform : root.transform.Find(path);
            if (t == null && file != null) throw new InvalidDataException(file + ": no object " + path + " in the tree");
            return t?.gameObject;
        }
    }
}
