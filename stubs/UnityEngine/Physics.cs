// Stand-in for Unity's physics (no Unity here): colliders as world axis-aligned boxes, Physics.Raycast against them, and trigger enter/exit on overlap each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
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
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider ? collider.transform : null;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        // Enabled colliders on active live objects.
        internal static Collider[] Live() => Engine.LiveComponents(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToArray();
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        // The world box around the 8 corners of a local box.
        internal Bounds World(Vector3 c, Vector3 s)
        {
            Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
            for (int i = 0; i < 8; i++)
            {
                var p = transform.TransformPoint(new Vector3(c.x + s.x * ((i & 1) - 0.5f), c.y + s.y * ((i >> 1 & 1) - 0.5f), c.z + s.z * ((i >> 2 & 1) - 0.5f)));
                lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
                hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
            }
            return new Bounds((lo + hi) * 0.5f, hi - lo);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds => World(center, size);
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Hits(ray.origin, ray.direction, maxDistance, layerMask).ToArray();

        // Nearest hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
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
                float tin = float.NegativeInfinity, tout = float.PositiveInfinity; int axis = 0;
                for (int a = 0; a < 3; a++)
                {
                    float o = At(origin, a), v = At(d, a), lo = At(b.min, a), hi = At(b.max, a);
                    if (Math.Abs(v) < 1e-9f) { if (o < lo || o > hi) { tin = float.PositiveInfinity; break; } continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tin) { tin = t1; axis = a; }
                    tout = Math.Min(tout, t2);
                }
                if (tin < 0 || tin > tout || tin > maxDistance) continue;
                float sg = -Math.Sign(At(d, axis));
                yield return new RaycastHit { point = origin + d * tin, normal = new Vector3(axis == 0 ? sg : 0, axis == 1 ? sg : 0, axis == 2 ? sg : 0), distance = tin, collider = c };
            }
        }

        static float At(Vector3 v, int a) => a == 0 ? v.x : a == 1 ? v.y : v.z;

        // Pairs (trigger, other) overlapping at the last check.
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); Engine.PreUpdate -= CheckTriggers; Engine.PreUpdate += CheckTriggers; }

        internal static void CheckTriggers()
        {
            var on = Collider.Live();
            var bs = on.Select(c => c.bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < on.Length; i++)
                if (on[i].isTrigger)
                    for (int j = 0; j < on.Length; j++)
                        if (on[j].gameObject != on[i].gameObject && !now.Contains((on[j], on[i])) && bs[i].Intersects(bs[j])) now.Add((on[i], on[j]));
            foreach (var p in now) if (!touching.Contains(p)) Both(p, "OnTriggerEnter");
            foreach (var p in touching) if (!now.Contains(p) && p.Item1 && p.Item2) Both(p, "OnTriggerExit");
            touching = now;
        }

        static void Both((Collider a, Collider b) p, string msg) { Send(p.a, p.b, msg); Send(p.b, p.a, msg); }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static void Send(Collider to, Collider other, string msg)
        {
            if (!to || !to.gameObject.activeInHierarchy) return;
            foreach (var c in to.GetComponents<MonoBehaviour>())
            {
                var k = (c.GetType(), msg);
                if (!methods.TryGetValue(k, out var m))
                    for (var ty = k.Item1; ty != null && m == null; ty = ty.BaseType)
                        methods[k] = m = ty.GetMethod(msg, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new[] { typeof(Collider) }, null);
                try { m?.Invoke(c, new object[] { other }); }
                catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
            }
        }
    }
}
