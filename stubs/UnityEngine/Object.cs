// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int lastId;
        internal readonly int instanceId = ++lastId;
        internal bool destroyed;
        internal string m_Name = "";

        public string name
        {
            get => this is Component c ? c.gameObject.m_Name : m_Name;
            set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
        }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static Object Instantiate(Object original) => Cloner.Clone(original);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => EngineHost.destroyQueue.Add((obj, Time.time + t));
        public static void DestroyImmediate(Object obj) => EngineHost.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            if (go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else go.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in EngineHost.AllObjects(false))
            {
                if (go is T g) list.Add(g);
                else list.AddRange(go.components.OfType<T>());
            }
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true, keepOnLoad, asset;
        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted as a tag here. In Unity, setting a tag that is not defined in the
        /// project throws.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false) { EngineHost.roots.Add(this); }

        // A GameObject not yet in the scene: prefab assets (asset = true) and clones being built.
        internal GameObject(string name, bool rect, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
        }

        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        // active ignoring the asset flag: the test GetComponentsInChildren uses (it works on prefab assets too)
        internal bool ActiveInTree => m_Active && (transform.parent == null || transform.parent.gameObject.ActiveInTree);
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !m_Active) return false;
                Transform p = transform.parent;
                return p == null ? !asset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy) EngineHost.ActivationChanged(this, !was);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type || c.GetType().FullName == type);
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, c => { if (c is T t) list.Add(t); });
            return list.ToArray();
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            var list = new List<Component>();
            Collect(this, includeInactive, c => { if (type.IsInstanceOfType(c)) list.Add(c); });
            return list.ToArray();
        }
        static void Collect(GameObject go, bool includeInactive, Action<Component> add)
        {
            if (!includeInactive && !go.ActiveInTree) return;
            foreach (Component c in go.components) add(c);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, add);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(c => r.m_Type0.IsInstanceOfType(c))) AddComponent(r.m_Type0);
            if (type == typeof(RectTransform)) return transform is RectTransform rt ? rt : ReplaceTransform();
            var comp = (Component)Activator.CreateInstance(type, true);
            comp.gameObject = this;
            components.Add(comp);
            if (activeInHierarchy) EngineHost.Awaken(comp);
            return comp;
        }

        // Unity swaps the Transform for a RectTransform when one is added.
        RectTransform ReplaceTransform()
        {
            var rt = new RectTransform { gameObject = this };
            Transform old = transform;
            rt.CopyPose(old);
            rt.parent_ = old.parent_;
            if (old.parent_ != null) old.parent_.children[old.parent_.children.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (Transform ch in rt.children) ch.parent_ = rt;
            components[0] = rt;
            transform = rt;
            old.destroyed = true;
            return rt;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        /// <summary>
        /// Messages reach the MonoBehaviours whether or not the GameObject is active, unlike Unity,
        /// which sends no messages to inactive objects.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                received |= Messages.Send(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!", this);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool awoken, enabledCalled, started;

        public GameObject gameObject { get => m_GameObject; internal set => m_GameObject = value; }
        public Transform transform => m_GameObject.transform;
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        internal virtual bool IsEnabled => true;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();

        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal override bool IsEnabled => m_Enabled;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!awoken || !gameObject.activeInHierarchy) return;
                if (value && !enabledCalled) { enabledCalled = true; Messages.Call(this, "OnEnable"); }
                else if (!value && enabledCalled) { enabledCalled = false; Messages.Call(this, "OnDisable"); }
            }
        }
    }

    // Does not declare Awake/Start/Update/Reset: the project declares them itself (public, virtual, private).
    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!", this);
                return null;
            }
            var co = new Coroutine { routine = routine, owner = this };
            co.Advance();
            if (!co.done) EngineHost.coroutines.Add(co);
            return co;
        }

        /// <summary>
        /// Only a parameterless method is looked up. A name with no such method leaves Find
        /// returning null, so this throws a NullReferenceException, whereas Unity logs that the
        /// coroutine couldn't be started and does not throw.
        /// </summary>
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Messages.Find(GetType(), methodName, 0).Invoke(this, null));

        public void Invoke(string methodName, float time) => EngineHost.invokes.Add((this, methodName, Time.time + time));
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
        internal int frame;
        internal Coroutine waitFor;
        internal bool done;

        // not again in the frame it yielded in
        internal bool Ready => owner && owner.gameObject.activeInHierarchy && frame != Time.frameCount && Time.time >= resumeAt && (waitFor == null || waitFor.done);

        // Runs the routine to its next yield and reads what it waits for.
        internal void Advance()
        {
            waitFor = null;
            frame = Time.frameCount;
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e);
                return;
            }
            object y = routine.Current;
            resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
            if (y is Coroutine c) waitFor = c;
            else if (y is IEnumerator nested) waitFor = owner.StartCoroutine(nested);
        }
    }

    // Message dispatch by reflection: private methods and methods declared on base classes too.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), System.Reflection.MethodInfo> cache = new Dictionary<(Type, string, int), System.Reflection.MethodInfo>();

        internal static System.Reflection.MethodInfo Find(Type type, string name, int parameters)
        {
            if (cache.TryGetValue((type, name, parameters), out var found)) return found;
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return cache[(type, name, parameters)] = found;
        }

        // Engine-called message: an exception is logged and the frame goes on, as in Unity.
        internal static bool Call(Component c, string name, params object[] args)
        {
            if (!(c is MonoBehaviour)) return false;
            var m = Find(c.GetType(), name, args.Length);
            if (m == null) return false;
            Invoke(m, c, args);
            return true;
        }

        // SendMessage: a method taking the value, else one taking nothing.
        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            var m = Find(mb.GetType(), name, 1);
            if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                Invoke(m, mb, new[] { value });
            else if ((m = Find(mb.GetType(), name, 0)) != null) Invoke(m, mb, null);
            else return false;
            return true;
        }

        static void Invoke(System.Reflection.MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (System.Reflection.TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }
}
