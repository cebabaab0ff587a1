// Stand-in for the Unity engine: the host API (not Unity's) that example/ and tests/ drive, and the world and frame loop behind it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static bool inFrame;
        static string sceneToLoad;

        public static event Action Resetting;
        public static Action<string> Log = Console.WriteLine;
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string ActiveScene { get; private set; } = "";

        // Everything goes, DontDestroyOnLoad objects too; no OnDisable/OnDestroy is sent.
        public static void Reset()
        {
            foreach (GameObject go in AllObjects(true).ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            roots.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); scenes.Clear();
            PlayerPrefs.store.Clear();
            PlayerPrefs.file = null;
            Input.pressed.Clear(); Input.down.Clear();
            Resources.cache.Clear();
            Physics.Clear();
            Time.deltaTime = Time.time = Time.unscaledTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Random.InitState(0);
            ActiveScene = "";
            inFrame = false;
            sceneToLoad = null;
            Resetting?.Invoke();
        }

        // PlayerPrefs are read from that file (when it exists) and written back to it as they change, as a device keeps them
        // between starts of the game.
        public static void KeepPlayerPrefs(string path)
        {
            PlayerPrefs.file = path;
            if (File.Exists(path)) PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        internal static void LoadScene(string name)
        {
            if (inFrame) { sceneToLoad = name; return; }
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            foreach (GameObject go in roots.Where(r => !r.keepOnLoad).ToList()) DestroyNow(go);
            ActiveScene = name;
            scenes[name]();
        }

        public static void Step(float dt = 1f / 30f)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledTime += dt;
            Time.realtimeSinceStartup += dt;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Input.down.Clear();
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();
            inFrame = true;
            try
            {
                // Start, before the first Update (also for what a Start adds)
                for (List<MonoBehaviour> todo; (todo = Running().Where(b => !b.started && b.enabledCalled).ToList()).Count > 0;)
                    foreach (MonoBehaviour b in todo)
                        if (!b.started && b.enabledCalled) { b.started = true; Messages.Call(b, "Start"); }
                foreach (MonoBehaviour b in Running().Where(b => b.started).ToList())
                    if (b.enabledCalled) Messages.Call(b, "Update");
                foreach (var inv in invokes.Where(i => i.due <= Time.time).ToList())
                {
                    invokes.Remove(inv);
                    if (inv.owner) Messages.Call(inv.owner, inv.method);
                }
                foreach (Coroutine co in coroutines.ToList())
                {
                    if (co.done || !co.owner) coroutines.Remove(co);
                    else if (co.Ready) co.Advance();
                }
                coroutines.RemoveAll(c => c.done);
                foreach (MonoBehaviour b in Running().Where(b => b.started).ToList())
                    if (b.enabledCalled) Messages.Call(b, "LateUpdate");
                // Trigger messages come once per frame, after LateUpdate and the coroutines. Unity
                // sends them from its fixed-timestep physics step, which runs before Update.
                Physics.StepTriggers();
                // Rendering: a renderer is visible while enabled on an active object; its object hears when that changes.
                foreach (Renderer r in AllObjects(true).SelectMany(go => go.components.OfType<Renderer>()).ToList())
                    if (r.visible != (r.enabled && r.gameObject.activeInHierarchy))
                    {
                        r.visible = !r.visible;
                        r.SendMessage(r.visible ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
                    }
                foreach (var d in destroyQueue.Where(d => d.due <= Time.time).ToList())
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.obj);
                }
            }
            finally { inFrame = false; }
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (double t = 0; t < seconds - 1e-4; t += dt) Step(dt);
        }

        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        public static bool Click(GameObject go)
        {
            Button b = go.GetComponent<Button>();
            if (!go.activeInHierarchy || b == null || !b.enabled || !b.interactable) return false;
            b.onClick.Invoke();
            return true;
        }

        public static GameObject Find(string path)
        {
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject r in Roots().Where(r => r.name == first))
            {
                Transform t = slash < 0 ? r.transform : r.transform.Find(path.Substring(slash + 1));
                if (t != null) return t.gameObject;
            }
            return null;
        }

        public static List<GameObject> Roots() => roots.Where(r => r).ToList();

        // Scene objects, parents before children; inactive ones only when asked.
        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            var stack = new Stack<GameObject>(Roots().AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                if (!includeInactive && !go.activeInHierarchy) continue;
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].gameObject);
            }
        }

        // MonoBehaviours that are awake on active objects
        static IEnumerable<MonoBehaviour> Running() => AllObjects(false).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.awoken);

        // A component added to an active object, or on an object that became active: Awake once, then OnEnable.
        internal static void Awaken(Component c)
        {
            if (!c.awoken) { c.awoken = true; Messages.Call(c, "Awake"); }
            if (c.IsEnabled && !c.enabledCalled && !c.destroyed && c.gameObject.activeInHierarchy) { c.enabledCalled = true; Messages.Call(c, "OnEnable"); }
        }

        // go (with those of its children that are active themselves) became active or inactive in the hierarchy.
        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c.destroyed) continue;
                if (active && go.activeInHierarchy) Awaken(c);
                else if (!active && c.enabledCalled) { c.enabledCalled = false; Messages.Call(c, "OnDisable"); }
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.m_Active) ActivationChanged(child.gameObject, active);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                Transform p = go.transform.parent;
                if (p == null) roots.Remove(go); else p.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                Retire(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
            foreach (Component c in go.components.ToList()) Retire(c);
            go.destroyed = true;
        }

        static void Retire(Component c)
        {
            if (c.enabledCalled) { c.enabledCalled = false; Messages.Call(c, "OnDisable"); }
            if (c.awoken) Messages.Call(c, "OnDestroy");
            c.destroyed = true;
        }
    }
}
