// Stand-in for Unity's LayerMask: a bit mask of layers, and the project's layer names.
namespace UnityEngine
{
    public struct LayerMask
    {
        // The engine's built-in layers and the project's own (tag manager): MountainGround is 11
        // (DroneRocket's comment).
        static readonly string[] s_names = new string[32];

        static LayerMask()
        {
            s_names[0] = "Default";
            s_names[1] = "TransparentFX";
            s_names[2] = "Ignore Raycast";
            s_names[4] = "Water";
            s_names[11] = "MountainGround";
        }

        int m_mask;

        public int value { get { return m_mask; } set { m_mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_mask; }
        public static implicit operator LayerMask(int value) { LayerMask m = new LayerMask(); m.m_mask = value; return m; }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < s_names.Length; i++)
            {
                if (s_names[i] == layerName) return i;
            }
            return -1;
        }

        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= s_names.Length) return "";
            return s_names[layer] ?? "";
        }
    }
}
