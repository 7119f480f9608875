// Stand-in for Unity's Texture and Texture2D (UnityEngine): pixels kept in memory; EncodeToPNG writes a real PNG of them; missing art is blank.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        Texture2D owner;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            mipmapCount = mipChain ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(width, height)), 2)) : 1;
            Allocate(width, height);
        }

        public TextureFormat format { get; private set; }
        public int mipmapCount { get; private set; }

        /// <summary>A 4x4 white texture, as Unity's.</summary>
        public static Texture2D whiteTexture => Filled(new Color32(255, 255, 255, 255));
        /// <summary>
        /// Each read of these builds a new texture, whereas Unity returns the same built-in texture
        /// each time.
        /// </summary>
        public static Texture2D blackTexture => Filled(new Color32(0, 0, 0, 255));

        static Texture2D Filled(Color32 c)
        {
            var t = new Texture2D(4, 4);
            Array.Fill(t.pixels, c);
            return t;
        }

        void Allocate(int w, int h)
        {
            base.width = w;
            base.height = h;
            pixels = new Color32[w * h];
            owner = this;
        }

        public Color GetPixel(int x, int y) => ToColor(pixels[Index(x, y)]);

        public void SetPixel(int x, int y, Color color)
        {
            Own();
            pixels[Index(x, y)] = ToColor32(color);
        }

        /// <summary>
        /// Takes one pixel with no blending, unlike Unity, which interpolates between the
        /// neighbouring pixels.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) => GetPixel((int)(u * width), (int)(v * height));

        public Color[] GetPixels() => Array.ConvertAll(pixels, ToColor);

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    result[j * blockWidth + i] = GetPixel(x + i, y + j);
                }
            }
            return result;
        }

        public void SetPixels(Color[] colors)
        {
            Own();
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = ToColor32(colors[i]);
            }
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            Own();
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    pixels[(y + j) * width + x + i] = ToColor32(colors[j * blockWidth + i]);
                }
            }
        }

        public Color32[] GetPixels32() => (Color32[])pixels.Clone();

        public void SetPixels32(Color32[] colors)
        {
            Own();
            Array.Copy(colors, pixels, pixels.Length);
        }

        /// <summary>
        /// Does nothing: Unity uploads pixel changes to the GPU here, but this stub draws nothing
        /// and its reads use the array directly.
        /// </summary>
        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false)
        {
        }

        public bool Resize(int width, int height)
        {
            Allocate(width, height);
            return true;
        }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            this.format = format;
            return Resize(width, height);
        }

        /// <summary>Nothing is rendered here, so the screen read is opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            Own();
            int w = Math.Min((int)source.width, width - destX);
            int h = Math.Min((int)source.height, height - destY);
            for (int j = 0; j < h; j++)
            {
                for (int i = 0; i < w; i++)
                {
                    pixels[(destY + j) * width + destX + i] = new Color32(0, 0, 0, 255);
                }
            }
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24 && format != TextureFormat.RGB565;
            return Png.Encode(width, height, pixels, alpha);
        }

        /// <summary>Loads a PNG (8-bit, non-interlaced); other data leaves the texture as it is and returns false.</summary>
        public bool LoadImage(byte[] data, bool markNonReadable = false)
        {
            if (!Png.TryDecode(data, out int w, out int h, out Color32[] decoded))
            {
                return false;
            }
            base.width = w;
            base.height = h;
            pixels = decoded;
            owner = this;
            return true;
        }

        public byte[] GetRawTextureData()
        {
            // Always four bytes per pixel in r, g, b, a order, without mip levels, whatever the
            // format; Unity returns the data in the texture's own format with its mip chain.
            var bytes = new byte[pixels.Length * 4];
            for (int i = 0; i < pixels.Length; i++)
            {
                bytes[i * 4] = pixels[i].r;
                bytes[i * 4 + 1] = pixels[i].g;
                bytes[i * 4 + 2] = pixels[i].b;
                bytes[i * 4 + 3] = pixels[i].a;
            }
            return bytes;
        }

        /// <summary>A copy made by Instantiate shares the pixels with its original until it first changes one.</summary>
        void Own()
        {
            if (owner != this)
            {
                pixels = (Color32[])pixels.Clone();
                owner = this;
            }
        }

        int Index(int x, int y)
        {
            x = Math.Clamp(x, 0, width - 1);
            y = Math.Clamp(y, 0, height - 1);
            return y * width + x;
        }

        static Color ToColor(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);

        static Color32 ToColor32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));

        static byte ToByte(float f) => (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        ETC_RGB4 = 34,
        ETC2_RGBA8 = 47
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp,
        Mirror,
        MirrorOnce
    }
}
