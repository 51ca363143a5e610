// Stand-in for Unity's Material and Shader: named colour, texture, offset, scale and float
// properties; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        // Every shader name is found; the same name gives the same shader.
        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                s_shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        const string kColor = "_Color";
        const string kMainTex = "_MainTex";

        private Shader m_shader;
        private Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        private Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
        private Dictionary<string, Vector2> m_scales = new Dictionary<string, Vector2>();
        private Dictionary<string, float> m_floats = new Dictionary<string, float>();

        public Material(Shader shader)
        {
            m_shader = shader;
            name = "";
        }

        public Material(Material source)
        {
            m_shader = source.m_shader;
            name = source.name;
            m_colors = new Dictionary<string, Color>(source.m_colors);
            m_textures = new Dictionary<string, Texture>(source.m_textures);
            m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
            m_scales = new Dictionary<string, Vector2>(source.m_scales);
            m_floats = new Dictionary<string, float>(source.m_floats);
        }

        public Shader shader { get { return m_shader; } set { m_shader = value; } }

        public Color color { get { return GetColor(kColor); } set { SetColor(kColor, value); } }
        public Texture mainTexture { get { return GetTexture(kMainTex); } set { SetTexture(kMainTex, value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset(kMainTex); } set { SetTextureOffset(kMainTex, value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale(kMainTex); } set { SetTextureScale(kMainTex, value); } }

        // Unset colours read as white, like a fresh material's tint.
        public Color GetColor(string propertyName)
        {
            Color c;
            return m_colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return m_textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return m_offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { m_offsets[propertyName] = offset; }

        public Vector2 GetTextureScale(string propertyName)
        {
            Vector2 v;
            return m_scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
        }

        public void SetTextureScale(string propertyName, Vector2 scale) { m_scales[propertyName] = scale; }

        public float GetFloat(string propertyName)
        {
            float f;
            return m_floats.TryGetValue(propertyName, out f) ? f : 0f;
        }

        public void SetFloat(string propertyName, float value) { m_floats[propertyName] = value; }
    }
}
