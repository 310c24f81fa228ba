// Stand-in for Unity's 2D physics, kept plain: axis-aligned boxes and circles, gravity, pushing
// dynamic bodies out of colliders that have no dynamic body, trigger and collision messages, and
// the OverlapCircle / OverlapBox / Raycast queries. Written from the game's calls and Unity's
// documented behaviour; nothing here is Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        internal Vector2? pendingMove;
        Vector2 force;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        /// <summary>
        /// angularVelocity and freezeRotation are stored, but Integrate never reads them, so a body
        /// here never turns, unlike in Unity.
        /// </summary>
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool simulated = true;
        public bool freezeRotation;
        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
        public void MovePosition(Vector2 position) => pendingMove = position;
        public void AddForce(Vector2 f) => AddForce(f, ForceMode2D.Force);
        public void AddForce(Vector2 f, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }
        internal bool Live => !destroyed && simulated && gameObject.activeInHierarchy;
        internal void Integrate(float dt)
        {
            if (pendingMove.HasValue) { position = pendingMove.Value; pendingMove = null; }
            else if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
                position += velocity * dt;
            }
            else if (bodyType == RigidbodyType2D.Kinematic) position += velocity * dt;
            force = Vector2.zero;
        }
        protected internal override void OnAddedInternal() => Physics2D.bodies.Add(this);
        protected internal override void CopyInternal(Component source, Func<object, object> remap) { pendingMove = null; force = Vector2.zero; }
        protected internal override void OnDestroyInternal() => Physics2D.bodies.Remove(this);
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
        internal Vector2 Center
        {
            get { Vector3 s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
        }
        internal abstract Vector2 HalfExtents { get; }
        internal abstract Vector2 Closest(Vector2 p);
        /// <summary>The point of this collider nearest to position (position itself when inside).</summary>
        public Vector2 ClosestPoint(Vector2 position) => Closest(position);
        protected internal override void OnAddedInternal() => Physics2D.colliders.Add(this);
        protected internal override void OnDestroyInternal() => Physics2D.colliders.Remove(this);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// Only the scale is used, so a box stays axis-aligned when its transform is rotated,
        /// unlike Unity, which turns a BoxCollider2D with its transform.
        /// </summary>
        internal override Vector2 HalfExtents
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) * 0.5f; }
        }
        internal override Vector2 Closest(Vector2 p)
        {
            Vector2 c = Center, h = HalfExtents;
            return new Vector2(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        internal override Vector2 HalfExtents => new Vector2(WorldRadius, WorldRadius);
        internal override Vector2 Closest(Vector2 p)
        {
            Vector2 c = Center, d = p - c;
            float r = WorldRadius;
            return d.magnitude <= r ? p : c + d.normalized * r;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public Rigidbody2D otherRigidbody => otherCollider.attachedRigidbody;
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
        public Transform transform => gameObject.transform;
        public Vector2 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int AllLayers = -1;
        public const int DefaultRaycastLayers = -5;
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        const float Skin = 0.005f;

        internal static void ResetAll() { bodies.Clear(); colliders.Clear(); contacts.Clear(); gravity = new Vector2(0f, -9.81f); }

        static bool Dynamic(Rigidbody2D b) => b != null && b.bodyType == RigidbodyType2D.Dynamic && b.Live;

        /// <summary>Penetration vector that moves a out of b, or null when they do not overlap by more than slack.</summary>
        static Vector2? Penetration(Collider2D a, Collider2D b, float slack)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                Vector2 d = ca.Center - cb.Center;
                float depth = ca.WorldRadius + cb.WorldRadius - d.magnitude;
                if (depth <= -slack) return null;
                return (d.sqrMagnitude > 1e-12f ? d.normalized : Vector2.up) * Mathf.Max(depth, 0f);
            }
            if (a is CircleCollider2D circle && !(b is CircleCollider2D))
            {
                Vector2 c = circle.Center, p = b.Closest(c), d = c - p;
                if (d.sqrMagnitude > 1e-12f)
                {
                    float depth = circle.WorldRadius - d.magnitude;
                    return depth <= -slack ? (Vector2?)null : d.normalized * Mathf.Max(depth, 0f);
                }
            }
            if (b is CircleCollider2D && !(a is CircleCollider2D)) { var v = Penetration(b, a, slack); return v.HasValue ? -v.Value : (Vector2?)null; }
            Vector2 ac = a.Center, ah = a.HalfExtents, bc = b.Center, bh = b.HalfExtents;
            float ox = ah.x + bh.x - Mathf.Abs(ac.x - bc.x), oy = ah.y + bh.y - Mathf.Abs(ac.y - bc.y);
            if (ox <= -slack || oy <= -slack) return null;
            if (ox < oy) return new Vector2(ac.x >= bc.x ? Mathf.Max(ox, 0f) : -Mathf.Max(ox, 0f), 0f);
            return new Vector2(0f, ac.y >= bc.y ? Mathf.Max(oy, 0f) : -Mathf.Max(oy, 0f));
        }

        internal static void Step(float dt)
        {
            foreach (var b in bodies.ToArray()) if (b.Live) b.Integrate(dt);
            var live = colliders.Where(c => c.Live).ToArray();
            for (int pass = 0; pass < 2; pass++)
                foreach (var a in live)
                {
                    var body = a.attachedRigidbody;
                    if (a.isTrigger || !Dynamic(body)) continue;
                    foreach (var b in live)
                    {
                        if (b == a || b.isTrigger) continue;
                        var other = b.attachedRigidbody;
                        // Only a dynamic body is pushed, and only out of colliders that have no
                        // dynamic body, so two dynamic bodies pass through each other here, unlike
                        // in Unity, which separates them. They still get collision messages from
                        // the contact pass below. The velocity into the surface is zeroed with no
                        // friction or bounce, while Unity's default material has friction.
                        if (other == body || Dynamic(other)) continue;
                        var pen = Penetration(a, b, 0f);
                        if (!pen.HasValue || pen.Value.sqrMagnitude < 1e-12f) continue;
                        body.position += pen.Value;
                        Vector2 n = pen.Value.normalized;
                        float vn = Vector2.Dot(body.velocity, n);
                        if (vn < 0f) body.velocity -= n * vn;
                    }
                }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra != null && ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !Dynamic(ra) && !Dynamic(rb)) continue;
                    if (Penetration(a, b, trigger ? 0f : Skin).HasValue) now.Add((a, b));
                }
            foreach (var pair in now) if (pair.Item1.Live && pair.Item2.Live) Notify(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in contacts) if (!now.Contains(pair)) Notify(pair, "Exit");
            contacts = now;
        }

        static void Notify((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Send(pair.a, pair.b, phase, trigger);
            Send(pair.b, pair.a, phase, trigger);
        }
        static void Send(Collider2D self, Collider2D other, string phase, bool trigger)
        {
            if (self.destroyed) return;
            object arg = trigger ? (object)other : new Collision2D
            {
                collider = other, otherCollider = self,
                relativeVelocity = (other.attachedRigidbody?.velocity ?? Vector2.zero) - (self.attachedRigidbody?.velocity ?? Vector2.zero)
            };
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            if (self.gameObject.activeInHierarchy) Host.Deliver(self.gameObject, method, arg, true);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject && body.gameObject.activeInHierarchy)
                Host.Deliver(body.gameObject, method, arg, true);
        }

        static IEnumerable<Collider2D> Query(int layerMask)
            => colliders.Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();

        static bool CircleHits(Collider2D c, Vector2 point, float radius) => (c.Closest(point) - point).magnitude <= radius;

        public static Collider2D OverlapCircle(Vector2 point, float radius) => OverlapCircle(point, radius, AllLayers);
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
            => Query(layerMask).FirstOrDefault(c => CircleHits(c, point, radius));
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => OverlapCircleAll(point, radius, AllLayers);
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
            => Query(layerMask).Where(c => CircleHits(c, point, radius)).ToArray();
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle) => OverlapBox(point, size, angle, AllLayers);
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
            => Query(layerMask).FirstOrDefault(c =>
            {
                // The angle is ignored and each collider is tested by its bounding box, so the
                // corner area outside a circle still counts as a hit. Unity rotates the query box
                // by the angle and tests each collider's true shape.
                Vector2 cc = c.Center, h = c.HalfExtents;
                return Mathf.Abs(cc.x - point.x) <= h.x + size.x / 2 && Mathf.Abs(cc.y - point.y) <= h.y + size.y / 2;
            });

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, Mathf.Infinity, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            var best = new RaycastHit2D();
            if (dir == Vector2.zero) return best;
            float bestT = float.MaxValue;
            foreach (var c in Query(layerMask))
            {
                float? t = RayHit(c, origin, dir);
                if (t.HasValue && t.Value <= distance && t.Value < bestT)
                {
                    bestT = t.Value;
                    Vector2 p = origin + dir * t.Value;
                    // The normal points from the collider's center to the hit point, so on a box
                    // it is slanted rather than the face normal Unity returns; for a circle the
                    // two agree.
                    best = new RaycastHit2D { collider = c, point = p, distance = t.Value, normal = (p - c.Center).normalized };
                }
            }
            return best;
        }

        static float? RayHit(Collider2D c, Vector2 o, Vector2 d)
        {
            Vector2 center = c.Center;
            if (c is CircleCollider2D circle)
            {
                Vector2 m = o - center;
                float r = circle.WorldRadius, b = Vector2.Dot(m, d), cc = m.sqrMagnitude - r * r;
                if (cc <= 0f) return 0f;
                float disc = b * b - cc;
                if (b > 0f || disc < 0f) return null;
                return -b - Mathf.Sqrt(disc);
            }
            Vector2 h = c.HalfExtents;
            float tmin = 0f, tmax = float.MaxValue;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
                float lo = (axis == 0 ? center.x - h.x : center.y - h.y), hi = (axis == 0 ? center.x + h.x : center.y + h.y);
                if (Mathf.Abs(da) < 1e-9f) { if (oa < lo || oa > hi) return null; continue; }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return null;
            }
            return tmin;
        }
    }
}
