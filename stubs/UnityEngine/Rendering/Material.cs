// Stand-in for Unity's Material (UnityEngine): a shader and tables of named properties; color is "_Color", mainTexture "_MainTex".
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        HashSet<string> keywords = new HashSet<string>();
        Material owner;

        public Material(Shader shader)
        {
            owner = this;
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Texture mainTexture
        {
            get => GetTexture("_MainTex");
            set => SetTexture("_MainTex", value);
        }

        public Vector2 mainTextureOffset
        {
            get => GetTextureOffset("_MainTex");
            set => SetTextureOffset("_MainTex", value);
        }

        public Vector2 mainTextureScale
        {
            get => GetTextureScale("_MainTex");
            set => SetTextureScale("_MainTex", value);
        }

        public string[] shaderKeywords
        {
            get => new List<string>(keywords).ToArray();
            set
            {
                Own();
                keywords = new HashSet<string>(value ?? new string[0]);
            }
        }

        /// <summary>
        /// Only names already set through a setter count here, and keyword or offset and scale
        /// entries don't. Unity instead asks whether the material's shader declares the property.
        /// </summary>
        public bool HasProperty(string name) => floats.ContainsKey(name) || vectors.ContainsKey(name) || textures.ContainsKey(name);
        public bool HasProperty(int nameID) => HasProperty(Shader.IDToName(nameID));

        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        public float GetFloat(int nameID) => GetFloat(Shader.IDToName(nameID));
        public int GetInt(string name) => (int)GetFloat(name);
        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out Vector4 v) ? v : default;
        public Color GetColor(string name) => vectors.TryGetValue(name, out Vector4 v) ? v : (Vector4)Color.white;
        public Color GetColor(int nameID) => GetColor(Shader.IDToName(nameID));
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
        public Texture GetTexture(int nameID) => GetTexture(Shader.IDToName(nameID));
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
        public Vector2 GetTextureScale(string name) => scales.TryGetValue(name, out Vector2 v) ? v : Vector2.one;
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);

        public void SetFloat(string name, float value) => Own().floats[name] = value;
        public void SetFloat(int nameID, float value) => SetFloat(Shader.IDToName(nameID), value);
        public void SetInt(string name, int value) => SetFloat(name, value);
        public void SetVector(string name, Vector4 value) => Own().vectors[name] = value;
        public void SetColor(string name, Color value) => SetVector(name, value);
        public void SetColor(int nameID, Color value) => SetColor(Shader.IDToName(nameID), value);
        public void SetTexture(string name, Texture value) => Own().textures[name] = value;
        public void SetTexture(int nameID, Texture value) => SetTexture(Shader.IDToName(nameID), value);
        public void SetTextureOffset(string name, Vector2 value) => Own().offsets[name] = value;
        public void SetTextureScale(string name, Vector2 value) => Own().scales[name] = value;
        public void EnableKeyword(string keyword) => Own().keywords.Add(keyword);
        public void DisableKeyword(string keyword) => Own().keywords.Remove(keyword);

        public void CopyPropertiesFromMaterial(Material source)
        {
            owner = this;
            shader = source.shader;
            renderQueue = source.renderQueue;
            floats = new Dictionary<string, float>(source.floats);
            vectors = new Dictionary<string, Vector4>(source.vectors);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
            keywords = new HashSet<string>(source.keywords);
        }

        /// <summary>A copy made by Instantiate shares the tables with its original until it first changes one.</summary>
        Material Own()
        {
            if (owner != this)
            {
                CopyPropertiesFromMaterial(this);
            }
            return this;
        }
    }
}
