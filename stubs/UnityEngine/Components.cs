// Stand-in for the Unity engine: colliders, Rigidbody, Physics (trigger pairs and raycasts on world bounds),
// renderers, meshes, materials, Light, Projector, Animator, AudioSource, Sprite, TextAsset.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min, max;
        public Vector3 center => (min + max) / 2;
        public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        // Axis-aligned box around the given local points placed by t.
        internal static Bounds Around(Transform t, IEnumerable<Vector3> localPoints)
        {
            var b = new Bounds { min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue, float.MinValue) };
            foreach (Vector3 lp in localPoints)
            {
                Vector3 p = t.TransformPoint(lp);
                b.min = new Vector3(Math.Min(b.min.x, p.x), Math.Min(b.min.y, p.y), Math.Min(b.min.z, p.z));
                b.max = new Vector3(Math.Max(b.max.x, p.x), Math.Max(b.max.y, p.y), Math.Max(b.max.z, p.z));
            }
            return b;
        }
        internal static IEnumerable<Vector3> Corners(Vector3 c, Vector3 h)
        {
            for (int i = 0; i < 8; i++)
                yield return new Vector3(c.x + ((i & 1) == 0 ? -h.x : h.x), c.y + ((i & 2) == 0 ? -h.y : h.y), c.z + ((i & 4) == 0 ? -h.z : h.z));
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public virtual Bounds bounds => Bounds.Around(transform, new[] { Vector3.zero });
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds => Bounds.Around(transform, Bounds.Corners(center, size / 2));
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                Vector3 c = transform.TransformPoint(center), h = new Vector3(r, r, r);
                return new Bounds { min = c - h, max = c + h };
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public override Bounds bounds => sharedMesh == null ? base.bounds : Bounds.Around(transform, sharedMesh.m_Vertices);
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The velocity is only stored, and nothing in this stub moves a body by it. Unity's
        /// physics step moves the Rigidbody by its velocity each fixed step.
        /// </summary>
        public Vector3 velocity { get; set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        // Nearest hit of the ray on the world bounds of the colliders of active objects; a ray starting inside a collider does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                Bounds b = c.bounds;
                float near = float.MinValue, far = float.MaxValue;
                if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far)
                    || !Slab(origin.z, d.z, b.min.z, b.max.z, ref near, ref far) || near < 0 || near >= best) continue;
                best = near;
                hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
            }
            return best < float.MaxValue;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        internal static List<Collider> Colliders() =>
            EngineHost.AllObjects(false).SelectMany(go => go.components.OfType<Collider>()).ToList();

        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static void Clear() => touching.Clear();

        // Each frame: pairs (a trigger on one side, a Rigidbody on either) that start or stop overlapping get
        // OnTriggerEnter / OnTriggerExit on both objects. Pairs whose collider went away are dropped silently, as in Unity.
        internal static void StepTriggers()
        {
            List<Collider> all = Colliders();
            var bounds = all.ToDictionary(c => c, c => c.bounds);
            var body = all.ToDictionary(c => c, c => c.attachedRigidbody);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && (body[a] != null || body[b] != null) && body[a] != body[b] && bounds[a].Intersects(bounds[b]))
                        now.Add(a.instanceId < b.instanceId ? (a, b) : (b, a));
                }
            foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Notify(p, "OnTriggerEnter");
            foreach (var p in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && bounds.ContainsKey(p.Item1) && bounds.ContainsKey(p.Item2)).ToList())
                Notify(p, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Notify((Collider a, Collider b) p, string message)
        {
            Send(p.a, p.b, message);
            Send(p.b, p.a, message);
        }

        // To the collider's object, and to its Rigidbody's object when that is another one; disabled scripts get them too, as in Unity.
        static void Send(Collider self, Collider other, string message)
        {
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (GameObject go in targets)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                    Messages.Call(mb, message, other);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { name = "Default-Material"; }
        public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        [field: SerializeField] public bool enabled { get; set; } = true;
        internal bool visible;
        [NonSerialized] bool ownMaterial;
        // The first read makes a copy of the shared material that only this renderer uses.
        public Material material
        {
            get
            {
                if (!ownMaterial) { sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; ownMaterial = true; }
                return sharedMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        internal Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];
        Vector4[] m_Tangents = new Vector4[0];
        int[] m_Triangles = new int[0];

        public Mesh() { }
        internal Mesh(Mesh m)
        {
            name = m.name;
            m_Vertices = m.vertices; m_Normals = m.normals; m_Uv = m.uv; m_Tangents = m.tangents; m_Triangles = m.triangles;
        }

        // Arrays go in and out as copies, as in Unity.
        public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set => m_Vertices = (Vector3[])value.Clone(); }
        public Vector3[] normals { get => (Vector3[])m_Normals.Clone(); set => m_Normals = (Vector3[])value.Clone(); }
        public Vector2[] uv { get => (Vector2[])m_Uv.Clone(); set => m_Uv = (Vector2[])value.Clone(); }
        public Vector4[] tangents { get => (Vector4[])m_Tangents.Clone(); set => m_Tangents = (Vector4[])value.Clone(); }
        public int[] triangles
        {
            get => (int[])m_Triangles.Clone();
            set
            {
                if (value.Any(i => i < 0 || i >= m_Vertices.Length))
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                else m_Triangles = (int[])value.Clone();
            }
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        [NonSerialized] bool ownMesh;
        // The first read makes a copy of the shared mesh for this filter; setting it shows through sharedMesh.
        public Mesh mesh
        {
            get
            {
                if (!ownMesh) { sharedMesh = sharedMesh == null ? new Mesh() : new Mesh(sharedMesh) { name = sharedMesh.name + " Instance" }; ownMesh = true; }
                return sharedMesh;
            }
            set { sharedMesh = value; ownMesh = true; }
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Projector : Behaviour { }

    public class AnimationClip : Object { }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        /// <summary>
        /// Only the exact string last given to Play matches. Unity's IsName also matches the
        /// layer-qualified name, such as "Base Layer.Idle".
        /// </summary>
        public bool IsName(string name) => state == name;
        public override string ToString() => state + " at " + normalizedTime.ToString("F2");
    }

    // No animation is played: the Animator keeps the state it was told to be in.
    public class Animator : Behaviour
    {
        /// <summary>
        /// The speed is only stored and has no effect here. In Unity it scales how fast the states
        /// play.
        /// </summary>
        public float speed { get; set; } = 1f;
        AnimatorStateInfo current;
        public void Play(string stateName) => Play(stateName, -1, 0f);
        /// <summary>
        /// The normalizedTime keeps the value given and never advances. In Unity it grows as the
        /// state plays.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => current = new AnimatorStateInfo { state = stateName, normalizedTime = normalizedTime };
        /// <summary>
        /// The fade is skipped and the new state is current at once. In Unity,
        /// GetCurrentAnimatorStateInfo keeps reporting the old state until the transition ends.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) => Play(stateName);
        /// <summary>
        /// The layerIndex argument is ignored, as is the layer given to Play, so every layer
        /// reports the one state last played. Unity keeps a separate state for each layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => current;
    }

    // No audio device: a source plays from Play() until Stop().
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object
    {
        // the pixel size of the image file
        public Rect rect { get; internal set; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    [Serializable]
    public class RectOffset
    {
        public int left;
    }
}
