// Plain stand-in for the Unity engine: replaces Rigidbody, Collider, SphereCollider, Collision, ContactPoint,
// RaycastHit and Physics. Bodies move by their velocity each step; colliders are spheres that send trigger and
// collision messages when they begin to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        internal float mass = 1;
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
            => velocity = velocity + force * ((mode == ForceMode.Impulse ? 1 : Time.deltaTime) / mass);
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        internal virtual float Radius => 0.5f;
        internal Vector3 Center => transform.position;
        internal Rigidbody AttachedBody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }
    }

    public class SphereCollider : Collider
    {
        /// <summary>Host call: the sphere's radius before the object's scale.</summary>
        public float radius { get; set; } = 0.5f;
        internal override float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class Collision
    {
        internal Collision(GameObject other, Vector3 normal)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint(normal) };
        }
        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; }
    }

    public struct ContactPoint
    {
        internal ContactPoint(Vector3 normal) { this.normal = normal; }
        public Vector3 normal { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
            => Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();

        static bool Overlap(Collider a, Collider b) => Vector3.Distance(a.Center, b.Center) < a.Radius + b.Radius;

        internal static void Step(float dt)
        {
            // Bodies move by their velocity alone, with no gravity or drag. A Unity Rigidbody
            // falls under gravity by default.
            foreach (var rb in Engine.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(rb => rb != null))
                rb.transform.position = rb.transform.position + rb.velocity * dt;

            var colliders = Colliders();
            var bodies = colliders.Select(c => c.AttachedBody).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var messages = new List<Action>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (a.gameObject == b.gameObject || (ra == null && rb == null) || ra == rb || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!touching.Contains((a, b)))
                    {
                        if (trigger) { messages.Add(() => Send(a, "OnTriggerEnter", b)); messages.Add(() => Send(b, "OnTriggerEnter", a)); }
                        else
                        {
                            Vector3 normal = (a.Center - b.Center).normalized;
                            messages.Add(() => Send(a, "OnCollisionEnter", new Collision(b.gameObject, normal)));
                            messages.Add(() => Send(b, "OnCollisionEnter", new Collision(a.gameObject, normal * -1)));
                        }
                    }
                    else if (trigger) { messages.Add(() => Send(a, "OnTriggerStay", b)); messages.Add(() => Send(b, "OnTriggerStay", a)); }
                }
            touching.Clear();
            touching.UnionWith(now);
            foreach (var send in messages) send();
        }

        /// <summary>Sends a physics message to every script on the collider's object, disabled ones too.</summary>
        static void Send(Collider to, string message, object argument)
        {
            if (!to || !to.gameObject.InScene) return;
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed) Messages.Send(b, message, argument);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
            => Colliders().Where(c => Vector3.Distance(c.Center, position) < c.Radius + radius).ToArray();

        public static bool Raycast(Vector3 origin, Vector3 direction) => Raycast(origin, direction, out _, float.PositiveInfinity);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (var c in Colliders())
            {
                Vector3 toCenter = c.Center - origin;
                float along = Vector3.Dot(toCenter, d), r = c.Radius;
                float miss = Vector3.Dot(toCenter, toCenter) - along * along;
                if (miss > r * r) continue;
                float hit = along - (float)Math.Sqrt(r * r - miss);
                // A ray starting inside a sphere hits it at distance 0 here. Unity's
                // Physics.Raycast does not detect a collider that contains the ray's origin.
                if (hit < 0) hit = 0;
                if (along + r < 0 || hit > maxDistance || hit >= best) continue;
                best = hit;
                hitInfo = new RaycastHit { collider = c, distance = hit, point = origin + d * hit };
            }
            return hitInfo.collider != null;
        }
    }
}
