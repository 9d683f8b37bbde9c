// Stand-in for the game engine (UnityEngine): plain colliders, character controller, raycasts and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct Ray
    {
        public Vector3 origin;
        Vector3 dir;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 direction { get => dir; set => dir = value.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider { get; internal set; }
        /// <summary>
        /// Gives the collider's own transform; Unity returns the attached Rigidbody's transform
        /// when there is one, and the collider's transform otherwise.
        /// </summary>
        public Transform transform => collider?.transform;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal bool Live => enabled && gameObject != null && gameObject.activeInHierarchy;
        /// <summary>
        /// The base collider is never hit, so only BoxCollider and SphereCollider take part in
        /// casts here; in Unity, capsule and mesh colliders can be hit as well.
        /// </summary>
        internal virtual bool Hit(Vector3 o, Vector3 d, float r, out float t, out Vector3 n) { t = 0; n = default; return false; }
        internal virtual void Aabb(out Vector3 min, out Vector3 max) { min = max = transform.position; }
        internal static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
        internal static float MaxAbs(Vector3 s) => Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override bool Hit(Vector3 o, Vector3 d, float r, out float t, out Vector3 n)
        {
            t = 0; n = default;
            Transform tr = transform; Vector3 s = tr.lossyScale; Quaternion inv = Quaternion.Inverse(tr.rotation);
            if (s.x == 0 || s.y == 0 || s.z == 0) return false;
            Vector3 lo = inv * (o - tr.position), ld = inv * d;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = -1; float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                float sc = At(s, i), p = At(lo, i) / sc - At(center, i), v = At(ld, i) / sc, h = At(size, i) * 0.5f + r / Math.Abs(sc);
                if (Math.Abs(v) < 1e-12f) { if (Math.Abs(p) > h) return false; continue; }
                float t1 = (-h - p) / v, t2 = (h - p) / v;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; axis = i; sign = v > 0 ? -1 : 1; }
                if (t2 < tmax) tmax = t2;
            }
            if (axis < 0 || tmin > tmax || tmin < 0) return false;
            float ns = sign / At(s, axis);
            Vector3 ln = new Vector3(axis == 0 ? ns : 0, axis == 1 ? ns : 0, axis == 2 ? ns : 0);
            t = tmin; n = (tr.rotation * ln).normalized;
            return true;
        }
        internal override void Aabb(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue); max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)));
                min = Vector3.Min(min, p); max = Vector3.Max(max, p);
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal float WorldRadius => radius * MaxAbs(transform.lossyScale);
        internal override bool Hit(Vector3 o, Vector3 d, float r, out float t, out Vector3 n)
        {
            t = 0; n = default;
            Vector3 c = transform.TransformPoint(center), oc = o - c;
            float R = WorldRadius + r, b = Vector3.Dot(oc, d), cc = Vector3.Dot(oc, oc) - R * R, disc = b * b - cc;
            if (cc < 0 || disc < 0) return false;
            t = -b - (float)Math.Sqrt(disc);
            if (t < 0) return false;
            n = (o + d * t - c).normalized;
            return true;
        }
        internal override void Aabb(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center), e = Vector3.one * WorldRadius;
            min = c - e; max = c + e;
        }
    }

    public class CharacterController : Collider
    {
        public float height = 2f, radius = 0.5f, stepOffset = 0.3f;
        public Vector3 center;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        internal override void Aabb(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
            float h = Math.Max(Math.Abs(s.x), Math.Abs(s.z)) * radius;
            Vector3 e = new Vector3(h, Math.Max(height * 0.5f, radius) * Math.Abs(s.y), h);
            min = c - e; max = c + e;
        }
        // Moves by motion; a downward move stops on the top of a non-trigger Box/Sphere collider under the foot, not in its own hierarchy
        // (tops up to max(stepOffset, 0.1) above the foot are stepped onto).
        public void Move(Vector3 motion)
        {
            Transform tr = transform;
            Vector3 from = tr.position, to = from + motion;
            // Only a downward move is tested against colliders, so sideways and upward motion
            // passes straight through them; Unity's Move blocks and slides in every direction and
            // returns CollisionFlags.
            isGrounded = false;
            if (motion.y < 0)
            {
                Aabb(out Vector3 min, out Vector3 max);
                float up = Math.Min((max.y - min.y) * 0.5f, Math.Max(stepOffset, 0.1f));
                Vector3 c = new Vector3((min.x + max.x) * 0.5f + motion.x, min.y + up, (min.z + max.z) * 0.5f + motion.z);
                if (Physics.Cast(c, Vector3.down, 0, out RaycastHit hit, up - motion.y, -1, QueryTriggerInteraction.Ignore, gameObject))
                {
                    to.y = from.y + (hit.point.y - min.y);
                    isGrounded = true;
                }
            }
            velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
            tr.position = to;
        }
    }

    // A marker making its object's colliders report trigger messages; not simulated.
    public class Rigidbody : Component { }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in Runtime.objects)
                if (go != null && go.activeInHierarchy)
                    foreach (Collider c in go.GetComponents<Collider>()) if (c.Live) list.Add(c);
            return list;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Cast(origin, direction, 0, out hitInfo, maxDistance, layerMask, queryTriggerInteraction, null);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Cast(ray.origin, ray.direction, 0, out hitInfo, maxDistance, layerMask, queryTriggerInteraction, null);
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Cast(origin, direction, radius, out hitInfo, maxDistance, layerMask, queryTriggerInteraction, null);

        // Nearest Box/Sphere collider met by the ray (widened by r); colliders that contain the origin are not hit, as in the engine.
        internal static bool Cast(Vector3 o, Vector3 d, float r, out RaycastHit hit, float max, int mask, QueryTriggerInteraction q, GameObject skip)
        {
            hit = default;
            d = d.normalized;
            if (d == Vector3.zero) return false;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                // Character controllers are skipped, unlike in Unity, where raycasts and sphere
                // casts hit a CharacterController's capsule.
                if (c is CharacterController || Under(c.transform, skip) || (mask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.isTrigger && q == QueryTriggerInteraction.Ignore) continue;
                if (c.Hit(o, d, r, out float t, out Vector3 n) && t <= max)
                {
                    max = t; found = true;
                    hit = new RaycastHit { point = o + d * t - n * r, normal = n, distance = t, collider = c };
                }
            }
            return found;
        }

        static bool Under(Transform t, GameObject skip)
        {
            for (; skip != null && t != null; t = t.parent) if (t.gameObject == skip) return true;
            return false;
        }

        /// <summary>
        /// Tests world-space bounding boxes only, so a rotated box or a sphere overlaps more space
        /// than in Unity, which tests the real shapes.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            a.Aabb(out Vector3 a0, out Vector3 a1); b.Aabb(out Vector3 b0, out Vector3 b1);
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }

        // After each fixed step: trigger enter/stay/exit between controllers or Rigidbody objects' colliders and trigger colliders.
        internal static void Step()
        {
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider m in all)
            {
                // Only a controller or an object with a Rigidbody can be the moving side here. In
                // Unity, a trigger that carries the Rigidbody also fires against a plain static
                // collider. OnCollision messages for solid contacts are never sent in this stub.
                if (!(m is CharacterController) && m.GetComponent<Rigidbody>() == null) continue;
                foreach (Collider t in all)
                    if (t.isTrigger && t.gameObject != m.gameObject && Overlap(m, t)) now.Add((m, t));
            }
            foreach (var p in now) Both(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching)
                if (!now.Contains(p) && p.Item1.Live && p.Item2.Live) Both(p, "OnTriggerExit");
            touching = now;
        }

        static void Both((Collider m, Collider t) p, string msg)
        {
            Send(p.t.gameObject, msg, p.m);
            Send(p.m.gameObject, msg, p.t);
        }

        // Sends a message to every MonoBehaviour on an active object (disabled ones too, as the engine does for these messages).
        internal static void Send(GameObject go, string msg, object arg)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) if (b != null) Runtime.Send(b, msg, arg);
        }

        internal static void ResetState()
        {
            touching.Clear();
            gravity = new Vector3(0, -9.81f, 0);
        }
    }
}
