// Stand-in for Unity's Font (UnityEngine): a named font asset; nothing is drawn.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        public Material material { get; set; }
        public int fontSize { get; set; }
        public bool dynamic { get; set; } = true;

        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font(fontname) { fontSize = size };
    }
}
