// Stand-in for Unity's physics (no Unity runs here), kept plain: every collider is a sphere (a SphereCollider's
// radius, or half a BoxCollider's largest side) scaled by its transform; two active colliders that start to
// overlap call OnTriggerEnter on both sides when either is a trigger, else OnCollisionEnter; a Rigidbody falls
// under Physics.gravity and stops on a collision with what does not fall; Raycast tests the same spheres.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;
        public Vector3 center;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        internal virtual float LocalRadius { get { return 0.5f; } }

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

        internal float WorldRadius
        {
            get
            {
                var s = transform.lossyScale;
                return LocalRadius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            }
        }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float LocalRadius { get { return radius; } }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override float LocalRadius { get { return Mathf.Max(size.x, size.y, size.z) * 0.5f; } }
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        internal bool m_Resting;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }

        public GameObject gameObject { get { return collider.gameObject; } }

        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public Vector3 point { get; internal set; }

        public float distance { get; internal set; }

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static readonly HashSet<long> s_Touching = new HashSet<long>();

        static Physics() { Engine.FixedStep += Simulate; }

        static List<Collider> Active()
        {
            var list = new List<Collider>();
            Engine.Walk(go =>
            {
                if (!go.activeInHierarchy) return;
                foreach (var c in go.m_Components)
                    if (c is Collider col && col.enabled && !col.m_Destroyed) list.Add(col);
            });
            return list;
        }

        static void Simulate()
        {
            Engine.Walk(go =>
            {
                if (!go.activeInHierarchy) return;
                var rb = go.GetComponent<Rigidbody>();
                // A body marked resting is never moved again here, even if its velocity is set
                // later; in Unity, setting the velocity wakes a sleeping body.
                if (rb == null || rb.isKinematic || rb.m_Resting) return;
                if (rb.useGravity) rb.velocity += gravity * Time.fixedDeltaTime;
                go.transform.position += rb.velocity * Time.fixedDeltaTime;
            });
        }

        /// <summary>Sends the enter messages for the pairs that overlap now and did not before.</summary>
        internal static void DetectContacts()
        {
            var colliders = Active();
            var centers = colliders.ConvertAll(c => c.WorldCenter);
            var radii = colliders.ConvertAll(c => c.WorldRadius);
            var now = new HashSet<long>();
            var started = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                var a = colliders[i];
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var b = colliders[j];
                    if (a.gameObject == b.gameObject) continue;
                    float r = radii[i] + radii[j];
                    if ((centers[i] - centers[j]).sqrMagnitude > r * r) continue;
                    long key = a.m_InstanceID < b.m_InstanceID ? ((long)a.m_InstanceID << 32) | (uint)b.m_InstanceID : ((long)b.m_InstanceID << 32) | (uint)a.m_InstanceID;
                    now.Add(key);
                    if (!s_Touching.Contains(key)) started.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            }
            s_Touching.Clear();
            s_Touching.UnionWith(now);
            // These messages go out whether or not either side has a Rigidbody, and only when a
            // pair starts to touch. Unity needs a Rigidbody on one side and also sends Stay and
            // Exit messages, which this stub never sends.
            foreach (var pair in started)
            {
                var a = pair.Key;
                var b = pair.Value;
                if (a.m_Destroyed || b.m_Destroyed) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, b, true);
                    Send(b, a, true);
                }
                else
                {
                    Stop(a, b);
                    Stop(b, a);
                    Send(a, b, false);
                    Send(b, a, false);
                }
            }
        }

        /// <summary>A falling body stops on what does not fall itself (the ground, or a body already at rest).</summary>
        static void Stop(Collider c, Collider on)
        {
            var rb = c.GetComponent<Rigidbody>();
            var under = on.GetComponent<Rigidbody>();
            if (rb == null || under != null && !under.isKinematic && !under.m_Resting) return;
            rb.velocity = Vector3.zero;
            rb.m_Resting = true;
        }

        static void Send(Collider self, Collider other, bool trigger)
        {
            foreach (var comp in self.gameObject.m_Components.ToArray())
            {
                if (!(comp is MonoBehaviour mb) || !mb.m_Running) continue;
                if (trigger) Engine.Call(mb, mb.Msg.OnTriggerEnter, other);
                else Engine.Call(mb, mb.Msg.OnCollisionEnter, new Collision { collider = other });
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            // Every active collider is tested whatever its layer, while Unity's default mask skips
            // the Ignore Raycast layer.
            foreach (var c in Active())
            {
                var oc = ray.origin - c.WorldCenter;
                float r = c.WorldRadius;
                float b = Vector3.Dot(oc, ray.direction), d = b * b - (oc.sqrMagnitude - r * r);
                if (d < 0) continue;
                float t = -b - Mathf.Sqrt(d);
                // A ray that starts inside a sphere hits its far side here, while Unity's Raycast
                // does not detect a collider that contains the ray's origin.
                if (t < 0) t = -b + Mathf.Sqrt(d);
                if (t < 0 || t > best) continue;
                best = t;
                hitInfo = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) };
            }
            return hitInfo.collider != null;
        }
    }
}
