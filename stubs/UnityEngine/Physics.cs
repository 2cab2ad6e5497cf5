// Stand-in for Unity's physics (no Unity here): colliders as world axis-aligned boxes, Physics.Raycast against them, and trigger enter/exit on overlap each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A world axis-aligned box.
    internal struct Bounds
    {
        public Vector3 min, max;
        public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        // Colliders on active live objects.
        internal static Collider[] Live() => Engine.LiveComponents(typeof(Collider)).Cast<Collider>().ToArray();
        internal abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        // The world box around the 8 corners of the local box.
        internal override Bounds bounds
        {
            get
            {
                // A rotated or scaled box is tested as the axis-aligned box around its corners, so
                // raycast hits and trigger overlaps can occur outside the real box, unlike Unity's
                // oriented BoxCollider.
                Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo, c = center, s = size;
                for (int i = 0; i < 8; i++)
                {
                    var p = transform.TransformPoint(new Vector3(c.x + s.x * ((i & 1) - 0.5f), c.y + s.y * ((i >> 1 & 1) - 0.5f), c.z + s.z * ((i >> 2 & 1) - 0.5f)));
                    lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
                    hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
                }
                return new Bounds { min = lo, max = hi };
            }
        }
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => Hits(ray.origin, ray.direction, maxDistance, layerMask).ToArray();

        // Nearest hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = Hits(origin, direction, maxDistance, layerMask).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.collider != null;
        }

        // Boxes along the ray within maxDistance; a ray starting inside a box does not hit it.
        static IEnumerable<RaycastHit> Hits(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            foreach (var c in Collider.Live())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
                Bounds b = c.bounds;
                float tin = float.NegativeInfinity, tout = float.PositiveInfinity;
                for (int a = 0; a < 3; a++)
                {
                    float o = At(origin, a), v = At(d, a), lo = At(b.min, a), hi = At(b.max, a);
                    if (Math.Abs(v) < 1e-9f) { if (o < lo || o > hi) { tin = float.PositiveInfinity; break; } continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    tin = Math.Max(tin, t1);
                    tout = Math.Min(tout, t2);
                }
                if (tin < 0 || tin > tout || tin > maxDistance) continue;
                yield return new RaycastHit { point = origin + d * tin, distance = tin, collider = c };
            }
        }

        static float At(Vector3 v, int a) => a == 0 ? v.x : a == 1 ? v.y : v.z;

        // Pairs (trigger, other) overlapping at the last check.
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        internal static void CheckTriggers()
        {
            var on = Collider.Live();
            var bs = on.Select(c => c.bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            // Any trigger that overlaps a collider on another object fires, with no Rigidbody
            // needed, whereas Unity sends trigger messages only when one collider of the pair has
            // a Rigidbody.
            for (int i = 0; i < on.Length; i++)
                if (on[i].isTrigger)
                    for (int j = 0; j < on.Length; j++)
                        if (on[j].gameObject != on[i].gameObject && !now.Contains((on[j], on[i])) && bs[i].Intersects(bs[j])) now.Add((on[i], on[j]));
            foreach (var p in now) if (!touching.Contains(p)) Both(p, "OnTriggerEnter");
            foreach (var p in touching) if (!now.Contains(p) && p.Item1 && p.Item2) Both(p, "OnTriggerExit");
            touching = now;
        }

        static void Both((Collider a, Collider b) p, string msg) { Send(p.a, p.b, msg); Send(p.b, p.a, msg); }

        static void Send(Collider to, Collider other, string msg)
        {
            if (to && to.gameObject.activeInHierarchy) foreach (var c in to.GetComponents<MonoBehaviour>()) Engine.Send(c, msg, other);
        }
    }
}
