// Stand-in for UnityEngine.Physics2D: a plain box-based simulation run on each fixed step, and ray/box/circle casts.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
        public Transform transform => gameObject.transform;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly Dictionary<Collider2D, int> ids = new Dictionary<Collider2D, int>(ReferenceEqualityComparer.Instance);
        static int nextId;

        // A touching pair as it was found on the last step.
        sealed class Contact
        {
            public Collider2D a, b;
            public Rigidbody2D ra, rb;
            public bool trigger;
        }
        static List<Contact> contacts = new List<Contact>();
        static Dictionary<(int, int, bool), Contact> contactMap = new Dictionary<(int, int, bool), Contact>();

        static Physics2D()
        {
            Engine.FixedTick += Simulate;
            Engine.OnReset += () =>
            {
                bodies.Clear(); colliders.Clear(); ids.Clear(); contacts.Clear(); contactMap.Clear();
                gravity = new Vector2(0f, -9.81f);
            };
        }

        internal static void Register(Rigidbody2D body) { if (!bodies.Contains(body)) bodies.Add(body); }

        internal static void Register(Collider2D collider)
        {
            if (ids.ContainsKey(collider)) return;
            ids[collider] = nextId++;
            colliders.Add(collider);
        }

        static bool Live(Collider2D c)
        {
            if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) return false;
            var rb = c.attachedRigidbody;
            return rb == null || rb.simulated;
        }

        static void Simulate()
        {
            float dt = Time.fixedDeltaTime;
            bodies.RemoveAll(b => b == null);
            colliders.RemoveAll(c => { if (c != null) return false; ids.Remove(c); return true; });

            foreach (var body in bodies.ToArray())
                if (body != null && body.simulated && body.gameObject.activeInHierarchy) body.Integrate(dt);

            var live = colliders.FindAll(Live);
            var rbs = live.ConvertAll(c => c.attachedRigidbody);
            var found = new List<Contact>();
            var foundMap = new Dictionary<(int, int, bool), Contact>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    Rigidbody2D ra = rbs[i], rb = rbs[j];
                    if (ra == null && rb == null || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool dynA = ra != null && ra.IsDynamic, dynB = rb != null && rb.IsDynamic;
                    if (!trigger && !dynA && !dynB) continue;
                    a.Box(out var amin, out var amax);
                    b.Box(out var bmin, out var bmax);
                    if (!Overlaps(amin, amax, bmin, bmax)) continue;
                    if (!trigger)
                    {
                        // Two overlapping dynamic bodies are reported but never pushed apart in
                        // this stub, whereas Unity separates dynamic bodies from each other as
                        // well.
                        if (dynA && !dynB) PushOut(ra, amin, amax, bmin, bmax);
                        else if (dynB && !dynA) PushOut(rb, bmin, bmax, amin, amax);
                    }
                    var key = (ids[a], ids[b], trigger);
                    var contact = new Contact { a = a, b = b, ra = ra, rb = rb, trigger = trigger };
                    found.Add(contact);
                    foundMap[key] = contact;
                }

            // Exits first (pairs gone apart, disabled or destroyed), then Enter or Stay for the pairs now touching.
            var old = contacts;
            var oldMap = contactMap;
            contacts = found;
            contactMap = foundMap;
            foreach (var c in old)
                if (!foundMap.ContainsKey((ids.TryGetValue(c.a, out var x) ? x : -1, ids.TryGetValue(c.b, out var y) ? y : -1, c.trigger)))
                    Send(c, "Exit");
            foreach (var c in found)
                Send(c, oldMap.ContainsKey((ids[c.a], ids[c.b], c.trigger)) ? "Stay" : "Enter");
        }

        static bool Overlaps(Vector2 amin, Vector2 amax, Vector2 bmin, Vector2 bmax) =>
            amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y;

        // Moves a dynamic body out of a solid box and drops its velocity into it: vertically if the body was above or
        // below the box before this step (so it rolls over seams between ground boxes), else sideways if it was beside
        // it, else along the axis of least penetration.
        static void PushOut(Rigidbody2D body, Vector2 min, Vector2 max, Vector2 omin, Vector2 omax)
        {
            float px = Mathf.Min(max.x - omin.x, omax.x - min.x);
            float py = Mathf.Min(max.y - omin.y, omax.y - min.y);
            const float e = 1e-3f;
            Vector2 pmin = min - body.step, pmax = max - body.step;
            bool wasApartY = pmin.y >= omax.y - e || pmax.y <= omin.y + e;
            bool wasApartX = pmin.x >= omax.x - e || pmax.x <= omin.x + e;
            Vector2 normal;
            float depth;
            if (!wasApartY && (wasApartX || px < py)) { normal = new Vector2(min.x + max.x < omin.x + omax.x ? -1f : 1f, 0f); depth = px; }
            else { normal = new Vector2(0f, min.y + max.y < omin.y + omax.y ? -1f : 1f); depth = py; }
            if (body.Frozen(normal.x != 0f ? RigidbodyConstraints2D.FreezePositionX : RigidbodyConstraints2D.FreezePositionY)) return;
            // Only the position and the inward velocity change, whereas Unity would also apply
            // friction and bounciness from physics materials.
            body.transform.position += (Vector3)(normal * depth);
            var v = body.velocity;
            if (normal.x * v.x < 0f) v.x = 0f;
            if (normal.y * v.y < 0f) v.y = 0f;
            body.velocity = v;
        }

        static void Send(Contact c, string phase)
        {
            if (c.trigger)
            {
                Deliver(c.a, "OnTrigger" + phase + "2D", c.b);
                Deliver(c.b, "OnTrigger" + phase + "2D", c.a);
            }
            else
            {
                Deliver(c.a, "OnCollision" + phase + "2D", new Collision2D { collider = c.b, rigidbody = c.rb });
                Deliver(c.b, "OnCollision" + phase + "2D", new Collision2D { collider = c.a, rigidbody = c.ra });
            }
        }

        // To the collider's object, and to its body's object when the collider sits on a child.
        static void Deliver(Collider2D to, string message, object arg)
        {
            if (to == null || !to.gameObject.activeInHierarchy) return;
            var go = to.gameObject;
            var rb = to.attachedRigidbody;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (rb != null && rb.gameObject != go && rb.gameObject.activeInHierarchy)
                rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        // Queries ---------------------------------------------------------------------------------------

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            First(Cast(origin, Vector2.zero, direction, distance, layerMask));

        /// <summary>
        /// The angle is ignored and the box always sweeps axis-aligned, whereas Unity rotates the
        /// box by angle degrees.
        /// </summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            First(Cast(origin, size * 0.5f, direction, distance, layerMask));

        /// <summary>
        /// Sweeps a square with a half side of radius rather than a circle, so it reports hits near
        /// box corners that Unity's circle cast would miss.
        /// </summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Cast(origin, new Vector2(radius, radius), direction, distance, layerMask).ToArray();

        static RaycastHit2D First(List<RaycastHit2D> hits) => hits.Count > 0 ? hits[0] : default;

        // Sweeps a box of the given half size (zero for a ray) from origin along direction and returns the hits by distance.
        static List<RaycastHit2D> Cast(Vector2 origin, Vector2 half, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 dir = direction.sqrMagnitude > 0f ? direction.normalized : Vector2.zero;
            foreach (var c in colliders)
            {
                if (!Live(c) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.Box(out var bmin, out var bmax);
                Vector2 min = bmin - half, max = bmax + half;
                if (Sweep(origin, dir, distance, min, max, out float t, out Vector2 normal))
                {
                    Vector2 at = origin + dir * t;
                    Vector2 point = new Vector2(Mathf.Clamp(at.x, bmin.x, bmax.x), Mathf.Clamp(at.y, bmin.y, bmax.y));
                    hits.Add(new RaycastHit2D { collider = c, point = point, normal = normal, distance = t });
                }
            }
            hits.Sort((p, q) => p.distance.CompareTo(q.distance));
            return hits;
        }

        static bool Sweep(Vector2 o, Vector2 d, float distance, Vector2 min, Vector2 max, out float t, out Vector2 normal)
        {
            t = 0f;
            normal = Vector2.zero;
            if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y)
            {
                // Starting inside: the normal points out of the nearest face.
                float l = o.x - min.x, r = max.x - o.x, b = o.y - min.y, u = max.y - o.y;
                float m = Mathf.Min(Mathf.Min(l, r), Mathf.Min(b, u));
                // For a start inside the box, this stub takes the normal of the nearest face,
                // whereas Unity returns the reverse of the cast direction.
                normal = m == u ? Vector2.up : m == b ? Vector2.down : m == r ? Vector2.right : Vector2.left;
                return true;
            }
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            if (!Slab(o.x, d.x, min.x, max.x, new Vector2(d.x > 0f ? -1f : 1f, 0f), ref enter, ref exit, ref normal)
                || !Slab(o.y, d.y, min.y, max.y, new Vector2(0f, d.y > 0f ? -1f : 1f), ref enter, ref exit, ref normal))
                return false;
            if (enter > exit || enter < 0f || enter > distance) return false;
            t = enter;
            return true;
        }

        // One axis of the ray-box test: narrows [enter, exit] to where the ray is between lo and hi.
        static bool Slab(float o, float d, float lo, float hi, Vector2 face, ref float enter, ref float exit, ref Vector2 normal)
        {
            if (d == 0f) return o >= lo && o <= hi;
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            if (t1 > t2) (t1, t2) = (t2, t1);
            if (t1 > enter) { enter = t1; normal = face; }
            exit = Mathf.Min(exit, t2);
            return true;
        }
    }
}
