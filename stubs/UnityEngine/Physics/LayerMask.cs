// Stand-in for Unity's LayerMask (UnityEngine): masks as ints, with a fixed table of the layer names the game uses.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Layer masks, with a fixed table of the layer names the game uses.</summary>
    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
            { "Player", 9 },
            { "Soils", 11 },
            { "Streaming", 12 },
            { "CrashableOnlyPlayer", 13 },
            { "CrashableOff", 18 },
            { "CrashableDetector", 19 },
            { "CrashableOn", 20 },
            { "NoPlayerCar", 21 }
        };

        int mask;

        public int value
        {
            get => mask;
            set => mask = value;
        }

        public static implicit operator int(LayerMask m) => m.mask;

        public static implicit operator LayerMask(int intVal) => new LayerMask { mask = intVal };

        /// <summary>The layer's number, or -1 for a name not in the table.</summary>
        public static int NameToLayer(string layerName) => layerName != null && layers.TryGetValue(layerName, out int layer) ? layer : -1;

        public static string LayerToName(int layer)
        {
            foreach (KeyValuePair<string, int> pair in layers)
            {
                if (pair.Value == layer)
                {
                    return pair.Key;
                }
            }
            return "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int result = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0)
                {
                    result |= 1 << layer;
                }
            }
            return result;
        }
    }
}
