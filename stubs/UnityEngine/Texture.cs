// Stand-in for Unity's Texture and Texture2D: a size and no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        [SerializeField] private int m_width;
        [SerializeField] private int m_height;

        public virtual int width { get { return m_width; } set { m_width = value; } }
        public virtual int height { get { return m_height; } set { m_height = value; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
