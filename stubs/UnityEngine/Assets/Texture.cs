// Stands in for UnityEngine.Texture, Texture2D (a real pixel buffer), RenderTexture and TextureFormat.
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format { get; }
        public Texture2D() : this(256, 256) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height; this.format = format;
        }
        Color[] Pixels => pixels ??= new Color[width * height];
        public Color GetPixel(int x, int y) => Pixels[y * width + x];
        public void SetPixel(int x, int y, Color c) => Pixels[y * width + x] = c;
        public Color[] GetPixels(int miplevel = 0) => (Color[])Pixels.Clone();
        public void SetPixels(Color[] colors, int miplevel = 0) => Array.Copy(colors, Pixels, Pixels.Length);
        public Color GetPixelBilinear(float u, float v) =>
            GetPixel(Math.Clamp((int)(u * width), 0, width - 1), Math.Clamp((int)(v * height), 0, height - 1));
        public void Apply() { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        /// <summary>
        /// Unlike Unity, nothing is decoded: size and pixels stay unchanged, and only null or empty
        /// data gives false.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// Unity's new RenderTexture reports IsCreated false until Create is called or it is first
        /// used; this one starts true.
        /// </summary>
        bool created = true;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public bool IsCreated() => created;
        public void Release() => created = false;
    }
}
