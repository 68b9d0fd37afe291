// Stand-in for Unity's physics (Rigidbody, Collider kinds, Collision, ContactPoint, Physics; engine not rebuilt): bodies move
// by velocity and gravity, colliders meet by their world bounds (axis-aligned boxes), and the trigger and collision
// messages are sent as Unity sends them. Physics.Step is called by the frame loop after FixedUpdate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        Vector3 m_Accel, m_DeltaV, m_AngAccel, m_DeltaW;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float maxAngularVelocity { get; set; } = 7f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        /// <summary>
        /// Reads and writes the transform directly, so a change shows at once; in Unity a set
        /// rigidbody position reaches the transform only after the next physics step.
        /// </summary>
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        /// <summary>
        /// Moves the transform at once and ignores colliders on the way; in Unity the body moves
        /// during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { }
        /// <summary>
        /// Always false here, even right after Sleep; Unity reports true while a body sleeps.
        /// </summary>
        public bool IsSleeping() { return false; }

        // Forces wait for the next physics step, as in Unity; kinematic bodies ignore them.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Add(ref m_Accel, ref m_DeltaV, force, mode); }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Add(ref m_AngAccel, ref m_DeltaW, torque, mode); }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.rotation * torque, mode); }
        void Add(ref Vector3 accel, ref Vector3 deltaV, Vector3 v, ForceMode mode)
        {
            if (isKinematic) return;
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: accel += v / m; break;
                case ForceMode.Acceleration: accel += v; break;
                case ForceMode.Impulse: deltaV += v / m; break;
                default: deltaV += v; break;
            }
        }

        internal void Integrate(float dt)
        {
            if (isKinematic) { m_Accel = m_DeltaV = m_AngAccel = m_DeltaW = Vector3.zero; return; }
            Vector3 v = velocity + m_Accel * dt + m_DeltaV;
            if (useGravity) v += Physics.gravity * dt;
            v *= Mathf.Clamp01(1f - drag * dt);
            RigidbodyConstraints c = constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            Vector3 w = (angularVelocity + m_AngAccel * dt + m_DeltaW) * Mathf.Clamp01(1f - angularDrag * dt);
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
            if (w.magnitude > maxAngularVelocity) w = w.normalized * maxAngularVelocity;
            m_Accel = m_DeltaV = m_AngAccel = m_DeltaW = Vector3.zero;
            velocity = v; angularVelocity = w;
            if (v != Vector3.zero) transform.position += v * dt;
            if (w.magnitude > 0f) transform.rotation = Quaternion.AngleAxis(w.magnitude * Mathf.Rad2Deg * dt, w.normalized) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        // World bounds: the axis-aligned box around the collider's shape as placed by its transform.
        public Bounds bounds { get { return WorldBounds(); } }
        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
        internal virtual Bounds WorldBounds() { return Box(Vector3.zero, Vector3.zero); }
        protected Bounds Box(Vector3 center, Vector3 half)
        {
            Transform t = transform;
            Quaternion r = t.rotation;
            Vector3 s = t.lossyScale;
            Vector3 ax = r * new Vector3(s.x * half.x, 0f, 0f), ay = r * new Vector3(0f, s.y * half.y, 0f), az = r * new Vector3(0f, 0f, s.z * half.z);
            Vector3 e = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            return new Bounds(t.TransformPoint(center), e * 2f);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds WorldBounds() { return Box(center, size * 0.5f); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;   // 0 = X, 1 = Y, 2 = Z axis
        internal override Bounds WorldBounds()
        {
            Vector3 half = new Vector3(radius, radius, radius);
            half[direction] = Mathf.Max(radius, height * 0.5f);
            return Box(center, half);
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float separation { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
        public int contactCount { get { return contacts.Length; } }
        public ContactPoint GetContact(int index) { return contacts[index]; }
    }

    public static partial class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public const float DefaultFriction = 0.6f;   // Unity's default dynamic friction; bounciness is 0

        class Pair { public Collider a, b; public bool trigger; public Vector3 point, normal; public float depth; }
        static Dictionary<long, Pair> s_Touching = new Dictionary<long, Pair>();

        // One physics step: move the bodies, push dynamic bodies out of solid colliders, then send
        // OnTriggerEnter/Stay/Exit or OnCollisionEnter/Stay/Exit for the pairs that start, keep on or stop touching.
        public static void Step(float dt)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.Integrate(dt);

            var cols = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>()) if (c.enabled) cols.Add(c);
            int n = cols.Count;
            var body = new Rigidbody[n];
            var box = new Bounds[n];
            for (int i = 0; i < n; i++) { body[i] = cols[i].attachedRigidbody; box[i] = cols[i].WorldBounds(); }

            var touching = new Dictionary<long, Pair>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    Rigidbody ra = body[i], rb = body[j];
                    if (ra != null && ReferenceEquals(ra, rb)) continue;              // parts of one body
                    if (ra == null && rb == null) continue;                           // two static colliders never meet
                    if ((ra != null && !ra.detectCollisions) || (rb != null && !rb.detectCollisions)) continue;
                    if (!box[i].Intersects(box[j])) continue;
                    bool trigger = cols[i].isTrigger || cols[j].isTrigger;
                    bool dynA = ra != null && !ra.isKinematic, dynB = rb != null && !rb.isKinematic;
                    if (!trigger && !dynA && !dynB) continue;                         // kinematic/static pairs make no contact
                    var p = new Pair { a = cols[i], b = cols[j], trigger = trigger };
                    Overlap(box[i], box[j], p);
                    if (!trigger) Resolve(p, dynA ? ra : null, dynB ? rb : null, box, body, cols, dt);
                    touching[Key(cols[i], cols[j])] = p;
                }

            Dictionary<long, Pair> before = s_Touching;
            s_Touching = touching;
            foreach (var kv in touching)
            {
                Pair p = kv.Value;
                if (p.a == null || p.b == null) continue;
                Send(p, before.ContainsKey(kv.Key) ? "Stay" : "Enter");
            }
            foreach (var kv in before)
            {
                Pair p = kv.Value;
                if (touching.ContainsKey(kv.Key) || p.a == null || p.b == null) continue;
                if (!p.a.enabled || !p.b.enabled || !p.a.gameObject.activeInHierarchy || !p.b.gameObject.activeInHierarchy) continue;
                Send(p, "Exit");
            }
        }

        static long Key(Collider a, Collider b)
        {
            long x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
        }

        // Penetration of b into a along the shallowest axis; normal points from b toward a.
        static void Overlap(Bounds a, Bounds b, Pair p)
        {
            Vector3 amn = a.min, amx = a.max, bmn = b.min, bmx = b.max;
            Vector3 mn = Vector3.Max(amn, bmn), mx = Vector3.Min(amx, bmx);
            p.point = (mn + mx) * 0.5f;
            int axis = 0; float depth = float.MaxValue;
            for (int k = 0; k < 3; k++) { float d = mx[k] - mn[k]; if (d < depth) { depth = d; axis = k; } }
            Vector3 normal = Vector3.zero;
            normal[axis] = a.center[axis] >= b.center[axis] ? 1f : -1f;
            p.normal = normal; p.depth = depth;
        }

        // Pushes dynamic bodies apart (each takes its share) and stops the velocity into the surface (bounciness 0). Along
        // the surface a ball rolls on, slowed only by its angular drag; anything else slides against friction.
        static void Resolve(Pair p, Rigidbody ra, Rigidbody rb, Bounds[] box, Rigidbody[] body, List<Collider> cols, float dt)
        {
            float share = ra != null && rb != null ? 0.5f : 1f;
            if (ra != null) Push(ra, p.a is SphereCollider, p.normal, p.depth * share, box, body, cols, dt);
            if (rb != null) Push(rb, p.b is SphereCollider, -p.normal, p.depth * share, box, body, cols, dt);
        }
        static void Push(Rigidbody r, bool rolls, Vector3 normal, float depth, Bounds[] box, Rigidbody[] body, List<Collider> cols, float dt)
        {
            Vector3 move = normal * depth;
            r.transform.position += move;
            for (int k = 0; k < cols.Count; k++) if (ReferenceEquals(body[k], r)) box[k] = new Bounds(box[k].center + move, box[k].size);
            Vector3 v = r.velocity;
            float into = Vector3.Dot(v, normal);
            if (into >= 0f) return;
            Vector3 tangent = v - normal * into;
            float t = tangent.magnitude;
            float slow = rolls ? t * Mathf.Clamp01(r.angularDrag * dt) : Mathf.Min(-into, gravity.magnitude * dt) * DefaultFriction;
            r.velocity = t <= slow ? Vector3.zero : tangent * ((t - slow) / t);
        }

        static void Send(Pair p, string phase)
        {
            if (p.trigger)
            {
                Deliver(p.a, "OnTrigger" + phase, p.b);
                Deliver(p.b, "OnTrigger" + phase, p.a);
            }
            else
            {
                Deliver(p.a, "OnCollision" + phase, Make(p.a, p.b, p.normal, p));
                Deliver(p.b, "OnCollision" + phase, Make(p.b, p.a, -p.normal, p));
            }
        }
        static Collision Make(Collider self, Collider other, Vector3 normal, Pair p)
        {
            Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
            Vector3 vs = rs != null ? rs.velocity : Vector3.zero, vo = ro != null ? ro.velocity : Vector3.zero;
            var cp = new ContactPoint { point = p.point, normal = normal, separation = -p.depth, thisCollider = self, otherCollider = other };
            // Each collision carries one contact, at the centre of the two boxes' overlap, with
            // the normal of the shallowest axis; Unity gives the actual contact points between the
            // shapes.
            return new Collision { collider = other, rigidbody = ro, relativeVelocity = vo - vs, contacts = new[] { cp } };
        }
        // To the collider's GameObject and, when it is elsewhere, to its Rigidbody's GameObject.
        static void Deliver(Collider to, string message, object arg)
        {
            if (to == null) return;
            GameObject go = to.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
