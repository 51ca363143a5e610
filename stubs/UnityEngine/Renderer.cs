// Stand-in for Unity's Renderer and MeshRenderer: nothing is drawn; they hold their materials.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_enabled = true;
        [SerializeField] private Material m_sharedMaterial;
        private bool m_ownsMaterial;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

        public Material sharedMaterial
        {
            get { return m_sharedMaterial; }
            set { m_sharedMaterial = value; m_ownsMaterial = false; }
        }

        // Like the engine: the first read gives this renderer its own copy of the shared material;
        // a material set here is used as it is.
        public Material material
        {
            get
            {
                if (!m_ownsMaterial && m_sharedMaterial != null)
                {
                    m_sharedMaterial = new Material(m_sharedMaterial);
                    m_sharedMaterial.name += " (Instance)";
                }
                m_ownsMaterial = true;
                return m_sharedMaterial;
            }
            set { m_sharedMaterial = value; m_ownsMaterial = true; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
