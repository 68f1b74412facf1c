// Stand-in for the Unity engine: textures (Texture, Texture2D). A Texture2D keeps its
// pixels in memory; LoadImage reads the size of a PNG or JPEG; nothing is drawn.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        [SerializeField] internal int m_Width;
        [SerializeField] internal int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        [field: SerializeField] public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[Math.Max(0, width * height)];
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = new Color(1f, 1f, 1f, 1f);
        }

        internal Texture2D() : this(1, 1) { }

        // A coordinate outside the texture is clamped or wrapped by the texture's wrap mode.
        int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Clamp)
            {
                x = Mathf.Clamp(x, 0, m_Width - 1);
                y = Mathf.Clamp(y, 0, m_Height - 1);
            }
            else
            {
                x = ((x % m_Width) + m_Width) % m_Width;
                y = ((y % m_Height) + m_Height) % m_Height;
            }
            return y * m_Width + x;
        }

        public Color GetPixel(int x, int y) => m_Pixels.Length == 0 ? Color.clear : m_Pixels[Index(x, y)];

        public void SetPixel(int x, int y, Color color)
        {
            if (m_Pixels.Length > 0) m_Pixels[Index(x, y)] = color;
        }

        public Color[] GetPixels() => (Color[])m_Pixels.Clone();

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    result[j * blockWidth + i] = GetPixel(x + i, y + j);
            return result;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != m_Pixels.Length) throw new UnityException("SetPixels: wrong number of pixels");
            Array.Copy(colors, m_Pixels, colors.Length);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }

        /// <summary>
        /// In this stub, Apply has an empty body, whereas in Unity it uploads pending pixel changes
        /// to the GPU. Pixel reads here never depend on Apply being called.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        /// <summary>
        /// In this stub every pixel becomes default Color (all channels zero), whereas Unity leaves
        /// the contents undefined after a resize.
        /// </summary>
        public void Resize(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
        }

        // Reads the image size from a PNG or JPEG header; the pixels stay blank (nothing is drawn).
        public bool LoadImage(byte[] data)
        {
            // Unlike Unity, which decodes the image's real colours, this only finds the size. For
            // a JPEG it looks only at SOF markers C0 to C3, then fills every pixel with white.
            if (data == null || data.Length < 24) return false;
            int w = 0, h = 0;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            else if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        h = (data[i + 5] << 8) | data[i + 6];
                        w = (data[i + 7] << 8) | data[i + 8];
                        break;
                    }
                    i += 2 + len;
                }
            }
            if (w <= 0 || h <= 0) return false;
            Resize(w, h);
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.white;
            return true;
        }
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }
}
