// Stand-in for the Unity engine: colliders and Physics. Colliders hold their shape; Raycast tests rays
// against the world-space boxes of enabled colliders on active objects ; there is no simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;

        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;

        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = t.lossyScale;
                // Rotation is ignored, and every collider is treated as a box. The box is the
                // local size times the absolute lossy scale, centred on the transformed centre.
                // Unity's bounds enclose the rotated shape, and its raycasts test the collider's
                // real shape.
                Vector3 size = Vector3.Scale(LocalSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(t.TransformPoint(LocalCenter), size);
            }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            if (!bounds.IntersectRay(ray, out float d) || d > maxDistance) return false;
            hitInfo = new RaycastHit { m_Collider = this, m_Distance = d, m_Point = ray.GetPoint(d) };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; } = Vector3.zero;
        [field: SerializeField] public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal float m_Distance;
        internal Vector3 m_Point;

        public Collider collider => m_Collider;
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
    }

    public struct LayerMask
    {
        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        // The engine's built-in layers, then the project's own layers (its layer settings are not part of
        // the code): each user layer name the code asks for takes the next free slot from 8 to 31.
        static readonly string[] s_Builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        static readonly Dictionary<string, int> userLayers = new Dictionary<string, int>();

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            for (int i = 0; i < s_Builtin.Length; i++)
                if (s_Builtin[i].Length > 0 && s_Builtin[i] == layerName) return i;
            lock (userLayers)
            {
                if (userLayers.TryGetValue(layerName, out int layer)) return layer;
                if (userLayers.Count >= 24) return -1;
                // Unity returns -1 for a name that is not in the project's layer settings. Here
                // any new name succeeds until the 24 user slots are used.
                layer = 8 + userLayers.Count;
                userLayers[layerName] = layer;
                return layer;
            }
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.m_Components)
                    if (c is Collider col && col.enabled && col.Raycast(ray, out RaycastHit hit, maxDistance)) hits.Add(hit);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = Cast(ray, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => RaycastAll(ray, maxDistance, DefaultRaycastLayers);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => Cast(ray, maxDistance, layerMask).ToArray();
    }
}
