// Stand-in for Unity's Collider, BoxCollider, SphereCollider and CapsuleCollider: shape values,
// isTrigger, enabled, and a world-space bounding box for Physics.Raycast.
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] private bool m_enabled = true;
        [SerializeField] private bool m_isTrigger;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public bool isTrigger { get { return m_isTrigger; } set { m_isTrigger = value; } }

        // The rigidbody on this object or the nearest parent.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        public Bounds bounds { get { return WorldBounds(LocalCenter(), LocalExtents()); } }

        internal virtual Vector3 LocalCenter() { return Vector3.zero; }
        internal virtual Vector3 LocalExtents() { return Vector3.zero; }

        // The world box around the local box (center +- extents) carried by the transform.
        Bounds WorldBounds(Vector3 center, Vector3 extents)
        {
            Vector3 first = transform.TransformPoint(center - extents);
            Bounds b = new Bounds(first, Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = new Vector3(
                    (i & 1) != 0 ? extents.x : -extents.x,
                    (i & 2) != 0 ? extents.y : -extents.y,
                    (i & 4) != 0 ? extents.z : -extents.z);
                b.Encapsulate(transform.TransformPoint(center + corner));
            }
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_center;
        [SerializeField] private Vector3 m_size = Vector3.one;

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public Vector3 size { get { return m_size; } set { m_size = value; } }

        internal override Vector3 LocalCenter() { return m_center; }
        internal override Vector3 LocalExtents() { return m_size * 0.5f; }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] private Vector3 m_center;
        [SerializeField] private float m_radius = 0.5f;

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public float radius { get { return m_radius; } set { m_radius = value; } }

        internal override Vector3 LocalCenter() { return m_center; }
        /// <summary>
        /// The transform carries each corner of this cube, so a non-uniform scale stretches the
        /// sphere's box per axis, while Unity scales a sphere's radius by the largest absolute axis
        /// scale.
        /// </summary>
        internal override Vector3 LocalExtents() { return Vector3.one * m_radius; }
    }

    public class CapsuleCollider : Collider
    {
        [SerializeField] private Vector3 m_center;
        [SerializeField] private float m_radius = 0.5f;
        [SerializeField] private float m_height = 2f;
        [SerializeField] private int m_direction = 1;

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public float radius { get { return m_radius; } set { m_radius = value; } }
        public float height { get { return m_height; } set { m_height = value; } }
        // 0, 1, 2: the capsule's axis is local X, Y or Z.
        public int direction { get { return m_direction; } set { m_direction = value; } }

        internal override Vector3 LocalCenter() { return m_center; }

        internal override Vector3 LocalExtents()
        {
            // Likewise each axis here is scaled on its own, whereas Unity scales the capsule
            // radius by the larger of its two cross-axis scales.
            Vector3 e = Vector3.one * m_radius;
            e[m_direction] = Mathf.Max(m_height * 0.5f, m_radius);
            return e;
        }
    }
}
