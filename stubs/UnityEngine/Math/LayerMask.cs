// Stand-in for the Unity engine: LayerMask, a 32-bit layer bit mask, and the project's layer-name table.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        private int m_Mask;

        // Layers 0-5 are Unity's built-in names; 8 and up are the layers this game refers to by name
        // (FlightSimulator hard-codes the road as layer 9).
        private static readonly string[] s_Names = BuildNames();

        private static string[] BuildNames()
        {
            var names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "Vehicle";
            names[9] = "Road";
            names[10] = "Camera";
            names[11] = "GUI";
            names[12] = "GUIInvisible";
            return names;
        }

        public int value { get => m_Mask; set => m_Mask = value; }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        /// <summary>Layer index for a name, or -1 when no layer has that name.</summary>
        public static int NameToLayer(string layerName)
        {
            if (layerName == null) return -1;
            for (int i = 0; i < s_Names.Length; i++)
                if (s_Names[i] == layerName) return i;
            return -1;
        }

        /// <summary>Name of a layer, or "" when the layer is unnamed or out of range.</summary>
        public static string LayerToName(int layer)
            => layer >= 0 && layer < s_Names.Length ? (s_Names[layer] ?? "") : "";

        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null) throw new ArgumentNullException(nameof(layerNames));
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
