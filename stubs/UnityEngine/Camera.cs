// Stand-in for Unity's Camera: nothing is drawn; Camera.main, and screen/viewport/world mappings
// as an orthographic view of orthographicSize half-height centred on the camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private float m_fieldOfView = 60f;
        [SerializeField] private float m_orthographicSize = 5f;
        [SerializeField] private bool m_orthographic;
        [SerializeField] private float m_nearClipPlane = 0.3f;
        [SerializeField] private float m_farClipPlane = 1000f;
        [SerializeField] private float m_depth;
        [SerializeField] private int m_cullingMask = -1;
        [SerializeField] private Rect m_rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged "MainCamera" on an active scene object.
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera cam = o as Camera;
                    if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy && cam.CompareTag("MainCamera")) return cam;
                }
                return null;
            }
        }

        public float fieldOfView { get { return m_fieldOfView; } set { m_fieldOfView = value; } }
        public float orthographicSize { get { return m_orthographicSize; } set { m_orthographicSize = value; } }
        public bool orthographic { get { return m_orthographic; } set { m_orthographic = value; } }
        public float nearClipPlane { get { return m_nearClipPlane; } set { m_nearClipPlane = value; } }
        public float farClipPlane { get { return m_farClipPlane; } set { m_farClipPlane = value; } }
        public float depth { get { return m_depth; } set { m_depth = value; } }
        public int cullingMask { get { return m_cullingMask; } set { m_cullingMask = value; } }

        // Normalised viewport rectangle on the screen.
        public Rect rect { get { return m_rect; } set { m_rect = value; } }

        public Rect pixelRect
        {
            get { return new Rect(m_rect.x * Screen.width, m_rect.y * Screen.height, m_rect.width * Screen.width, m_rect.height * Screen.height); }
        }

        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }
        public float aspect { get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } }

        /// <summary>
        /// The orthographic flag and fieldOfView are never read here, so a perspective camera is
        /// mapped as orthographic too, whereas Unity projects such a camera through its
        /// fieldOfView.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                local.x / (m_orthographicSize * aspect) * 0.5f + 0.5f,
                local.y / m_orthographicSize * 0.5f + 0.5f,
                local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3(
                (position.x - 0.5f) * 2f * m_orthographicSize * aspect,
                (position.y - 0.5f) * 2f * m_orthographicSize,
                position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect p = pixelRect;
            return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        // From the point on the near plane, along the camera's forward axis.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, m_nearClipPlane));
            return new Ray(origin, transform.rotation * Vector3.forward);
        }

        /// <summary>
        /// As in ScreenPointToRay, every ray runs parallel to the camera's forward axis; for a
        /// perspective camera Unity aims the ray from the camera through the point instead.
        /// </summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, m_nearClipPlane));
            return new Ray(origin, transform.rotation * Vector3.forward);
        }
    }
}
