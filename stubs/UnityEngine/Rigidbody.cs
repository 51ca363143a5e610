// Stand-in for Unity's Rigidbody: velocity, gravity, forces; moved by Physics.Simulate each
// fixed step (no collisions, no rotation).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [SerializeField] private float m_mass = 1f;
        [SerializeField] private bool m_useGravity = true;
        [SerializeField] private bool m_isKinematic;
        [SerializeField] private Vector3 m_velocity;
        private Vector3 m_pendingForce;
        private Vector3 m_pendingAcceleration;
        private Vector3 m_pendingImpulse;
        private Vector3 m_pendingVelocityChange;
        private bool m_sleeping;

        public float mass { get { return m_mass; } set { m_mass = value; } }
        public bool useGravity { get { return m_useGravity; } set { m_useGravity = value; } }

        public bool isKinematic
        {
            get { return m_isKinematic; }
            set { m_isKinematic = value; if (!value) m_sleeping = false; }
        }

        public Vector3 velocity
        {
            get { return m_velocity; }
            set { m_velocity = value; if (value != Vector3.zero) m_sleeping = false; }
        }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: m_pendingForce += force; break;
                case ForceMode.Acceleration: m_pendingAcceleration += force; break;
                case ForceMode.Impulse: m_pendingImpulse += force; break;
                case ForceMode.VelocityChange: m_pendingVelocityChange += force; break;
            }
            m_sleeping = false;
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.TransformDirection(force), mode);
        }

        public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddRelativeForce(new Vector3(x, y, z), mode);
        }

        public void Sleep() { m_sleeping = true; m_velocity = Vector3.zero; ClearForces(); }
        public void WakeUp() { m_sleeping = false; }
        public bool IsSleeping() { return m_sleeping; }

        void ClearForces()
        {
            m_pendingForce = m_pendingAcceleration = m_pendingImpulse = m_pendingVelocityChange = Vector3.zero;
        }

        // One fixed step: forces added since the last step act now, then the body moves.
        internal void Step(float dt)
        {
            if (m_isKinematic || m_sleeping)
            {
                ClearForces();
                return;
            }
            float invMass = m_mass > 0f ? 1f / m_mass : 0f;
            m_velocity += m_pendingForce * invMass * dt + m_pendingAcceleration * dt
                + m_pendingImpulse * invMass + m_pendingVelocityChange;
            ClearForces();
            if (m_useGravity) m_velocity += Physics.gravity * dt;
            transform.position = transform.position + m_velocity * dt;
        }
    }
}
