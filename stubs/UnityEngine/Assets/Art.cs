// Stand-in for UnityEngine.Sprite, Texture, Texture2D, TextureFormat, RenderTexture and Material
// (Unity engine): the art is not part of the code, so these are blank images that keep only their
// name and size (a Texture2D made by the code holds its pixels).
using System;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object
    {
        /// <summary>The sprite's area in its texture; a blank sprite has no size.</summary>
        public Rect rect { get; internal set; }
    }

    public class Texture : Object
    {
        internal int width { get; set; }

        internal int height { get; set; }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    /// <summary>RGB pixels, bottom row first; new ones are black.</summary>
    public class Texture2D : Texture
    {
        private readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>Copies the screen's rectangle to (destX, destY); nothing is drawn, so the
        /// screen is black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
            {
                for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
                {
                    Array.Clear(pixels, (y * width + x) * 3, 3);
                }
            }
        }

        /// <summary>Uploads to the graphics device: nothing to do.</summary>
        public void Apply()
        {
        }

        public byte[] EncodeToJPG()
        {
            byte[] topFirst = new byte[pixels.Length];
            int row = width * 3;
            for (int y = 0; y < height; y++)
            {
                Buffer.BlockCopy(pixels, y * row, topFirst, (height - 1 - y) * row, row);
            }
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WriteJpg(topFirst, width, height, ColorComponents.RedGreenBlue, stream, 75);
                return stream.ToArray();
            }
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        // No graphics memory stands behind the stand-in's texture: nothing to free.
        public void Release()
        {
        }
    }
}
