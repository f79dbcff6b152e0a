// Stand-in for Unity's 2D physics (Physics2D): box colliders that turn with their transform's z angle and circle
// colliders, dynamic bodies with gravity resolved against solid colliders, raycasts and circle overlap tests, and
// trigger/collision messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }

        // A box turns by Angle (degrees anticlockwise, its transform's z angle); a circle has none.
        internal Vector2 Center => transform.TransformPoint(offset);
        internal abstract Vector2 Extents { get; }
        internal virtual float Radius => 0;
        internal virtual float Angle => 0;

        static Vector2 Turn(Vector2 v, float degrees)
        {
            float a = degrees * Mathf.Deg2Rad, c = Mathf.Cos(a), s = Mathf.Sin(a);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }

        internal Vector2 ClosestPoint(Vector2 p)
        {
            Vector2 c = Center;
            if (Radius > 0)
            {
                return Vector2.Distance(p, c) <= Radius ? p : c + (p - c).normalized * Radius;
            }
            Vector2 e = Extents, l = Turn(p - c, -Angle);
            return c + Turn(new Vector2(Mathf.Clamp(l.x, -e.x, e.x), Mathf.Clamp(l.y, -e.y, e.y)), Angle);
        }

        // Distance along the unit direction d (within max) at which a ray from o first meets this box, worked out in
        // the box's own frame; 0 if it starts inside, -1 if it misses.
        internal float Cast(Vector2 o, Vector2 d, float max)
        {
            Vector2 e = Extents;
            o = Turn(o - Center, -Angle);
            d = Turn(d, -Angle);
            float t0 = 0, t1 = max;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, ei = i == 0 ? e.x : e.y;
                if (Mathf.Abs(di) < 1e-6f)
                {
                    if (Mathf.Abs(oi) > ei)
                    {
                        return -1;
                    }
                    continue;
                }
                float a = (-ei - oi) / di, b = (ei - oi) / di;
                t0 = Mathf.Max(t0, Mathf.Min(a, b));
                t1 = Mathf.Min(t1, Mathf.Max(a, b));
                if (t0 > t1)
                {
                    return -1;
                }
            }
            return t0;
        }

        internal bool Overlaps(Collider2D o)
        {
            if (Radius > 0 || o.Radius > 0)
            {
                var (circle, other) = Radius > 0 ? (this, o) : (o, this);
                Vector2 c = circle.Center;
                return Vector2.Distance(c, other.ClosestPoint(c)) < circle.Radius;
            }
            return Gap(o, 0);
        }

        // True when the boxes overlap, or come closer than skin, along each box's two axes.
        internal bool Gap(Collider2D o, float skin)
        {
            Vector2 d = Center - o.Center;
            foreach (var u in new[] { Turn(new Vector2(1, 0), Angle), Turn(Vector2.up, Angle), Turn(new Vector2(1, 0), o.Angle), Turn(Vector2.up, o.Angle) })
            {
                if (Mathf.Abs(Vector2.Dot(d, u)) >= Reach(u) + o.Reach(u) + skin)
                {
                    return false;
                }
            }
            return true;
        }

        // Half the length of the box's shadow on the unit axis u.
        float Reach(Vector2 u)
        {
            Vector2 e = Extents, l = Turn(u, -Angle);
            return e.x * Mathf.Abs(l.x) + e.y * Mathf.Abs(l.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y)) / 2;
            }
        }

        internal override float Angle => transform.eulerAngles.z;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        internal override Vector2 Extents => new Vector2(Radius, Radius);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        internal Vector2 Force;

        // Like ForceMode2D.Force on a body of mass 1: the force acts over the next physics step.
        public void AddForce(Vector2 force)
        {
            Force += force;
        }
    }

    // Describes the other party of a contact.
    public class Collision2D
    {
        public Collider2D collider { get; }
        public Rigidbody2D rigidbody { get; }
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
        public Transform transform => gameObject.transform;

        internal Collision2D(Collider2D other)
        {
            collider = other;
            rigidbody = other != null ? other.attachedRigidbody : null;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;

        internal RaycastHit2D(Collider2D c, Vector2 p, float d)
        {
            collider = c;
            point = p;
            distance = d;
        }

        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        const float Skin = 0.01f;
        // Layer collision matrix (project settings, kept across Host.Reset): bit b of _ignore[a] set = layers a and b
        // do not interact.
        static readonly int[] _ignore = new int[32];
        static readonly HashSet<Pair> _triggers = new HashSet<Pair>(), _contacts = new HashSet<Pair>();

        static Physics2D()
        {
            Host.Cleared += () =>
            {
                _triggers.Clear();
                _contacts.Clear();
            };
        }

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            _ignore[layer1] |= 1 << layer2;
            _ignore[layer2] |= 1 << layer1;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            var c = Nearest(layerMask, k => k.Cast(origin, d, distance), out float t);
            return c == null ? default : new RaycastHit2D(c, origin + d * t, t);
        }

        // Only an overlap test of the circle at origin: the game always passes a zero direction.
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            var c = Nearest(layerMask, k =>
            {
                float gap = Vector2.Distance(origin, k.ClosestPoint(origin));
                return gap <= radius ? gap : -1;
            }, out _);
            return c == null ? default : new RaycastHit2D(c, c.ClosestPoint(origin), 0);
        }

        static Collider2D Nearest(int mask, Func<Collider2D, float> test, out float best)
        {
            Collider2D hit = null;
            best = float.MaxValue;
            foreach (var c in Host.Active<Collider2D>())
            {
                if ((mask & 1 << c.gameObject.layer) == 0)
                {
                    continue;
                }
                float t = test(c);
                if (t >= 0 && t < best)
                {
                    best = t;
                    hit = c;
                }
            }
            return hit;
        }

        static bool Collide(Collider2D a, Collider2D b) => (_ignore[a.gameObject.layer] & 1 << b.gameObject.layer) == 0;

        // One physics step on Time.deltaTime (so timeScale 0 freezes it); Host.Frame calls it before Update.
        // Dynamic bodies collide only with colliders that have no dynamic body (ground, walls, platforms, kinematic
        // bodies); dynamic bodies pass through each other. Resolution treats the shapes as unturned boxes (no solid
        // collider in the game turns).
        internal static void Step()
        {
            float dt = Time.deltaTime;
            if (dt <= 0)
            {
                return;
            }
            var all = new List<(Collider2D C, Rigidbody2D Rb, bool Dynamic)>();
            foreach (var c in Host.Active<Collider2D>())
            {
                var rb = c.attachedRigidbody;
                all.Add((c, rb, rb != null && !rb.isKinematic));
            }
            foreach (var rb in Host.Active<Rigidbody2D>().ToList())
            {
                if (rb.isKinematic)
                {
                    continue;
                }
                rb.velocity += (gravity * rb.gravityScale + rb.Force) * dt;
                rb.Force = Vector2.zero;
                rb.transform.position += (Vector3)(rb.velocity * dt);
                foreach (var a in all)
                {
                    if (a.Rb != rb || a.C.isTrigger)
                    {
                        continue;
                    }
                    foreach (var s in all)
                    {
                        if (!s.Dynamic && !s.C.isTrigger && Collide(a.C, s.C))
                        {
                            PushOut(rb, a.C, s.C);
                        }
                    }
                }
            }
            var triggers = new HashSet<Pair>();
            var contacts = new HashSet<Pair>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    var (a, b) = (all[i], all[j]);
                    if (a.Rb != null && a.Rb == b.Rb || !Collide(a.C, b.C))
                    {
                        continue;
                    }
                    if (a.C.isTrigger || b.C.isTrigger)
                    {
                        if ((a.Rb != null || b.Rb != null) && a.C.Overlaps(b.C))
                        {
                            triggers.Add(new Pair(a.C, b.C));
                        }
                    }
                    else if (a.Dynamic != b.Dynamic && a.C.Gap(b.C, Skin))
                    {
                        contacts.Add(new Pair(a.C, b.C));
                    }
                }
            }
            Report(_triggers, triggers, "OnTriggerEnter2D", "OnTriggerExit2D", false);
            Report(_contacts, contacts, "OnCollisionEnter2D", "OnCollisionExit2D", true);
        }

        // Pushes the body out of s along the axis of least penetration and stops its motion into s.
        static void PushOut(Rigidbody2D rb, Collider2D a, Collider2D s)
        {
            Vector2 d = a.Center - s.Center, e = a.Extents + s.Extents, v = rb.velocity;
            float px = e.x - Mathf.Abs(d.x), py = e.y - Mathf.Abs(d.y);
            if (px <= 0 || py <= 0)
            {
                return;
            }
            if (px < py)
            {
                float sx = Mathf.Sign(d.x);
                rb.transform.position += new Vector3(sx * px, 0);
                v.x = v.x * sx < 0 ? 0 : v.x;
            }
            else
            {
                float sy = Mathf.Sign(d.y);
                rb.transform.position += new Vector3(0, sy * py);
                v.y = v.y * sy < 0 ? 0 : v.y;
            }
            rb.velocity = v;
        }

        // Pairs that ended get the exit message (also when a collider was disabled, deactivated or destroyed),
        // new pairs the enter message.
        static void Report(HashSet<Pair> state, HashSet<Pair> now, string enter, string exit, bool collision)
        {
            var ended = state.Where(p => !now.Contains(p)).ToList();
            var begun = now.Where(p => !state.Contains(p)).ToList();
            state.Clear();
            state.UnionWith(now);
            foreach (var p in ended)
            {
                Send(p.A, p.B, exit, collision);
                Send(p.B, p.A, exit, collision);
            }
            foreach (var p in begun)
            {
                Send(p.A, p.B, enter, collision);
                Send(p.B, p.A, enter, collision);
            }
        }

        // Sends to the collider's GameObject and, as Unity does, to its body's GameObject if that is another one.
        static void Send(Collider2D self, Collider2D other, string message, bool collision)
        {
            if (self == null || !self.gameObject.activeInHierarchy)
            {
                return;
            }
            object arg = collision ? new Collision2D(other) : other;
            self.gameObject.SendMessage(message, arg);
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject)
            {
                rb.gameObject.SendMessage(message, arg);
            }
        }

        readonly struct Pair : IEquatable<Pair>
        {
            public readonly Collider2D A, B;

            public Pair(Collider2D a, Collider2D b)
            {
                A = a;
                B = b;
            }

            public bool Equals(Pair p) => ReferenceEquals(A, p.A) && ReferenceEquals(B, p.B) || ReferenceEquals(A, p.B) && ReferenceEquals(B, p.A);
            public override int GetHashCode() => RuntimeHelpers.GetHashCode(A) ^ RuntimeHelpers.GetHashCode(B);
        }
    }
}
