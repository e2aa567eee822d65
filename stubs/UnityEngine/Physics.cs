// Stand-in for UnityEngine: colliders, rigidbodies and scene queries against the colliders' bounds; trigger enter/exit
// messages from overlapping bounds. There is no simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public enum CollisionDetectionMode
    {
        Discrete = 0,
        Continuous = 1,
        ContinuousDynamic = 2
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return (object)m_Collider == null ? null : m_Collider.transform; } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
    }

    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }

        // The world-space box around the collider.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 h = size * 0.5f;
            Bounds b = new Bounds(t.TransformPoint(center - h), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
            return b;
        }

        internal virtual bool IntersectRay(Ray ray, out float distance, out Vector3 normal)
        {
            Bounds b = bounds;
            if (!b.IntersectRay(ray, out distance)) { normal = Vector3.zero; return false; }
            Vector3 p = ray.GetPoint(distance) - b.center, e = b.extents;
            float best = float.MaxValue;
            normal = -ray.direction;
            for (int i = 0; i < 3; i++)
            {
                if (e[i] <= 0f) continue;
                float d = Mathf.Abs(Mathf.Abs(p[i]) - e[i]);
                if (d < best)
                {
                    best = d;
                    Vector3 n = Vector3.zero;
                    n[i] = Mathf.Sign(p[i]);
                    normal = n;
                }
            }
            return true;
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float d;
            Vector3 n;
            if (!enabled || !IntersectRay(ray, out d, out n) || d > distance) return false;
            hitInfo.m_Collider = this;
            hitInfo.distance = d;
            hitInfo.point = ray.GetPoint(d);
            hitInfo.normal = n;
            return true;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds { get { return BoxBounds(transform, center, size); } }
    }

    public sealed class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }

        public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            RaycastHit[] all = SweepTestAll(direction, distance);
            hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
            return all.Length > 0;
        }

        // Moves this body's collider boxes along the direction and reports the other colliders they meet.
        public RaycastHit[] SweepTestAll(Vector3 direction, float distance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            // The body's colliders: its own and its children's, but not those under a child body.
            Collider[] own = Array.FindAll(GetComponentsInChildren<Collider>(), c => ReferenceEquals(OwningBody(c.transform), this));
            foreach (Collider mine in own)
            {
                if (!mine.enabled || mine.isTrigger) continue;
                Bounds mb = mine.bounds;
                Ray ray = new Ray(mb.center, direction);
                foreach (Collider other in Physics.CollidersFor(Physics.DefaultRaycastLayers))
                {
                    if (other.isTrigger || Array.IndexOf(own, other) >= 0) continue;
                    Bounds grown = other.bounds;
                    grown.extents += mb.extents;
                    float d;
                    if (!grown.IntersectRay(ray, out d) || d > distance) continue;
                    RaycastHit h = new RaycastHit();
                    h.m_Collider = other;
                    h.distance = d;
                    h.point = other.bounds.ClosestPoint(ray.GetPoint(d));
                    h.normal = -ray.direction;
                    int existing = hits.FindIndex(x => ReferenceEquals(x.m_Collider, other));
                    if (existing < 0) hits.Add(h);
                    else if (hits[existing].distance > d) hits[existing] = h;
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        private static Rigidbody OwningBody(Transform t)
        {
            for (; (object)t != null; t = t.parent)
            {
                Rigidbody body = t.GetComponent<Rigidbody>();
                if ((object)body != null) return body;
            }
            return null;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;

        internal static IEnumerable<Collider> CollidersFor(int layerMask) { return Colliders(layerMask); }

        // The trigger pairs whose boxes overlapped at the last physics step.
        private static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        // A physics step's trigger messages: a trigger collider and another collider, one of them on a
        // rigidbody, get OnTriggerEnter when their boxes start to overlap and OnTriggerExit when they part.
        internal static void StepTriggers()
        {
            List<Collider> all = new List<Collider>(Colliders(AllLayers));
            // Each collider's box and whether it is on a rigidbody, worked out once a step.
            Vector3[] min = new Vector3[all.Count], max = new Vector3[all.Count];
            bool[] onBody = new bool[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                Bounds box = all[i].bounds;
                min[i] = box.min;
                max[i] = box.max;
                onBody[i] = (object)all[i].gameObject.GetComponentInParent(typeof(Rigidbody)) != null;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                Collider trigger = all[i];
                if (!trigger.isTrigger) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    Collider other = all[j];
                    if (i == j || (other.isTrigger && other.GetInstanceID() < trigger.GetInstanceID())) continue;
                    if (!onBody[i] && !onBody[j]) continue;
                    Vector3 amin = min[i], amax = max[i], bmin = min[j], bmax = max[j];
                    if (amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z) now.Add((trigger, other));
                }
            }
            foreach (var pair in now)
                if (!s_Touching.Contains(pair)) Contact(pair, "OnTriggerEnter");
            foreach (var pair in s_Touching)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2) Contact(pair, "OnTriggerExit");
            s_Touching.Clear();
            s_Touching.UnionWith(now);
        }

        private static void Contact((Collider, Collider) pair, string message)
        {
            Messages.Send(pair.Item1.gameObject, message, pair.Item2);
            Messages.Send(pair.Item2.gameObject, message, pair.Item1);
        }

        private static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.m_Components)
                {
                    Collider col = c as Collider;
                    if ((object)col != null && col.enabled) yield return col;
                }
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] all = RaycastAll(ray, distance, layerMask);
            hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
            return all.Length > 0;
        }

        private static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask))
            {
                RaycastHit h;
                if (c.Raycast(ray, out h, distance)) hits.Add(h);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> r = new List<Collider>();
            foreach (Collider c in Colliders(layerMask))
                if (c.bounds.SqrDistance(position) <= radius * radius) r.Add(c);
            return r.ToArray();
        }
    }
}
