// Stand-in for Unity's Shader (UnityEngine): found by name (any name gives the same shader each time); global values kept in tables.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly List<string> names = new List<string>();
        static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();
        static readonly Dictionary<string, Vector4> globalVectors = new Dictionary<string, Vector4>();
        static readonly Dictionary<string, Texture> globalTextures = new Dictionary<string, Texture>();

        static Shader()
        {
            Engine.OnReset += ResetState;
        }

        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        public int maximumLOD { get; set; } = int.MaxValue;
        /// <summary>
        /// Always true here; Unity reports whether the shader can run on the current hardware.
        /// </summary>
        public bool isSupported => true;

        public static Shader Find(string name)
        {
            // Unity returns null for a name it has no shader for; here such a name gets a new
            // shader.
            if (!shaders.TryGetValue(name, out Shader shader) || shader == null)
            {
                shader = new Shader { name = name };
                shaders[name] = shader;
            }
            return shader;
        }

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                id = names.Count;
                names.Add(name);
                ids[name] = id;
            }
            return id;
        }

        internal static string IDToName(int id) => names[id];

        public static void SetGlobalFloat(string name, float value) => globalFloats[name] = value;
        public static void SetGlobalFloat(int nameID, float value) => SetGlobalFloat(IDToName(nameID), value);
        public static float GetGlobalFloat(string name) => globalFloats.TryGetValue(name, out float v) ? v : 0f;
        public static float GetGlobalFloat(int nameID) => GetGlobalFloat(IDToName(nameID));
        public static void SetGlobalInt(string name, int value) => SetGlobalFloat(name, value);
        public static int GetGlobalInt(string name) => (int)GetGlobalFloat(name);
        public static void SetGlobalVector(string name, Vector4 value) => globalVectors[name] = value;
        public static Vector4 GetGlobalVector(string name) => globalVectors.TryGetValue(name, out Vector4 v) ? v : default;
        public static void SetGlobalColor(string name, Color value) => SetGlobalVector(name, value);
        public static Color GetGlobalColor(string name) => GetGlobalVector(name);
        public static void SetGlobalTexture(string name, Texture value) => globalTextures[name] = value;
        public static Texture GetGlobalTexture(string name) => globalTextures.TryGetValue(name, out Texture t) ? t : null;

        static void ResetState()
        {
            shaders.Clear();
            globalFloats.Clear();
            globalVectors.Clear();
            globalTextures.Clear();
            globalMaximumLOD = int.MaxValue;
        }
    }
}
