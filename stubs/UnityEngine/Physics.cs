// Stand-in for Unity's physics (Rigidbody, Collider, Collider2D, BoxCollider2D, Collision,
// Physics, Physics2D): no simulation of contacts; bodies move by their velocity each fixed step,
// and the queries are plain geometric checks over the live colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    /// <summary>A Behaviour here (a Component in Unity) so that the loop steps it with FixedUpdate.</summary>
    public partial class Rigidbody : Behaviour
    {
        public Vector3 velocity { get; set; }
        /// <summary>A scene setting: the host turns it off where the prefab would.</summary>
        public bool useGravity { get; set; } = true;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // A mass of 1, Unity's default.
            bool perStep = mode == ForceMode.Force || mode == ForceMode.Acceleration;
            velocity += perStep ? force * Time.fixedDeltaTime : force;
        }

        /// <summary>
        /// Pushes away from the explosion, weaker towards the edge of its radius; the upwards
        /// modifier moves the explosion's centre down by that much, as in Unity.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 centre = explosionPosition - new Vector3(0, upwardsModifier, 0);
            Vector3 away = transform.position - centre;
            float distance = (transform.position - explosionPosition).magnitude;
            if (explosionRadius > 0 && distance > explosionRadius) return;
            float falloff = explosionRadius > 0 ? 1f - distance / explosionRadius : 1f;
            AddForce(away.normalized * explosionForce * falloff, mode);
        }

        void FixedUpdate()
        {
            if (useGravity) velocity += Physics.gravity * Time.fixedDeltaTime;
            transform.position += velocity * Time.fixedDeltaTime;
        }
    }

    /// <summary>Unity's base 3D collider: here a box of the transform's scale around its position.</summary>
    public partial class Collider : Component
    {
        internal bool Overlaps(Vector3 centre, float radius)
        {
            Vector3 half = transform.lossyScale * 0.5f, p = transform.position;
            float dx = System.Math.Max(System.Math.Abs(centre.x - p.x) - System.Math.Abs(half.x), 0);
            float dy = System.Math.Max(System.Math.Abs(centre.y - p.y) - System.Math.Abs(half.y), 0);
            float dz = System.Math.Max(System.Math.Abs(centre.z - p.z) - System.Math.Abs(half.z), 0);
            return dx * dx + dy * dy + dz * dz <= radius * radius;
        }
    }

    /// <summary>Sent as OnCollisionEnter's argument; the host raises it, as contacts are not simulated.</summary>
    public partial class Collision { }

    public static partial class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Object.FindObjectsOfType<Collider>().Where(c => c.Overlaps(position, radius)).ToArray();
    }

    public partial class Collider2D : Behaviour
    {
        /// <summary>Where the ray first meets this collider (the origin itself if it starts inside), or null.</summary>
        internal virtual Vector2? Cast(Vector2 origin, Vector2 direction) => null;
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public Vector2 offset { get; set; }

        internal override Vector2? Cast(Vector2 origin, Vector2 direction)
        {
            // A slab test in the collider's own space, where the box is axis-aligned.
            float z = transform.position.z;
            Vector3 o = transform.InverseTransformPoint(new Vector3(origin.x, origin.y, z));
            Vector3 d = transform.InverseTransformPoint(new Vector3(origin.x + direction.x, origin.y + direction.y, z)) - o;
            Vector2 min = offset - size / 2, max = offset + size / 2;
            float enter = 0, exit = float.PositiveInfinity;
            float[] os = { o.x, o.y }, ds = { d.x, d.y }, mins = { min.x, min.y }, maxs = { max.x, max.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (System.Math.Abs(ds[axis]) < 1e-9f)
                {
                    if (os[axis] < mins[axis] || os[axis] > maxs[axis]) return null;
                    continue;
                }
                float t1 = (mins[axis] - os[axis]) / ds[axis], t2 = (maxs[axis] - os[axis]) / ds[axis];
                enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                exit = System.Math.Min(exit, System.Math.Max(t1, t2));
            }
            if (enter > exit) return null;
            return origin + direction * enter;
        }
    }

    public partial struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static partial class Physics2D
    {
        /// <summary>The nearest enabled collider on the ray; a zero direction checks the origin point alone.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            RaycastHit2D best = default;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || !(c.Cast(origin, direction) is Vector2 point)) continue;
                float along = (point - origin).magnitude;
                if (along <= distance && (!best || along < best.distance)) best = new RaycastHit2D { collider = c, point = point, distance = along };
            }
            return best;
        }
    }
}
