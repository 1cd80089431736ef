// Stand-in for Unity's physics types (Collider, BoxCollider, CapsuleCollider, Rigidbody, Physics, RaycastHit, Ray, Bounds, Collision, ContactPoint, PhysicMaterial): boxes, rays and overlap messages, no solver.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 o, d;
        public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
        public Vector3 origin { get { return o; } }
        public Vector3 direction { get { return d; } }
        public Vector3 GetPoint(float distance) { return o + d * distance; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Intersects(Bounds b)
        {
            Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }
        // Slab test: distance along a unit direction to where the ray enters the box; false if it
        // misses, or if the origin is inside the box (as in Unity, such a ray does not hit it).
        internal bool RayEnter(Vector3 o, Vector3 d, out float t)
        {
            Vector3 lo = min, hi = max;
            float tn = float.NegativeInfinity, tf = float.PositiveInfinity;
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float l = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, h = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                if (Math.Abs(di) < 1e-12f) { if (oi < l || oi > h) return false; continue; }
                float t1 = (l - oi) / di, t2 = (h - oi) / di;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tn) tn = t1;
                if (t2 < tf) tf = t2;
                if (tn > tf) return false;
            }
            if (tn < 0 || tf < 0) return false;
            t = tn;
            return true;
        }
    }

    public class PhysicMaterial : Object { }

    public class Rigidbody : Component
    {
        public Vector3 velocity; // plain value: nothing integrates it
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public ContactPoint[] contacts { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material;

        // Box in the collider's local space (before scale), turned into a world AABB by the transform.
        internal virtual void LocalBox(out Vector3 center, out Vector3 half) { center = Vector3.zero; half = new Vector3(0.5f, 0.5f, 0.5f); }

        public Bounds bounds
        {
            get
            {
                Vector3 c, h; LocalBox(out c, out h);
                Transform t = transform;
                Vector3 s = t.lossyScale;
                h = new Vector3(Math.Abs(h.x * s.x), Math.Abs(h.y * s.y), Math.Abs(h.z * s.z));
                Quaternion q = t.rotation;
                Vector3 ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
                Vector3 e = new Vector3(
                    Math.Abs(ax.x) * h.x + Math.Abs(ay.x) * h.y + Math.Abs(az.x) * h.z,
                    Math.Abs(ax.y) * h.x + Math.Abs(ay.y) * h.y + Math.Abs(az.y) * h.z,
                    Math.Abs(ax.z) * h.x + Math.Abs(ay.z) * h.y + Math.Abs(az.z) * h.z);
                return new Bounds { center = t.TransformPoint(c), extents = e };
            }
        }

        /// <summary>
        /// Unity tests a ray against the collider's own shape. This stub tests the axis-aligned
        /// world box from bounds, so a ray can hit a rotated box or a capsule in the empty corners
        /// of that box.
        /// </summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            float t;
            if (!enabled || !gameObject.activeInHierarchy || !bounds.RayEnter(ray.origin, ray.direction, out t) || t > maxDistance) return false;
            hitInfo = new RaycastHit { collider = this, point = ray.GetPoint(t), distance = t };
            return true;
        }

        internal bool Live { get { return this != null && enabled && gameObject.activeInHierarchy; } }

        // The Rigidbody on this object or the nearest parent that has one.
        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = size * 0.5f; }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f, height = 2f;
        public int direction = 1; // 0 = x, 1 = y, 2 = z

        internal override void LocalBox(out Vector3 c, out Vector3 half)
        {
            c = center;
            // Unity scales the radius by the larger of the two cross-axis scales; the half length
            // along the axis is never below the radius.
            Vector3 s = transform.lossyScale;
            float sx = Math.Abs(s.x), sy = Math.Abs(s.y), sz = Math.Abs(s.z);
            float cross = direction == 0 ? Math.Max(sy, sz) : direction == 1 ? Math.Max(sx, sz) : Math.Max(sx, sy);
            float along = direction == 0 ? sx : direction == 1 ? sy : sz;
            float r = radius * cross, l = Math.Max(height * along * 0.5f, r);
            // Returned unscaled: bounds multiplies by lossyScale again, so divide it out here.
            float hx = direction == 0 ? l : r, hy = direction == 1 ? l : r, hz = direction == 2 ? l : r;
            half = new Vector3(sx > 0 ? hx / sx : 0, sy > 0 ? hy / sy : 0, sz > 0 ? hz / sz : 0);
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2); // every layer but "Ignore Raycast"

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit h;
                if (c.Raycast(ray, out h, maxDistance) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
            }
            return found;
        }

        // Unordered pair of colliders, compared by reference (destroyed objects must not merge).
        struct Pair : IEquatable<Pair>
        {
            public Collider a, b;
            public bool Equals(Pair o) { return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a)); }
            public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
        }

        // Overlapping pairs from the last step, with whether each was a trigger contact.
        static Dictionary<Pair, bool> touching = new Dictionary<Pair, bool>();
        static List<Pair> order = new List<Pair>();

        static Physics() { Host.onReset += Clear; }
        internal static void Clear() { touching.Clear(); order.Clear(); }

        // The trigger/collision check run after each FixedUpdate step.
        internal static void Step()
        {
            // Unity's solver also pushes solid colliders apart and changes the bodies' motion.
            // This step only compares world boxes once per fixed step, so overlapping non-trigger
            // colliders stay where they are and no velocity changes.
            var all = new List<Collider>();
            var boxes = new List<Bounds>();
            var bodies = new List<Rigidbody>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled) continue;
                all.Add(c); boxes.Add(c.bounds); bodies.Add(c.Body);
            }
            var now = new Dictionary<Pair, bool>();
            var nowOrder = new List<Pair>();
            var contact = new Dictionary<Pair, Vector3>();
            for (int i = 0; i < all.Count; i++)
            {
                if (bodies[i] == null) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    if (i == j || (bodies[j] != null && j < i)) continue; // a pair of two bodies is taken once
                    if (ReferenceEquals(bodies[i], bodies[j]) || ReferenceEquals(all[i].gameObject, all[j].gameObject)) continue;
                    if (!boxes[i].Intersects(boxes[j])) continue;
                    var p = i < j ? new Pair { a = all[i], b = all[j] } : new Pair { a = all[j], b = all[i] };
                    if (now.ContainsKey(p)) continue;
                    now[p] = all[i].isTrigger || all[j].isTrigger;
                    nowOrder.Add(p);
                    // Unity reports the real contact points of a collision. Here OnCollisionEnter
                    // carries one point only, the centre of the two boxes' overlap.
                    Vector3 a0 = boxes[i].min, a1 = boxes[i].max, b0 = boxes[j].min, b1 = boxes[j].max;
                    contact[p] = new Vector3(Math.Max(a0.x, b0.x) + Math.Min(a1.x, b1.x), Math.Max(a0.y, b0.y) + Math.Min(a1.y, b1.y),
                        Math.Max(a0.z, b0.z) + Math.Min(a1.z, b1.z)) * 0.5f; // centre of the overlap box
                }
            }
            // Pairs gone since last step: Exit if both are still live and apart (or the trigger
            // flag changed); dropped silently if a side was destroyed, disabled or deactivated.
            foreach (Pair p in order)
            {
                bool wasTrigger = touching[p], isTrigger;
                bool still = now.TryGetValue(p, out isTrigger);
                if (still && isTrigger == wasTrigger) continue;
                if (!still && (!p.a.Live || !p.b.Live || (p.a.Body == null && p.b.Body == null))) continue;
                Send(p, wasTrigger, wasTrigger ? "OnTriggerExit" : "OnCollisionExit", null);
            }
            // Unity sends OnCollisionStay each step while solid colliders keep touching. Here a
            // lasting non-trigger pair gets only OnCollisionEnter, and OnCollisionExit when it
            // ends.
            foreach (Pair p in nowOrder)
            {
                bool wasTrigger, isTrigger = now[p];
                bool had = touching.TryGetValue(p, out wasTrigger) && wasTrigger == isTrigger;
                if (isTrigger) Send(p, true, had ? "OnTriggerStay" : "OnTriggerEnter", null);
                else if (!had) Send(p, false, "OnCollisionEnter", contact[p]);
            }
            touching = now;
            order = nowOrder;
        }

        static void Send(Pair p, bool trigger, string message, Vector3? point)
        {
            SendOne(p.a, p.b, trigger, message, point);
            SendOne(p.b, p.a, trigger, message, point);
        }

        static void SendOne(Collider to, Collider other, bool trigger, string message, Vector3? point)
        {
            if (to == null || !to.gameObject.activeInHierarchy) return;
            if (trigger) to.gameObject.SendMessage(message, other);
            else to.gameObject.SendMessage(message, new Collision { collider = other, contacts = point.HasValue ? new[] { new ContactPoint { point = point.Value } } : new ContactPoint[0] });
        }
    }
}
