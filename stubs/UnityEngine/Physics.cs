// Stand-in for the Unity engine: colliders as turned boxes bounded on the axes, rays, triggers,
// rigid bodies and the navigation agent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        internal virtual Vector3 Extents => Vector3.zero;

        /// <summary>The collider's box turned by its transform, centre included, then bounded on the axes.</summary>
        internal void Bounds(out Vector3 min, out Vector3 max, float grow = 0)
        {
            Vector3 e = Extents;
            min = Vector3.one * float.MaxValue;
            max = Vector3.one * float.MinValue;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = transform.position + transform.rotation * (center + new Vector3(
                    (i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
                min = Vector3.Min(min, corner);
                max = Vector3.Max(max, corner);
            }
            min -= Vector3.one * grow;
            max += Vector3.one * grow;
        }

        internal bool Overlaps(Collider other)
        {
            Bounds(out Vector3 a0, out Vector3 a1);
            other.Bounds(out Vector3 b0, out Vector3 b1);
            for (int i = 0; i < 3; i++) if (a1[i] < b0[i] || b1[i] < a0[i]) return false;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Extents => size / 2;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Extents => Vector3.one * radius;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 Extents => new Vector3(radius, Math.Max(height / 2, radius), radius);
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    /// <summary>Rays and sphere casts hit solid colliders only.</summary>
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<Collider> Colliders() =>
            Engine.Live().SelectMany(g => g.components.OfType<Collider>()).ToList();

        /// <summary>
        /// The default mask -1 takes every layer, Ignore Raycast included; Unity's default is
        /// DefaultRaycastLayers, which leaves Ignore Raycast out.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1) =>
            Cast(origin, 0, direction, out hitInfo, maxDistance, layerMask);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Cast(origin, radius, direction, out hitInfo, maxDistance, layerMask);

        static bool Cast(Vector3 o, float radius, Vector3 d, out RaycastHit hit, float maxDistance, int mask)
        {
            d = d.normalized;
            hit = default;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                // Triggers are skipped whatever the settings, while Unity's queries hit triggers
                // by default (Physics.queriesHitTriggers).
                if (c.isTrigger || (mask & (1 << c.gameObject.layer)) == 0) continue;
                c.Bounds(out Vector3 min, out Vector3 max, radius);
                float t0 = 0, t1 = float.MaxValue;
                bool inside = true;
                for (int a = 0; a < 3; a++)
                {
                    if (o[a] < min[a] || o[a] > max[a]) inside = false;
                    if (Math.Abs(d[a]) < 1e-8f)
                    {
                        if (o[a] < min[a] || o[a] > max[a]) t0 = float.MaxValue;
                        continue;
                    }
                    float u = (min[a] - o[a]) / d[a], v = (max[a] - o[a]) / d[a];
                    t0 = Math.Max(t0, Math.Min(u, v));
                    t1 = Math.Min(t1, Math.Max(u, v));
                }
                if (inside || t0 > t1 || t0 > best) continue;
                best = t0;
                hit = new RaycastHit { collider = c, distance = t0, point = o + d * t0 };
            }
            return hit.collider != null;
        }

        /// <summary>Each fixed step: enter, stay and exit messages for overlapping pairs where one is a trigger.</summary>
        internal static void Triggers()
        {
            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            // No Rigidbody is needed on either side here; Unity sends trigger messages only when
            // at least one of the pair has a Rigidbody.
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j]))
                        now.Add((all[i], all[j]));
            foreach ((Collider a, Collider b) in now)
            {
                if (!touching.Contains((a, b))) Both(a, b, "OnTriggerEnter");
                Both(a, b, "OnTriggerStay");
            }
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) Both(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Both(Collider a, Collider b, string message)
        {
            if (a && b) Engine.SendAll(a.gameObject, message, b);
            if (a && b) Engine.SendAll(b.gameObject, message, a);
        }
    }

    public enum ForceMode { Force, Impulse, VelocityChange }

    /// <summary>Falls under gravity and comes to rest on the top of a solid collider below it.</summary>
    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.VelocityChange ? force : mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime / mass;

        /// <summary>
        /// Only a downward landing on a solid top is resolved; sideways and upward moves pass
        /// through colliders, which Unity's solver would block.
        /// </summary>
        internal override void Step()
        {
            if (useGravity) velocity += Physics.gravity * Time.deltaTime;
            Collider own = GetComponent<Collider>();
            float oldBottom = transform.position.y;
            if (own) { own.Bounds(out Vector3 min, out _); oldBottom = min.y; }
            transform.position += velocity * Time.deltaTime;
            if (velocity.y > 0) return;
            float newBottom = oldBottom + velocity.y * Time.deltaTime;
            Vector3 p = transform.position;
            float ground = float.MinValue;
            foreach (Collider c in Physics.Colliders())
            {
                if (c.isTrigger || c.gameObject == gameObject) continue;
                c.Bounds(out Vector3 min, out Vector3 max);
                if (p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z && max.y <= oldBottom + 0.05f && max.y >= newBottom)
                    ground = Math.Max(ground, max.y);
            }
            if (ground == float.MinValue) return;
            transform.position = p + Vector3.up * (ground - newBottom);
            velocity.y = 0;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its transform straight toward the destination, facing its way, and drops the path on arrival.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public bool pathPending => false;
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }
        Vector3 destination;

        public float remainingDistance => hasPath ? Flat(destination - transform.position).magnitude : 0;

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal override void Step()
        {
            velocity = Vector3.zero;
            if (!hasPath || isStopped || !enabled) return;
            Vector3 way = Flat(destination - transform.position);
            if (way.magnitude <= Math.Max(stoppingDistance, speed * Time.deltaTime))
            {
                // Within reach the agent is snapped onto the destination even when
                // stoppingDistance is larger; Unity's agent halts about stoppingDistance short of
                // it.
                transform.position = new Vector3(destination.x, transform.position.y, destination.z);
                hasPath = false;
                return;
            }
            velocity = way.normalized * speed;
            transform.position += velocity * Time.deltaTime;
            transform.rotation = Quaternion.LookRotation(way);
        }
    }
}
