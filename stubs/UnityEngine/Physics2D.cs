// Stand-in for the Unity 2D physics: Rigidbody2D, box/circle colliders, trigger and collision messages, Raycast.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        /// <summary>
        /// A kinematic body's velocity changes here too, unlike Unity, where forces have no effect
        /// on kinematic bodies.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) =>
            velocity += force * ((mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f) / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal Vector2 center, half;   // world box of this step (circles: half.x = radius)
        internal virtual bool circle => false;
        internal virtual void Measure() { }
        protected Vector2 Scale => new Vector2(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
        /// <summary>
        /// Only position, offset and scale are used, so rotation is ignored and boxes stay
        /// axis-aligned, unlike Unity's colliders, which turn with the transform.
        /// </summary>
        protected void Place() { var s = transform.lossyScale; center = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override void Measure() { Place(); half = new Vector2(size.x * Scale.x / 2, size.y * Scale.y / 2); }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override bool circle => true;
        internal override void Measure() { Place(); half = new Vector2(radius * Mathf.Max(Scale.x, Scale.y), 0); }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
        public Rigidbody2D rigidbody => collider ? collider.attachedRigidbody : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders()
        {
            var list = Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            foreach (var c in list) c.Measure();
            return list;
        }

        static bool Overlap(Collider2D a, Collider2D b, float slop)
        {
            if (a.circle && b.circle) return (a.center - b.center).magnitude <= a.half.x + b.half.x + slop;
            if (a.circle || b.circle)
            {
                var (c, box) = a.circle ? (a, b) : (b, a);
                var near = new Vector2(Mathf.Clamp(c.center.x, box.center.x - box.half.x, box.center.x + box.half.x),
                                       Mathf.Clamp(c.center.y, box.center.y - box.half.y, box.center.y + box.half.y));
                return (c.center - near).magnitude <= c.half.x + slop;
            }
            return Mathf.Abs(a.center.x - b.center.x) <= a.half.x + b.half.x + slop && Mathf.Abs(a.center.y - b.center.y) <= a.half.y + b.half.y + slop;
        }
        static float Bottom(Collider2D c) => c.center.y - (c.circle ? c.half.x : c.half.y);
        static float Top(Collider2D c) => c.center.y + (c.circle ? c.half.x : c.half.y);

        // One fixed step: move the bodies, land them on static solid colliders below, then send the contact messages.
        internal static void Step()
        {
            // Unity runs a full solver. This step only drops bodies onto static colliders, stops
            // them at walls and splits side-by-side bodies apart. There is no bounce, friction,
            // mass response or rotation, and gravity is a fixed -9.81 scaled per body.
            float dt = Time.fixedDeltaTime;
            var bodies = Engine.Live().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
            foreach (var b in bodies)
            {
                if (!b.isKinematic) b.velocity += new Vector2(0, -9.81f * b.gravityScale * dt);
                b.transform.position += (Vector3)(b.velocity * dt);
            }
            var cols = Colliders();
            var rb = cols.ToDictionary(c => c, c => c.attachedRigidbody);
            foreach (var a in cols)
            {
                var body = rb[a];
                if (a.isTrigger || body == null || body.isKinematic || body.velocity.y > 0 || body.gameObject != a.gameObject) continue;
                foreach (var g in cols)
                {
                    if (g.isTrigger || rb[g] != null || !Overlap(a, g, 0f) || Top(g) > a.center.y || Top(g) - Bottom(a) <= 0) continue;   // static ground only
                    float up = Top(g) - Bottom(a);
                    body.transform.position += new Vector3(0, up, 0);
                    body.velocity = new Vector2(body.velocity.x, 0);
                    foreach (var c in cols) if (rb[c] == body) c.Measure();
                }
            }
            // A static solid collider rising above a body's centre (a wall) stops it sideways; two bodies' own
            // solid colliders side by side push each other apart.
            foreach (var a in cols)
            {
                var body = rb[a];
                if (a.isTrigger || body == null || body.isKinematic || body.gameObject != a.gameObject) continue;
                foreach (var g in cols)
                {
                    bool wall = rb[g] == null;
                    if (g.isTrigger || (!wall && (rb[g] == body || rb[g].gameObject != g.gameObject)) || !Overlap(a, g, 0f) || Top(g) <= a.center.y) continue;
                    float dx = a.center.x < g.center.x ? g.center.x - g.half.x - (a.center.x + a.half.x) : g.center.x + g.half.x - (a.center.x - a.half.x);
                    if (Mathf.Abs(dx) >= Mathf.Min(Top(a), Top(g)) - Mathf.Max(Bottom(a), Bottom(g))) continue;   // deeper across than down
                    body.transform.position += new Vector3(wall ? dx : dx / 2, 0, 0);
                    if (wall) body.velocity = new Vector2(0, body.velocity.y);
                    foreach (var c in cols) if (rb[c] == body) c.Measure();
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = rb[a], rbb = rb[b];
                    if (ra == rbb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? ra == null && rbb == null : (ra == null || ra.isKinematic) && (rbb == null || rbb.isKinematic)) continue;
                    if (Overlap(a, b, 1e-4f)) now.Add((a, b));
                }
            foreach (var p in now)
            {
                bool stay = contacts.Contains(p), trig = p.Item1.isTrigger || p.Item2.isTrigger;
                string msg = (trig ? "OnTrigger" : "OnCollision") + (stay ? "Stay2D" : "Enter2D");
                Send(p.Item1, p.Item2, msg, trig, rb);
                Send(p.Item2, p.Item1, msg, trig, rb);
            }
            foreach (var p in contacts)
            {
                if (now.Contains(p) || !p.Item1 || !p.Item2 || !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy) continue;
                bool trig = p.Item1.isTrigger || p.Item2.isTrigger;
                Send(p.Item1, p.Item2, trig ? "OnTriggerExit2D" : "OnCollisionExit2D", trig, rb);
                Send(p.Item2, p.Item1, trig ? "OnTriggerExit2D" : "OnCollisionExit2D", trig, rb);
            }
            contacts = now;
        }

        // To the scripts on the collider's object and on its rigidbody's object.
        static void Send(Collider2D self, Collider2D other, string msg, bool trigger, Dictionary<Collider2D, Rigidbody2D> rb)
        {
            if (!self || !other) return;
            object arg = trigger ? other : (object)new Collision2D { collider = other, otherCollider = self };
            var targets = new List<GameObject> { self.gameObject };
            if (rb.TryGetValue(self, out var body) && body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (var g in targets)
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                    if (mb.awoken && !mb.destroyed && g.activeInHierarchy) Engine.Call(mb, msg, arg, 1);
        }

        /// <summary>
        /// Every layer is tested here, unlike Unity's OverlapPointAll, whose default mask leaves
        /// out the Ignore Raycast layer.
        /// </summary>
        public static Collider2D[] OverlapPointAll(Vector2 point) =>
            Colliders().Where(c => c.circle ? (point - c.center).magnitude <= c.half.x
                : Mathf.Abs(point.x - c.center.x) <= c.half.x && Mathf.Abs(point.y - c.center.y) <= c.half.y).ToArray();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var d = ((Vector3)direction).normalized;
            var best = new RaycastHit2D();
            float bestT = float.PositiveInfinity;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = c.circle ? HitCircle(origin, d, c) : HitBox(origin, d, c);
                if (t >= 0 && t <= distance && t < bestT)
                {
                    bestT = t;
                    best = new RaycastHit2D { collider = c, distance = t, point = origin + (Vector2)(d * t) };
                }
            }
            return best;
        }
        static float HitBox(Vector2 o, Vector3 d, Collider2D c)
        {
            float tmin = 0, tmax = float.PositiveInfinity;
            for (int k = 0; k < 2; k++)
            {
                float oo = k == 0 ? o.x : o.y, dd = k == 0 ? d.x : d.y, lo = (k == 0 ? c.center.x - c.half.x : c.center.y - c.half.y), hi = lo + 2 * (k == 0 ? c.half.x : c.half.y);
                if (Mathf.Abs(dd) < 1e-8f) { if (oo < lo || oo > hi) return -1; continue; }
                float t1 = (lo - oo) / dd, t2 = (hi - oo) / dd;
                tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
                tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
            }
            return tmin <= tmax ? tmin : -1;
        }
        static float HitCircle(Vector2 o, Vector3 d, Collider2D c)
        {
            Vector2 m = o - c.center;
            float r = c.half.x, b = m.x * d.x + m.y * d.y, q = m.x * m.x + m.y * m.y - r * r;
            if (q <= 0) return 0;
            float disc = b * b - q;
            return b > 0 || disc < 0 ? -1 : -b - (float)System.Math.Sqrt(disc);
        }

        internal static void Clear() => contacts.Clear();
    }
}
