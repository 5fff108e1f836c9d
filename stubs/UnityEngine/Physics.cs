// Stand-in for the Unity engine: plain physics (rigidbodies integrated each fixed step, sphere and
// box overlap contacts reported once, a static box holding up falling bodies at its top, raycasts)
// and a flat-world NavMesh whose agents walk straight to their destination.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only Force exists here; Unity's ForceMode also has Acceleration, Impulse and VelocityChange.
    /// </summary>
    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f, drag;
        public bool useGravity = true;
        Vector3 acceleration;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { acceleration += force / mass; }

        internal void Integrate(float dt)
        {
            velocity += (acceleration + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            velocity *= 1f / (1f + drag * dt);
            acceleration = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
        internal virtual Vector3 halfExtents { get { return Vector3.zero; } }
        internal virtual float worldRadius { get { return 0f; } }
        internal bool isBox { get { return this is BoxCollider; } }

        internal static bool Overlap(Collider a, Collider b)
        {
            if (a.isBox && b.isBox)
            {
                Vector3 d = a.worldCenter - b.worldCenter, e = a.halfExtents + b.halfExtents;
                return Mathf.Abs(d.x) <= e.x && Mathf.Abs(d.y) <= e.y && Mathf.Abs(d.z) <= e.z;
            }
            if (a.isBox) return b.SphereTouches(a);
            if (b.isBox) return a.SphereTouches(b);
            return Vector3.Distance(a.worldCenter, b.worldCenter) <= a.worldRadius + b.worldRadius;
        }

        bool SphereTouches(Collider box)
        {
            Vector3 c = worldCenter, bc = box.worldCenter, h = box.halfExtents;
            var p = new Vector3(Mathf.Clamp(c.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(c.y, bc.y - h.y, bc.y + h.y), Mathf.Clamp(c.z, bc.z - h.z, bc.z + h.z));
            return Vector3.Distance(p, c) <= worldRadius;
        }

        // Distance along the ray to this collider's surface, or -1 when the ray misses it.
        internal float RayDistance(Ray ray)
        {
            Vector3 o = ray.origin, d = ray.direction, c = worldCenter;
            if (!isBox)
            {
                Vector3 m = o - c;
                float b = Vector3.Dot(m, d), q = Vector3.Dot(m, m) - worldRadius * worldRadius;
                if (q > 0f && b > 0f) return -1f;
                float disc = b * b - q;
                return disc < 0f ? -1f : Mathf.Max(0f, -b - Mathf.Sqrt(disc));
            }
            float tmin = 0f, tmax = float.MaxValue;
            Vector3 h = halfExtents;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { c.x - h.x, c.y - h.y, c.z - h.z }, maxs = { c.x + h.x, c.y + h.y, c.z + h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(ds[i]) < 1e-8f) { if (os[i] < mins[i] || os[i] > maxs[i]) return -1f; continue; }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
                tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
                if (tmin > tmax) return -1f;
            }
            return tmin;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float worldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 halfExtents
        {
            get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(s.x * size.x), Mathf.Abs(s.y * size.y), Mathf.Abs(s.z * size.z)) * 0.5f; }
        }
    }

    /// <summary>
    /// An empty body here, with no Move, SimpleMove or isGrounded. Neither radius nor extents is
    /// overridden, so it overlaps and is hit by rays as a point at its center. Unity's
    /// CharacterController is a capsule.
    /// </summary>
    public class CharacterController : Collider { }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Clear() { ignored.Clear(); contacts.Clear(); }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }
            else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
        }

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (var go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.GetComponents<Collider>()) if (c.enabled) list.Add(c);
            return list;
        }

        internal static void Step(float dt)
        {
            var colliders = Colliders();
            foreach (var go in Engine.objects.ToArray())
            {
                var rb = go.GetComponent<Rigidbody>();
                if (rb == null || !go.activeInHierarchy) continue;
                float before = go.transform.position.y;
                rb.Integrate(dt);
                // Only static solid boxes stop a body, and only from above; Unity's solver pushes
                // overlapping solid colliders apart on every side.
                foreach (var c in colliders) HoldUp(rb, c, before);
            }
            var now = new HashSet<(Collider, Collider)>();
            var enter = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                    if ((ra == null && rbb == null) || ra == rbb || ignored.Contains((a, b)) || !Collider.Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b))) enter.Add((a, b));
                }
            contacts = now;
            foreach (var (a, b) in enter)
            {
                if (!a || !b || !a.enabled || !b.enabled) continue;
                bool trigger = a.isTrigger || b.isTrigger;
                // Only Enter messages are sent here; Unity also sends Stay and Exit messages for
                // triggers and collisions.
                Report(a, b, trigger);
                Report(b, a, trigger);
            }
        }

        // A static solid box holds a body that falls through its top there.
        static void HoldUp(Rigidbody rb, Collider c, float before)
        {
            if (!(c is BoxCollider) || c.isTrigger || c.attachedRigidbody != null || c.gameObject == rb.gameObject) return;
            foreach (var own in rb.GetComponents<Collider>()) if (ignored.Contains((own, c))) return;
            Vector3 p = rb.transform.position, bc = c.worldCenter, h = c.halfExtents;
            float top = bc.y + h.y;
            if (before < top - 1e-4f || p.y >= top || Mathf.Abs(p.x - bc.x) > h.x || Mathf.Abs(p.z - bc.z) > h.z) return;
            rb.transform.position = new Vector3(p.x, top, p.z);
            if (rb.velocity.y < 0f) rb.velocity = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
        }

        static void Report(Collider self, Collider other, bool trigger)
        {
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            object arg = trigger ? (object)other : new Collision { collider = other };
            foreach (var go in targets)
                foreach (var mb in go.GetComponents<MonoBehaviour>())
                    if (mb && mb.gameObject.activeInHierarchy) Engine.Send(mb, trigger ? "OnTriggerEnter" : "OnCollisionEnter", arg);
        }

        /// <summary>
        /// The default mask -1 takes in every layer, while Unity's default,
        /// Physics.DefaultRaycastLayers, leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.MaxValue, int layerMask = -1)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d = c.RayDistance(ray);
                if (d < 0f || d > best) continue;
                best = d;
                hitInfo = new RaycastHit { collider = c };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.MaxValue, int layerMask = -1)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        // A flat world: every point is on the mesh.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // maxDistance and areaMask are ignored and the result is always true, whereas Unity
            // gives false when no mesh point lies within maxDistance.
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool autoBraking = true;
        bool hasPath, stopped;
        Vector3 target;

        public Vector3 destination { get { return hasPath ? target : transform.position; } set { SetDestination(value); } }
        public bool SetDestination(Vector3 point) { target = point; hasPath = true; return true; }
        public float remainingDistance { get { return hasPath ? Flat(target - transform.position).magnitude : 0f; } }
        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }

        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

        internal void Tick(float dt)
        {
            if (!hasPath || stopped) return;
            Vector3 p = transform.position, to = new Vector3(target.x, p.y, target.z);
            if (to != p) transform.rotation = Quaternion.LookRotation(to - p);
            // The agent moves at full speed at once and faces its goal in one step, with none of
            // Unity's acceleration, angular speed or stopping distance; autoBraking is never read.
            transform.position = Vector3.MoveTowards(p, to, speed * dt);
        }
    }
}
