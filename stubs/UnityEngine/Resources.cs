// Stand-in for the Unity engine's Resources, TextAsset, Texture, Texture2D, Material and Shader (own code, written from the game's calls).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
        public byte[] bytes { get { return (byte[])data.Clone(); } }
    }

    public enum TextureFormat { ARGB32, RGBA32 }
    public enum FilterMode { Point, Bilinear }

    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    /// <summary>A texture is its pixels (white at first); there is no device to upload them to.</summary>
    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
        }

        public static Texture2D whiteTexture { get { return new Texture2D(4, 4) { name = "WhiteTexture" }; } }

        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        public void Apply() { }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureScale = Vector2.one;
        public Shader shader;
        internal Material(string name) { this.name = name; mainTexture = new Texture2D(1, 1) { name = name }; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, unlike Unity, which returns null when no shader of
        /// that name is found.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Reset() { loaded.Clear(); }

        public static Object Load(string path) { return Load(path, null); }

        // Text files under <output>/Resources are TextAssets; any other path is missing art: a blank placeholder.
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + (type == null ? "" : type.FullName);
            Object found;
            if (loaded.TryGetValue(key, out found) && found != null) return found;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            string file = FindFile(path);
            if (file != null && (type == null || type == typeof(TextAsset) || type == typeof(Object)))
                found = new TextAsset(name, File.ReadAllBytes(file));
            else if (type == typeof(TextAsset))
                found = null;
            else if (type == typeof(Material) || type == null && path.StartsWith("Materials/", StringComparison.Ordinal))
                found = new Material(name);
            else if (type == typeof(Texture) || type == typeof(Texture2D) || type == null && path.StartsWith("Textures/", StringComparison.Ordinal))
                found = new Texture2D(1, 1) { name = name };
            else
            {
                // A path with no matching file gives a placeholder prefab here, unlike Unity,
                // where Resources.Load returns null for an asset that does not exist.
                GameObject prefab = new GameObject(name, true);
                prefab.placeholder = true;
                found = prefab;
                if (type != null && typeof(Component).IsAssignableFrom(type)) found = prefab.GetComponent(type);
            }
            loaded[key] = found;
            return found;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> p in new List<KeyValuePair<string, Object>>(loaded))
                if (p.Value == assetToUnload) loaded.Remove(p.Key);
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string exact = full + ".txt";
            if (File.Exists(exact)) return exact;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)) return f;
            return null;
        }
    }
}
