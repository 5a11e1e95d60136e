// Stand-in for the game engine's 2D physics (UnityEngine): dynamic bodies integrated under
// gravity at the fixed step, circle and box colliders, trigger enter and exit and collision enter
// between objects whose layers collide, and a plain push-out response. Kept plain: no friction,
// no bounce, no rotation of shapes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool isKinematic;
        public bool simulated = true;
        [NonSerialized] internal Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }

        public void AddTorque(float torque, ForceMode2D mode)
        {
            // Torque given in Force mode is dropped in this stub. Unity instead applies it as a
            // continuous torque during the next physics step.
            angularVelocity += mode == ForceMode2D.Impulse ? torque / mass * Mathf.Rad2Deg : 0f;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal Vector2 Center => transform.TransformPoint(offset);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        /// <summary>
        /// The half extents ignore the transform's rotation, so boxes stay axis-aligned in this
        /// stub. Unity turns a BoxCollider2D with its transform.
        /// </summary>
        internal Vector2 WorldHalf
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) * 0.5f, Math.Abs(size.y * s.y) * 0.5f);
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Vector2 relativeVelocity { get; internal set; }
    }

    public static class Physics2D
    {
        private static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignoredLayers.Add(key);
            else ignoredLayers.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) =>
            ignoredLayers.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        internal static void ResetState()
        {
            ignoredLayers.Clear();
            touching.Clear();
            gravity = new Vector2(0f, -9.81f);
        }

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D rb in StandIn.FindAll<Rigidbody2D>())
            {
                // A kinematic body does not move at all in this stub. In Unity a kinematic
                // Rigidbody2D still moves by its velocity, untouched by gravity and forces.
                if (!rb.gameObject.activeInHierarchy || !rb.simulated || rb.isKinematic)
                {
                    rb.force = Vector2.zero;
                    continue;
                }
                rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * dt;
                rb.force = Vector2.zero;
                rb.transform.position += (Vector3)(rb.velocity * dt);
                if (rb.angularVelocity != 0f) rb.transform.Rotate(new Vector3(0f, 0f, rb.angularVelocity * dt));
            }

            var live = new List<Collider2D>();
            foreach (Collider2D c in StandIn.FindAll<Collider2D>())
                if (c.isActiveAndEnabled) live.Add(c);

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    Rigidbody2D ra = a.attachedRigidbody, rbB = b.attachedRigidbody;
                    if (ra == null && rbB == null) continue;
                    if (ra != null && ra == rbB) continue;
                    if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    if (!Overlap(a, b, out Vector2 normal, out float depth)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool aDynamic = ra != null && !ra.isKinematic && ra.simulated;
                    bool bDynamic = rbB != null && !rbB.isKinematic && rbB.simulated;
                    if (!trigger && !aDynamic && !bDynamic) continue;
                    now.Add((a, b));
                    // A non-trigger pair that was already touching gets no push-out again, so a
                    // contact is resolved only on its first step. Unity keeps resolving contacts
                    // on every step.
                    if (touching.Contains((a, b))) continue;
                    if (trigger)
                    {
                        Notify(a, "OnTriggerEnter2D", b);
                        Notify(b, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Vector2 va = ra != null ? ra.velocity : Vector2.zero;
                        Vector2 vb = rbB != null ? rbB.velocity : Vector2.zero;
                        Resolve(ra, aDynamic, rbB, bDynamic, normal, depth);
                        Notify(a, "OnCollisionEnter2D", new Collision2D { collider = b, relativeVelocity = vb - va });
                        Notify(b, "OnCollisionEnter2D", new Collision2D { collider = a, relativeVelocity = va - vb });
                    }
                }
            }

            foreach ((Collider2D a, Collider2D b) in touching)
            {
                // Only trigger pairs get an exit message here. Unlike Unity, this stub sends no
                // OnCollisionExit2D, OnTriggerStay2D or OnCollisionStay2D.
                if (now.Contains((a, b)) || !(a.isTrigger || b.isTrigger)) continue;
                if (a.isActiveAndEnabled && b.isActiveAndEnabled)
                {
                    Notify(a, "OnTriggerExit2D", b);
                    Notify(b, "OnTriggerExit2D", a);
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>Stops the bodies' motion into each other along the normal (from a to b) and pushes them apart.</summary>
        private static void Resolve(Rigidbody2D a, bool aDynamic, Rigidbody2D b, bool bDynamic, Vector2 normal, float depth)
        {
            float share = aDynamic && bDynamic ? 0.5f : 1f;
            if (aDynamic)
            {
                float into = a.velocity.x * normal.x + a.velocity.y * normal.y;
                if (into > 0f) a.velocity -= normal * into;
                a.transform.position -= (Vector3)(normal * depth * share);
            }
            if (bDynamic)
            {
                float into = b.velocity.x * normal.x + b.velocity.y * normal.y;
                if (into < 0f) b.velocity -= normal * into;
                b.transform.position += (Vector3)(normal * depth * share);
            }
        }

        private static void Notify(Collider2D receiver, string message, object arg)
        {
            var seen = new HashSet<MonoBehaviour>();
            foreach (MonoBehaviour mb in receiver.gameObject.GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled && seen.Add(mb)) StandIn.Send(mb, message, arg);
            Rigidbody2D rb = receiver.attachedRigidbody;
            if (rb != null && rb.gameObject != receiver.gameObject)
                foreach (MonoBehaviour mb in rb.gameObject.GetComponents<MonoBehaviour>())
                    if (mb.isActiveAndEnabled && seen.Add(mb)) StandIn.Send(mb, message, arg);
        }

        private static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal, out float depth)
        {
            normal = Vector2.up;
            depth = 0f;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                Vector2 d = cb.Center - ca.Center;
                float r = ca.WorldRadius + cb.WorldRadius;
                if (d.sqrMagnitude >= r * r) return false;
                float m = d.magnitude;
                normal = m > 1e-6f ? d / m : Vector2.up;
                depth = r - m;
                return true;
            }
            if (a is BoxCollider2D ba && b is BoxCollider2D bb)
            {
                Vector2 d = bb.Center - ba.Center;
                Vector2 ha = ba.WorldHalf, hb = bb.WorldHalf;
                float ox = ha.x + hb.x - Math.Abs(d.x), oy = ha.y + hb.y - Math.Abs(d.y);
                if (ox <= 0f || oy <= 0f) return false;
                if (ox < oy) { normal = new Vector2(Math.Sign(d.x) == 0 ? 1f : Math.Sign(d.x), 0f); depth = ox; }
                else { normal = new Vector2(0f, Math.Sign(d.y) == 0 ? 1f : Math.Sign(d.y)); depth = oy; }
                return true;
            }
            if (a is BoxCollider2D box && b is CircleCollider2D circle)
                return BoxCircle(box, circle, out normal, out depth);
            if (a is CircleCollider2D circle2 && b is BoxCollider2D box2)
            {
                bool hit = BoxCircle(box2, circle2, out normal, out depth);
                normal = -normal;
                return hit;
            }
            return false;
        }

        /// <summary>Overlap of an axis-aligned box and a circle; the normal points from the box to the circle.</summary>
        private static bool BoxCircle(BoxCollider2D box, CircleCollider2D circle, out Vector2 normal, out float depth)
        {
            Vector2 c = circle.Center, b = box.Center, h = box.WorldHalf;
            float r = circle.WorldRadius;
            var nearest = new Vector2(Mathf.Clamp(c.x, b.x - h.x, b.x + h.x), Mathf.Clamp(c.y, b.y - h.y, b.y + h.y));
            Vector2 d = c - nearest;
            normal = Vector2.up;
            depth = 0f;
            if (d.sqrMagnitude >= r * r) return false;
            float m = d.magnitude;
            if (m > 1e-6f)
            {
                normal = d / m;
                depth = r - m;
            }
            else
            {
                Vector2 rel = c - b;
                float ox = h.x - Math.Abs(rel.x), oy = h.y - Math.Abs(rel.y);
                if (ox < oy) { normal = new Vector2(rel.x < 0f ? -1f : 1f, 0f); depth = ox + r; }
                else { normal = new Vector2(0f, rel.y < 0f ? -1f : 1f); depth = oy + r; }
            }
            return true;
        }
    }
}
