// Stand-in for the Unity engine's physics: colliders are axis-aligned boxes, the ground is the plane
// y = 0, and each fixed frame moves rigidbodies and sends the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        internal static IEnumerable<Collider> Colliders() => Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            foreach (Collider collider in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                if (Enters(origin, d, collider, out float distance, out Vector3 normal) && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo = new RaycastHit { point = origin + d * distance, normal = normal, collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Casts a thin ray lengthened by the radius instead of sweeping a sphere as Unity does, so
        /// it misses anything the sphere would graze off its centre line.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance + radius);
        }

        static bool Enters(Vector3 origin, Vector3 direction, Collider box, out float near, out Vector3 normal)
        {
            near = float.NegativeInfinity;
            normal = Vector3.zero;
            float far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float min = box.Center[i] - box.Half[i];
                float max = box.Center[i] + box.Half[i];
                if (Math.Abs(direction[i]) < 1e-7f)
                {
                    if (origin[i] < min || origin[i] > max)
                    {
                        return false;
                    }
                    continue;
                }
                float enter = ((direction[i] > 0f ? min : max) - origin[i]) / direction[i];
                far = Math.Min(far, ((direction[i] > 0f ? max : min) - origin[i]) / direction[i]);
                if (enter > near)
                {
                    near = enter;
                    float side = direction[i] > 0f ? -1f : 1f;
                    normal = new Vector3(i == 0 ? side : 0f, i == 1 ? side : 0f, i == 2 ? side : 0f);
                }
            }
            return near >= 0f && near <= far;
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(a.Center[i] - b.Center[i]) >= a.Half[i] + b.Half[i])
                {
                    return false;
                }
            }
            return true;
        }

        internal static void Step()
        {
            foreach (Rigidbody body in Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                body.Step();
            }
            List<Collider> colliders = Colliders().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (a.gameObject == b.gameObject || !(Moves(a) || Moves(b)) || !Overlap(a, b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool fresh = !touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (fresh)
                        {
                            SendBoth(a, b, "OnTriggerEnter");
                        }
                        SendBoth(a, b, "OnTriggerStay");
                    }
                    else if (fresh)
                    {
                        // OnCollisionEnter goes out for any overlapping pair with a moving side,
                        // even a CharacterController against a static box or two kinematic
                        // rigidbodies, where Unity sends none. There is also no OnCollisionStay or
                        // OnCollisionExit.
                        Host.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                        Host.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)))
            {
                if ((a.isTrigger || b.isTrigger) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    SendBoth(a, b, "OnTriggerExit");
                }
            }
            touching = now;
        }

        static bool Moves(Collider collider) => collider is CharacterController || collider.attachedRigidbody != null;

        static void SendBoth(Collider a, Collider b, string message)
        {
            Host.Send(a.gameObject, message, b);
            Host.Send(b.gameObject, message, a);
        }
    }

    public struct LayerMask
    {
        int mask;

        public static implicit operator int(LayerMask layerMask) => layerMask.mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider collider;

        public Transform transform => collider == null ? null : collider.transform;
    }

    public class Collision
    {
        public Collider collider;

        public Transform transform => collider.transform;
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public Vector3 point;
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Below = 4
    }

    public enum ForceMode
    {
        Impulse = 1
    }

    public class Collider : Component
    {
        public bool isTrigger;

        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
        internal virtual Vector3 Center => transform.position;
        internal virtual Vector3 Half => Vector3.zero;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override Vector3 Center => transform.position + center;
        internal override Vector3 Half => size * 0.5f;
    }

    public sealed class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        internal override Vector3 Half => new Vector3(radius, height / 2f, radius);

        /// <summary>
        /// Stands on the ground plane, and is stopped by a box it runs into unless a loose rigidbody
        /// holds that box, which it then overlaps and can push.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            Vector3 end = start + motion;
            CollisionFlags flags = CollisionFlags.None;
            if (end.y < height / 2f)
            {
                end.y = height / 2f;
                flags = CollisionFlags.Below;
            }
            transform.position = end;
            foreach (Collider other in Physics.Colliders().Where(c => !c.isTrigger && c.gameObject != gameObject && Physics.Overlap(this, c)))
            {
                flags |= CollisionFlags.Sides;
                Host.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = other, point = transform.position });
                Rigidbody body = other.attachedRigidbody;
                if (body == null || body.isKinematic)
                {
                    transform.position = new Vector3(start.x, end.y, start.z);
                }
            }
            velocity = (transform.position - start) / Time.deltaTime;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            return flags;
        }
    }

    public sealed class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;

        /// <summary>
        /// Ignores the position and the mode and adds the force straight to the velocity, with no
        /// mass and no turning, whereas Unity's impulse divides by the mass and adds torque from
        /// the offset.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) => velocity += force;

        internal void Step()
        {
            if (isKinematic)
            {
                return;
            }
            Vector3 next = transform.position + velocity * Time.fixedDeltaTime;
            if (useGravity)
            {
                velocity += Physics.gravity * Time.fixedDeltaTime;
                BoxCollider box = GetComponent<BoxCollider>();
                float bottom = next.y + (box == null ? 0f : box.center.y - box.size.y / 2f);
                if (bottom < 0f)
                {
                    next.y -= bottom;
                    velocity = new Vector3(velocity.x, 0f, velocity.z);
                }
            }
            transform.position = next;
        }
    }
}
