// Stand-in for the game engine's Texture2D (not the engine itself): pixels in memory, JPEG through ImageSharp.
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
    /// <summary>
    /// Pixels are kept row by row from the bottom row up, as the engine orders them.
    /// </summary>
    public class Texture2D : Object
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            pixels = (Color[])colors.Clone();
        }

        /// <summary>Changes the size; the pixels become blank.</summary>
        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            return true;
        }

        public void Apply()
        {
        }

        /// <summary>Copies a screen area to (destX, destY); the screen is blank white.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = destY; y < Mathf.Min(height, destY + (int)source.height); y++)
            {
                for (int x = destX; x < Mathf.Min(width, destX + (int)source.width); x++)
                {
                    pixels[y * width + x] = Color.white;
                }
            }
        }

        /// <summary>Loads PNG or JPEG bytes, taking their size.</summary>
        public bool LoadImage(byte[] data)
        {
            using (Image<Rgba32> image = Image.Load<Rgba32>(data))
            {
                Resize(image.Width, image.Height);
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        Rgba32 p = image[x, height - 1 - y];
                        pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
                    }
                }
            }
            return true;
        }

        public byte[] EncodeToJPG(int quality = 75)
        {
            using (Image<Rgba32> image = new Image<Rgba32>(width, height))
            using (MemoryStream stream = new MemoryStream())
            {
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        Color c = pixels[y * width + x];
                        image[x, height - 1 - y] = new Rgba32(c.r, c.g, c.b, c.a);
                    }
                }
                image.SaveAsJpeg(stream, new JpegEncoder { Quality = quality });
                return stream.ToArray();
            }
        }
    }
}
