// Stand-in for Unity's UnityEngine.AI.NavMeshAgent (engine not rebuilt): the whole ground is walkable and flat, so an agent
// walks straight toward its destination in the XZ plane at up to `speed`, speeding up and braking with `acceleration`.
// NavMeshAgent.StepAll is called by the frame loop each frame after Update.
using UnityEngine;

namespace UnityEngine.AI
{
    /// <summary>
    /// Moves agents in a straight line over flat ground with no NavMesh, obstacles or avoidance,
    /// unlike Unity, which plans paths on a baked NavMesh; radius, height, area mask, avoidance
    /// priority and avoidance type are stored but never read when stepping.
    /// </summary>
    public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }

    public class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;
        bool m_HasPath;

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float angularSpeed { get; set; } = 120f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float baseOffset { get; set; }
        public int areaMask { get; set; } = -1;
        public int avoidancePriority { get; set; } = 50;
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public bool autoBraking { get; set; } = true;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 desiredVelocity { get; private set; }
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }
        public bool hasPath { get { return m_HasPath; } }
        /// <summary>
        /// pathPending is always false here, and SetDestination always returns true even off a
        /// NavMesh, whereas Unity computes paths over frames and returns false when no NavMesh is
        /// near.
        /// </summary>
        public bool pathPending { get { return false; } }
        public Vector3 nextPosition { get { return transform.position; } set { transform.position = value; } }
        public Vector3 steeringTarget { get { return m_HasPath ? m_Destination : transform.position; } }

        public Vector3 destination
        {
            get { return m_HasPath ? m_Destination : transform.position; }
            set { SetDestination(value); }
        }
        public float remainingDistance { get { return m_HasPath ? Flat(m_Destination - transform.position).magnitude : 0f; } }

        // The destination is taken to the nearest point of the (flat) ground the agent walks on, as Unity snaps it to the NavMesh.
        public bool SetDestination(Vector3 target) { m_Destination = new Vector3(target.x, transform.position.y, target.z); m_HasPath = true; return true; }
        public void ResetPath() { m_HasPath = false; }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; m_HasPath = false; velocity = Vector3.zero; return true; }
        public void Move(Vector3 offset) { transform.position += Flat(offset); }
        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }

        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

        // Moves every enabled agent on an active object by one frame.
        public static void StepAll(float dt)
        {
            foreach (NavMeshAgent a in FindObjectsOfType<NavMeshAgent>()) a.Step(dt);
        }

        void Step(float dt)
        {
            if (!isActiveAndEnabled || dt <= 0f) return;
            Vector3 offset = m_HasPath ? Flat(m_Destination - transform.position) : Vector3.zero;
            float dist = offset.magnitude;
            float want = 0f;
            if (m_HasPath && !isStopped && dist > Mathf.Max(stoppingDistance, 0.0001f))
            {
                want = speed;
                if (autoBraking) want = Mathf.Min(want, Mathf.Sqrt(2f * acceleration * Mathf.Max(0f, dist - stoppingDistance)));
            }
            desiredVelocity = dist > 0f ? offset / dist * want : Vector3.zero;
            Vector3 v = Flat(velocity);
            velocity = isStopped ? Vector3.MoveTowards(v, Vector3.zero, acceleration * dt) : Vector3.MoveTowards(v, desiredVelocity, acceleration * dt);
            Vector3 step = velocity * dt;
            if (m_HasPath && step.magnitude >= dist && want > 0f) { step = offset; velocity = Vector3.zero; }
            if (updatePosition && step != Vector3.zero) transform.position += step;
            if (updateRotation && velocity.sqrMagnitude > 0.0001f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(Flat(velocity)), angularSpeed * dt);
        }
    }
}
