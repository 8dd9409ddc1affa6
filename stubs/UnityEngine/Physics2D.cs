// Stands in for UnityEngine's 2D physics: colliders as axis-aligned boxes (BoxCollider2D size/offset scaled by the
// transform; others by their bounds), Rigidbody2D velocity / gravity integrated in fixed steps (no collision response), Physics2D.Raycast / BoxCast (nearest hit,
// layer mask) and OnTriggerEnter2D / Stay / Exit for collider pairs where one side has a Rigidbody2D.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f, mass = 1f, drag, angularDrag = 0.05f;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public bool simulated = true, freezeRotation;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public float rotation { get => transform.eulerAngles.z; set => transform.eulerAngles = new Vector3(0, 0, value); }
        public void MovePosition(Vector2 p) => position = p;
        public void MoveRotation(float angle) => rotation = angle;
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        /// <summary>
        /// Force mode changes velocity at once by force times fixedDeltaTime over mass; in Unity a
        /// force is accumulated and only changes velocity during the next physics step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.fixedDeltaTime / mass; }
        /// <summary>
        /// Sleep and WakeUp do nothing here, while in Unity a sleeping body is left out of
        /// simulation until it is woken.
        /// </summary>
        public void Sleep() { }
        public void WakeUp() { }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public bool usedByEffector;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        /// <summary>World box; empty when the collider is disabled or its object inactive (as Unity).</summary>
        public Bounds bounds => enabled && gameObject.activeInHierarchy ? LocalBox() : new Bounds(Vector3.zero, Vector3.zero);
        /// <summary>
        /// Colliders without their own override give a zero-size box at the offset point, whereas
        /// Unity's bounds cover the collider's actual shape.
        /// </summary>
        internal virtual Bounds LocalBox()
        {
            var t = transform; var s = t.lossyScale;
            return new Bounds(t.position + Vector3.Scale((Vector3)offset, s), Vector3.zero);
        }
        /// <summary>
        /// The point is tested against the axis-aligned bounds, so a turned box or a circle reports
        /// hits in its corners, where Unity tests the collider's real shape.
        /// </summary>
        public bool OverlapPoint(Vector2 point) { var b = bounds; return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public float edgeRadius;
        internal override Bounds LocalBox()
        {
            var t = transform; var s = t.lossyScale; var q = t.rotation;
            var c = t.position + q * Vector3.Scale((Vector3)offset, s);
            float hw = Math.Abs(size.x * s.x) * 0.5f + edgeRadius, hh = Math.Abs(size.y * s.y) * 0.5f + edgeRadius;
            // axis-aligned box around the turned box, from the rotation matrix's 2D part
            float r00 = 1f - 2f * (q.y * q.y + q.z * q.z), r01 = 2f * (q.x * q.y - q.w * q.z);
            float r10 = 2f * (q.x * q.y + q.w * q.z), r11 = 1f - 2f * (q.x * q.x + q.z * q.z);
            float ex = Math.Abs(r00) * hw + Math.Abs(r01) * hh, ey = Math.Abs(r10) * hw + Math.Abs(r11) * hh;
            return new Bounds(new Vector3(c.x, c.y, t.position.z), new Vector3(2f * ex, 2f * ey, 0f));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Bounds LocalBox()
        {
            var t = transform; var s = t.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return new Bounds(t.position + Vector3.Scale((Vector3)offset, s), new Vector3(2 * r, 2 * r, 0f));
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        /// <summary>Default shape: a 1 x 1 square.</summary>
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        /// <summary>
        /// Only one path exists: GetPath and SetPath ignore index, whereas Unity supports several
        /// paths and rejects an index outside pathCount.
        /// </summary>
        public int pathCount => 1;
        public Vector2[] GetPath(int index) => points;
        public void SetPath(int index, Vector2[] points) { this.points = points; }
        internal override Bounds LocalBox()
        {
            var t = transform;
            if (points == null || points.Length == 0) return new Bounds(t.position, Vector3.zero);
            var b = new Bounds(t.TransformPoint((Vector3)(points[0] + offset)), Vector3.zero);
            foreach (var p in points) b.Encapsulate(t.TransformPoint((Vector3)(p + offset)));
            b.center = new Vector3(b.center.x, b.center.y, t.position.z);
            b.size = new Vector3(b.size.x, b.size.y, 0f);
            return b;
        }
    }

    public struct RaycastHit2D
    {
        internal Collider2D m_Collider;
        public Vector2 point, normal, centroid;
        public float distance, fraction;
        public Collider2D collider => m_Collider;
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
        public Rigidbody2D rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.m_Collider != null;
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;
        public static bool queriesHitTriggers = true;
        public static bool queriesStartInColliders = true;
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => Cast(origin, Vector2.zero, direction, distance, layerMask);
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction) => BoxCast(origin, size, angle, direction, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance) => BoxCast(origin, size, angle, direction, distance, DefaultRaycastLayers);
        /// <summary>The cast box is turned by angle and swept as its axis-aligned bounding box.</summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            float a = angle * Mathf.Deg2Rad, ca = Math.Abs((float)Math.Cos(a)), sa = Math.Abs((float)Math.Sin(a));
            var half = new Vector2(Math.Abs(size.x) * ca + Math.Abs(size.y) * sa, Math.Abs(size.x) * sa + Math.Abs(size.y) * ca) * 0.5f;
            return Cast(origin, half, direction, distance, layerMask);
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => CastAll(origin, Vector2.zero, direction, distance, layerMask).ToArray();
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            foreach (var c in Colliders()) if ((layerMask & (1 << c.gameObject.layer)) != 0 && (queriesHitTriggers || !c.isTrigger) && c.OverlapPoint(point)) return c;
            return null;
        }

        static RaycastHit2D Cast(Vector2 origin, Vector2 half, Vector2 direction, float distance, int layerMask)
        {
            var all = CastAll(origin, half, direction, distance, layerMask);
            return all.Count > 0 ? all[0] : default;
        }

        static List<RaycastHit2D> CastAll(Vector2 origin, Vector2 half, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            var dir = direction.normalized;
            if (float.IsNaN(distance) || distance < 0f) distance = 0f;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (!queriesHitTriggers && c.isTrigger)) continue;
                // Every collider is cast against as its axis-aligned box, so hits on circles,
                // polygons and turned boxes differ from Unity, which sweeps against the real
                // shapes.
                var b = c.LocalBox();
                Vector2 min = new Vector2(b.min.x - half.x, b.min.y - half.y), max = new Vector2(b.max.x + half.x, b.max.y + half.y);
                if (Slab(origin, dir, min, max, out float t, out Vector2 n) && t <= distance)
                {
                    if (t == 0f && !queriesStartInColliders) continue;
                    var p = origin + dir * t;
                    if (half != Vector2.zero) p = new Vector2(Mathf.Clamp(p.x - n.x * half.x, b.min.x, b.max.x), Mathf.Clamp(p.y - n.y * half.y, b.min.y, b.max.y));
                    hits.Add(new RaycastHit2D { m_Collider = c, point = p, normal = n, centroid = origin + dir * t, distance = t, fraction = float.IsInfinity(distance) ? 0f : (distance > 0 ? t / distance : 0f) });
                }
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits;
        }

        /// <summary>Ray vs box: entry distance (0 when starting inside) and the face normal.</summary>
        static bool Slab(Vector2 o, Vector2 d, Vector2 min, Vector2 max, out float tEnter, out Vector2 normal)
        {
            tEnter = 0f; normal = -d;
            float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
            Vector2 n0 = Vector2.zero;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = i == 0 ? min.x : min.y, hi = i == 0 ? max.x : max.y;
                if (Math.Abs(di) < 1e-12f) { if (oi < lo || oi > hi) return false; continue; }
                float a = (lo - oi) / di, b = (hi - oi) / di;
                Vector2 na = i == 0 ? new Vector2(-1, 0) : new Vector2(0, -1);
                if (a > b) { (a, b) = (b, a); na = -na; }
                if (a > t0) { t0 = a; n0 = na; }
                if (b < t1) t1 = b;
                if (t0 > t1) return false;
            }
            if (t1 < 0f) return false;
            if (t0 < 0f) { tEnter = 0f; normal = -d; } else { tEnter = t0; normal = n0; }
            return true;
        }

        static readonly List<Collider2D> s_All = new List<Collider2D>();
        static readonly List<Rigidbody2D> s_Bodies = new List<Rigidbody2D>();
        internal static void Register(Component c)
        {
            if (c is Collider2D col) s_All.Add(col);
            else if (c is Rigidbody2D rb) s_Bodies.Add(rb);
        }

        /// <summary>Enabled colliders on active scene objects, in creation order.</summary>
        internal static List<Collider2D> Colliders()
        {
            s_All.RemoveAll(c => c.m_Destroyed);
            var l = new List<Collider2D>(s_All.Count);
            foreach (var c in s_All) if (c.m_Enabled && c.m_GameObject.activeInHierarchy && !c.m_GameObject.IsAsset) l.Add(c);
            return l;
        }

        /// <summary>One fixed step: Dynamic bodies take gravity (gravity * gravityScale) and drag; Dynamic and Kinematic
        /// bodies move their transform by velocity and turn by angularVelocity. There is no collision response.</summary>
        internal static void Simulate(float dt)
        {
            s_Bodies.RemoveAll(b => b.m_Destroyed);
            foreach (var rb in s_Bodies.ToArray())
            {
                if (rb.m_Destroyed || !rb.simulated || rb.bodyType == RigidbodyType2D.Static || !rb.m_GameObject.activeInHierarchy || rb.m_GameObject.IsAsset) continue;
                if (rb.bodyType == RigidbodyType2D.Dynamic)
                {
                    rb.velocity += gravity * rb.gravityScale * dt;
                    if (rb.drag > 0f) rb.velocity *= 1f / (1f + rb.drag * dt);
                }
                if (rb.velocity != Vector2.zero)
                {
                    var t = rb.transform; var p = t.position;
                    t.position = new Vector3(p.x + rb.velocity.x * dt, p.y + rb.velocity.y * dt, p.z);
                }
                if (rb.angularVelocity != 0f && !rb.freezeRotation) rb.transform.rotation = Quaternion.Euler(0, 0, rb.transform.eulerAngles.z + rb.angularVelocity * dt);
            }
        }

        // ------------------------------------------------------------ triggers
        static HashSet<(Collider2D, Collider2D)> s_Touching = new HashSet<(Collider2D, Collider2D)>();
        internal static void ResetState() { s_Touching.Clear(); s_All.Clear(); s_Bodies.Clear(); }

        internal static void StepTriggers()
        {
            var cols = Colliders();
            int n = cols.Count;
            var minX = new float[n]; var maxX = new float[n]; var minY = new float[n]; var maxY = new float[n];
            var bodies = new Rigidbody2D[n];
            var order = new int[n];
            for (int i = 0; i < n; i++)
            {
                var b = cols[i].LocalBox(); var lo = b.min; var hi = b.max;
                minX[i] = lo.x; maxX[i] = hi.x; minY[i] = lo.y; maxY[i] = hi.y;
                bodies[i] = Body(cols[i]); order[i] = i;
            }
            Array.Sort(order, (x, y) => minX[x].CompareTo(minX[y]));
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int oi = 0; oi < n; oi++)
            {
                int i = order[oi];
                for (int oj = oi + 1; oj < n; oj++)
                {
                    int j = order[oj];
                    if (minX[j] >= maxX[i]) break;
                    // No isTrigger check is made, so two solid colliders that overlap also get
                    // OnTriggerEnter2D/Stay/Exit here; Unity sends trigger messages only when at
                    // least one of the pair is a trigger, and OnCollision messages otherwise.
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (bodies[i] != null && (object)bodies[i] == bodies[j]) continue;
                    if (cols[i].m_GameObject == cols[j].m_GameObject) continue;
                    // Overlap is strict on the axis-aligned boxes, so boxes that only touch at an
                    // edge do not count, and turned or round shapes count wherever their boxes
                    // overlap.
                    if (minY[i] < maxY[j] && minY[j] < maxY[i])
                        now.Add(cols[i].GetInstanceID() < cols[j].GetInstanceID() ? (cols[i], cols[j]) : (cols[j], cols[i]));
                }
            }
            var before = s_Touching;
            s_Touching = now;
            foreach (var p in now)
            {
                if (p.Item1.m_Destroyed || p.Item2.m_Destroyed) continue;
                string msg = before.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(p.Item1, p.Item2, msg);
                if (!p.Item1.m_Destroyed && !p.Item2.m_Destroyed) Send(p.Item2, p.Item1, msg);
            }
            foreach (var p in before)
            {
                if (now.Contains(p) || p.Item1.m_Destroyed || p.Item2.m_Destroyed) continue;
                Send(p.Item1, p.Item2, "OnTriggerExit2D");
                if (!p.Item1.m_Destroyed && !p.Item2.m_Destroyed) Send(p.Item2, p.Item1, "OnTriggerExit2D");
            }
        }

        static Rigidbody2D Body(Collider2D c)
        {
            for (var t = c.transform; t != null; t = t.m_Parent)
                foreach (var comp in t.m_GameObject.m_Components) if (comp is Rigidbody2D rb && !rb.m_Destroyed && rb.simulated) return rb;
            return null;
        }

        static void Send(Collider2D to, Collider2D other, string msg)
        {
            var go = to.m_GameObject;
            Deliver(go, other, msg);
            var rb = Body(to);
            if (rb != null && rb.m_GameObject != go) Deliver(rb.m_GameObject, other, msg);
        }
        static void Deliver(GameObject go, Collider2D other, string msg)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken) EngineHost.Call(mb, msg, other);
        }
    }
}
