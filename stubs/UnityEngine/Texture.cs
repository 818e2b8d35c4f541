// Stand-in for Unity's textures (Texture, Texture2D, RenderTexture, ImageConversion): nothing is
// drawn, but sizes are real: LoadImage reads the size from PNG/JPEG bytes and keeps them,
// EncodeToPNG writes a valid PNG of the texture's size and pixels.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, DXT1 = 10, DXT5 = 12 }

    public partial class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public partial class RenderTexture : Texture
    {
        /// <summary>The texture that ReadPixels reads (null: the screen).</summary>
        public static RenderTexture active { get; set; }

        public RenderTexture() : this(256, 256, 24) { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public partial class Texture2D : Texture
    {
        Color32[] pixels;
        /// <summary>The image bytes last loaded, while the pixels are untouched since.</summary>
        byte[] loaded;

        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Resize(width, height);
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }

        void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color32[w * h];
            loaded = null;
        }

        /// <summary>Reads the active render texture or the screen; nothing is drawn there, so the area reads as clear.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = Math.Max(destY, 0); y < Math.Min(destY + (int)source.height, height); y++)
                for (int x = Math.Max(destX, 0); x < Math.Min(destX + (int)source.width, width); x++)
                    pixels[y * width + x] = new Color32(0, 0, 0, 0);
            loaded = null;
        }

        public void Apply() { }
        public void Compress(bool highQuality) => format = TextureFormat.DXT5;

        /// <summary>Takes the size from PNG or JPEG bytes and keeps them; false (texture unchanged) for anything else.</summary>
        public bool LoadImage(byte[] data)
        {
            if (!ImageSize(data, out int w, out int h)) return false;
            Resize(w, h);
            loaded = data;
            format = TextureFormat.RGBA32;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            if (loaded != null && IsPng(loaded)) return loaded;
            return Png.Encode(width, height, pixels);
        }

        static bool IsPng(byte[] d) => d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G';

        static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null) return false;
            if (IsPng(d))
            {
                w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
                h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
                return w > 0 && h > 0;
            }
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
            // JPEG: walk the segments up to a start-of-frame marker, which holds height then width.
            for (int i = 2; i + 9 < d.Length;)
            {
                if (d[i] != 0xFF) return false;
                byte marker = d[i + 1];
                int length = d[i + 2] << 8 | d[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    h = d[i + 5] << 8 | d[i + 6];
                    w = d[i + 7] << 8 | d[i + 8];
                    return w > 0 && h > 0;
                }
                i += 2 + length;
            }
            return false;
        }

        /// <summary>A minimal PNG writer: 8-bit RGBA, no filtering, one zlib stream.</summary>
        static class Png
        {
            static readonly uint[] crcTable = new uint[256];
            static Png()
            {
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    crcTable[n] = c;
                }
            }

            public static byte[] Encode(int width, int height, Color32[] pixels)
            {
                var raw = new MemoryStream();
                // PNG rows run top to bottom; Unity's pixel rows run bottom to top.
                for (int y = height - 1; y >= 0; y--)
                {
                    raw.WriteByte(0);
                    for (int x = 0; x < width; x++)
                    {
                        Color32 p = pixels[y * width + x];
                        raw.WriteByte(p.r); raw.WriteByte(p.g); raw.WriteByte(p.b); raw.WriteByte(p.a);
                    }
                }
                var packed = new MemoryStream();
                using (var z = new ZLibStream(packed, CompressionLevel.Fastest, true)) raw.WriteTo(z);

                var png = new MemoryStream();
                png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A });
                var header = new byte[13];
                WriteInt(header, 0, width);
                WriteInt(header, 4, height);
                header[8] = 8; // bit depth
                header[9] = 6; // colour type: RGBA
                Chunk(png, "IHDR", header);
                Chunk(png, "IDAT", packed.ToArray());
                Chunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }

            static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

            static void Chunk(Stream s, string type, byte[] data)
            {
                var b = new byte[4];
                WriteInt(b, 0, data.Length);
                s.Write(b);
                byte[] typeAndData = new byte[4 + data.Length];
                Encoding.ASCII.GetBytes(type).CopyTo(typeAndData, 0);
                data.CopyTo(typeAndData, 4);
                s.Write(typeAndData);
                uint crc = 0xFFFFFFFF;
                foreach (byte x in typeAndData) crc = crcTable[(crc ^ x) & 0xFF] ^ (crc >> 8);
                WriteInt(b, 0, (int)~crc);
                s.Write(b);
            }
        }
    }

    public static partial class ImageConversion
    {
        public static bool LoadImage(Texture2D tex, byte[] data) => tex.LoadImage(data);
    }
}
