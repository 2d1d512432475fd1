// Stand-in for the engine's physics: colliders as bounds (a ray meets a box in its own frame), geometric ray and sphere queries, trigger and contact messages from overlap;
// bodies that are not kinematic fall and fly until they land on the terrain or a collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = RaycastAll(ray, maxDistance, layerMask).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in EngineLoop.ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.IntersectRay(ray, out float distance, out Vector3 normal) && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = c, distance = distance, point = ray.GetPoint(distance), normal = normal });
                }
            }
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            // The sphere is tested against each collider's axis-aligned bounds, so empty corners
            // around rotated boxes and spheres count as overlap, unlike Unity, which tests the
            // real shape.
            return EngineLoop.ActiveColliders()
                .Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.SqrDistance(position) <= radius * radius)
                .ToArray();
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }

        /// <summary>
        /// This is always the collider's own transform, while Unity gives the transform of the
        /// attached Rigidbody when the hit collider has one.
        /// </summary>
        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public CharacterController controller { get; internal set; }
        public Vector3 point { get; internal set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public class Collider : Component
    {
        private bool _enabled = true;
        public bool isTrigger;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, Vector3.one)); }
        }

        // A ray that starts inside a collider does not hit it, as in the engine; one that starts on its surface does.
        internal virtual bool IntersectRay(Ray ray, out float distance, out Vector3 normal)
        {
            return BoxHit(bounds, ray, out distance, out normal);
        }

        internal static bool BoxHit(Bounds b, Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 o = ray.origin, lo = b.min, hi = b.max;
            normal = Vector3.zero;
            bool inside = o.x > lo.x && o.x < hi.x && o.y > lo.y && o.y < hi.y && o.z > lo.z && o.z < hi.z;
            if (inside || !b.IntersectRay(ray, out distance))
            {
                distance = 0f;
                return false;
            }
            Vector3 p = ray.GetPoint(distance) - b.center;
            Vector3 e = b.extents;
            float nx = e.x > 0 ? Math.Abs(p.x / e.x) : 0, ny = e.y > 0 ? Math.Abs(p.y / e.y) : 0, nz = e.z > 0 ? Math.Abs(p.z / e.z) : 0;
            normal = nx >= ny && nx >= nz ? new Vector3(Math.Sign(p.x), 0, 0) : ny >= nz ? new Vector3(0, Math.Sign(p.y), 0) : new Vector3(0, 0, Math.Sign(p.z));
            return true;
        }

        internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 e = size * 0.5f;
            Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
            }
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get { return BoxBounds(transform, center, size); }
        }

        // The ray meets the box itself: it is tested in the box's own frame, and the hit comes back in world space.
        internal override bool IntersectRay(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            var local = new Ray(o, transform.InverseTransformPoint(ray.origin + ray.direction) - o);
            if (!BoxHit(new Bounds(center, size), local, out distance, out normal)) return false;
            distance = Vector3.Distance(ray.origin, transform.TransformPoint(local.GetPoint(distance)));
            normal = transform.TransformDirection(normal).normalized;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        private float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        public override Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * WorldRadius)); }
        }

        internal override bool IntersectRay(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius;
            Vector3 m = ray.origin - c;
            float b = Vector3.Dot(m, ray.direction), q = m.sqrMagnitude - r * r, disc = b * b - q;
            distance = 0f;
            normal = Vector3.zero;
            if (q <= 0f || b > 0f || disc < 0f) return false;
            distance = -b - (float)Math.Sqrt(disc);
            normal = (ray.GetPoint(distance) - c).normalized;
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        /// <summary>
        /// Capsules have no IntersectRay of their own, so rays hit the whole world box around these
        /// bounds, corners included, unlike Unity, which hits only the rounded capsule.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 size = Vector3.one * (radius * 2f);
                if (direction == 0) size.x = Math.Max(height, size.x);
                else if (direction == 1) size.y = Math.Max(height, size.y);
                else size.z = Math.Max(height, size.z);
                return BoxBounds(transform, center, size);
            }
        }
    }

    /// <summary>
    /// Rays and overlaps treat this collider as a cube the size of its lossy scale around its
    /// position, unlike Unity, which uses the mesh's shape.
    /// </summary>
    public class MeshCollider : Collider
    {
    }

    public class TerrainCollider : Collider
    {
        public override Bounds bounds
        {
            // This is a flat slab centred under the terrain's position with its top at that
            // height, unlike Unity's terrain collider, which starts at the terrain's corner, spans
            // its size and follows the heightmap.
            get { return new Bounds(transform.position + new Vector3(0f, -0.5f, 0f), new Vector3(1e6f, 1f, 1e6f)); }
        }
    }

    public enum CollisionFlags
    {
        None = 0,
        Below = 4
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public float stepOffset = 0.3f;
        [NonSerialized] private bool _grounded;
        [NonSerialized] private Vector3 _velocity;

        public bool isGrounded
        {
            get { return _grounded; }
        }

        public Vector3 velocity
        {
            get { return _velocity; }
        }

        public override Bounds bounds
        {
            get { return BoxBounds(transform, center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f)); }
        }

        // Moves the transform; the feet stop on the terrain or on the top of a solid collider below them.
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            Vector3 target = start + motion;
            float footOffset = (center.y - height * 0.5f) * transform.lossyScale.y;
            float feet = start.y + footOffset;
            float groundY = float.NegativeInfinity;
            Collider ground = null;
            Terrain terrain = Terrain.activeTerrain;
            if (terrain != null) groundY = terrain.transform.position.y + terrain.SampleHeight(target);
            foreach (Collider c in EngineLoop.ActiveColliders())
            {
                if (c.isTrigger || c is TerrainCollider || c.transform.IsChildOf(transform)) continue;
                Bounds b = c.bounds;
                // Colliders count only as ground under the target point, so the controller passes
                // through walls and ceilings, where Unity's controller stops or slides.
                if (target.x < b.min.x || target.x > b.max.x || target.z < b.min.z || target.z > b.max.z) continue;
                if (b.max.y <= feet + stepOffset && b.max.y > groundY)
                {
                    groundY = b.max.y;
                    ground = c;
                }
            }
            _grounded = target.y + footOffset <= groundY + 0.01f;
            if (_grounded) target.y = groundY - footOffset;
            transform.position = target;
            _velocity = Time.deltaTime > 0f ? (target - start) / Time.deltaTime : Vector3.zero;
            // The message goes only to a non-terrain collider underfoot, unlike Unity, which sends
            // it for every collider touched during the move.
            if (_grounded && ground != null)
            {
                gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = ground, controller = this, point = new Vector3(target.x, groundY, target.z) });
            }
            // Only Below is ever returned, while Unity also reports Sides and Above.
            return _grounded ? CollisionFlags.Below : CollisionFlags.None;
        }

        public bool SimpleMove(Vector3 speed)
        {
            Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime + Physics.gravity * Time.deltaTime);
            return _grounded;
        }
    }

    public class Rigidbody : Component
    {
        // The engine's default physics step, over which a force acts on a body of mass 1.
        private const float Step = 0.02f;
        private const float Skin = 0.05f;

        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity += force * Step;
        }

        // Each frame: gravity speeds the body up and it moves by its velocity; the lowest point of its colliders stops on the first
        // solid collider in its way (the terrain among them), where it comes to rest.
        internal static void Simulate(float deltaTime)
        {
            foreach (Rigidbody rb in EngineLoop.FindObjects(typeof(Rigidbody)))
            {
                if (!rb.isKinematic) rb.Move(deltaTime);
            }
        }

        private void Move(float deltaTime)
        {
            if (useGravity) velocity += Physics.gravity * deltaTime;
            Vector3 motion = velocity * deltaTime;
            if (motion == Vector3.zero) return;
            Vector3 position = transform.position;
            float bottom = position.y;
            foreach (Collider c in GetComponentsInChildren<Collider>())
            {
                if (!c.isTrigger && c.enabled) bottom = Math.Min(bottom, c.bounds.min.y);
            }
            Vector3 direction = motion.normalized;
            var ray = new Ray(new Vector3(position.x, bottom, position.z) - direction * Skin, direction);
            RaycastHit hit = Physics.RaycastAll(ray, motion.magnitude + Skin)
                .Where(h => !h.collider.isTrigger && !h.collider.transform.IsChildOf(transform))
                .OrderBy(h => h.distance).FirstOrDefault();
            if (hit.collider == null)
            {
                transform.position = position + motion;
                return;
            }
            transform.position = position + direction * Math.Max(0f, hit.distance - Skin);
            velocity = Vector3.zero;
        }
    }

    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain
        {
            get { return (Terrain)EngineLoop.FindObjects(typeof(Terrain)).FirstOrDefault(t => ((Terrain)t).isActiveAndEnabled); }
        }

        // The stand-in's terrain is flat: its height above the terrain's own position is 0 everywhere.
        public float SampleHeight(Vector3 worldPosition)
        {
            return 0f;
        }
    }
}
