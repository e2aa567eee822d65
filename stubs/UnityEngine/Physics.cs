// Stand-in for UnityEngine: colliders, rigidbodies and scene queries against the colliders' bounds. There is no simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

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
        public Rigidbody rigidbody { get { return (object)m_Collider == null ? null : m_Collider.attachedRigidbody; } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
        public Vector3 relativeVelocity { get; internal set; }
        public Rigidbody rigidbody { get { return (object)collider == null ? null : collider.attachedRigidbody; } }
        public Transform transform { get { return (object)collider == null ? null : collider.transform; } }
        public GameObject gameObject { get { return (object)collider == null ? null : collider.gameObject; } }
    }

    public sealed class PhysicMaterial : Object
    {
        public float dynamicFriction { get; set; } = 0.6f;
        public float staticFriction { get; set; } = 0.6f;
        public float bounciness { get; set; }
    }

    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
        public PhysicMaterial sharedMaterial { get { return material; } set { material = value; } }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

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

        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }

        public override Bounds bounds { get { return BoxBounds(transform, center, size); } }
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        private float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }

        public override Bounds bounds
        {
            get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); }
        }

        internal override bool IntersectRay(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius;
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            distance = 0f;
            normal = Vector3.zero;
            if (disc < 0f) return false;
            float s = Mathf.Sqrt(disc);
            float t = -b - s;
            if (t < 0f) t = -b + s;
            if (t < 0f) return false;
            distance = q <= 0f ? 0f : t;
            normal = (ray.GetPoint(distance) - c).normalized;
            return true;
        }
    }

    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        public override Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(radius * 2f, radius * 2f, radius * 2f);
                size[direction] = Mathf.Max(height, radius * 2f);
                return BoxBounds(transform, center, size);
            }
        }
    }

    public sealed class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }

        public override Bounds bounds
        {
            get
            {
                if ((object)sharedMesh == null) return base.bounds;
                Bounds local = sharedMesh.bounds;
                return BoxBounds(transform, local.center, local.size);
            }
        }
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public bool freezeRotation { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 centerOfMass { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        private bool m_Sleeping;

        public bool SweepTest(Vector3 direction, out RaycastHit hitInfo) { return SweepTest(direction, out hitInfo, Mathf.Infinity); }

        public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            RaycastHit[] all = SweepTestAll(direction, distance);
            hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
            return all.Length > 0;
        }

        public RaycastHit[] SweepTestAll(Vector3 direction) { return SweepTestAll(direction, Mathf.Infinity); }

        // Moves this body's collider boxes along the direction and reports the other colliders they meet.
        public RaycastHit[] SweepTestAll(Vector3 direction, float distance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Collider[] own = GetComponentsInChildren<Collider>();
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
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        private Vector3 VelocityChange(Vector3 force, ForceMode mode)
        {
            float dt = Time.fixedDeltaTime;
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: return force * dt / m;
                case ForceMode.Acceleration: return force * dt;
                case ForceMode.Impulse: return force / m;
            }
            return force;
        }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            velocity += VelocityChange(force, mode);
            m_Sleeping = false;
        }

        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            angularVelocity += VelocityChange(torque, mode);
            m_Sleeping = false;
        }

        public void Sleep() { m_Sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { m_Sleeping = false; }
        public bool IsSleeping() { return m_Sleeping; }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        private static readonly HashSet<long> s_IgnoredLayers = new HashSet<long>();

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            long key = Math.Min(layer1, layer2) * 32L + Math.Max(layer1, layer2);
            if (ignore) s_IgnoredLayers.Add(key); else s_IgnoredLayers.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return s_IgnoredLayers.Contains(Math.Min(layer1, layer2) * 32L + Math.Max(layer1, layer2));
        }

        internal static IEnumerable<Collider> CollidersFor(int layerMask) { return Colliders(layerMask); }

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

        public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
        public static bool Raycast(Ray ray) { RaycastHit h; return Raycast(ray, out h, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance) { RaycastHit h; return Raycast(ray, out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] all = RaycastAll(ray, distance, layerMask);
            hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
            return all.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, DefaultRaycastLayers); }

        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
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

        public static bool CheckSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, DefaultRaycastLayers).Length > 0; }
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask).Length > 0; }

        public static void IgnoreCollision(Collider collider1, Collider collider2) { }
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }
    }
}
