// Stand-in for the engine's assets and storage (not the engine): Resources.Load from the game's
// Resources folder, textures read from PNG files, PlayerPrefs kept in a JSON file between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>A texture sized from a PNG's header, or null when the bytes are no PNG.</summary>
        public static Texture2D FromPng(string name, byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return null;
            int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            int h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return new Texture2D(w, h) { name = name };
        }
    }

    public class AnimationClip : Object { }
    public class Font : Object { }
    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static string RootPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        static Dictionary<string, string> s_files;

        /// <summary>The asset at this path (without extension, case ignored), or null when absent.</summary>
        public static Object Load(string path, Type type = null)
        {
            if (s_files == null)
                s_files = Directory.Exists(RootPath) ? Directory.EnumerateFiles(RootPath, "*", SearchOption.AllDirectories)
                    .GroupBy(f => Path.ChangeExtension(Path.GetRelativePath(RootPath, f), null).Replace('\\', '/').ToLowerInvariant())
                    .ToDictionary(g => g.Key, g => g.First()) : new Dictionary<string, string>();
            string file;
            if (!s_files.TryGetValue(path.ToLowerInvariant(), out file)) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset;
            switch (Path.GetExtension(file))
            {
                case ".png": asset = Texture2D.FromPng(name, File.ReadAllBytes(file)); break;
                case ".anim": asset = new AnimationClip { name = name }; break;
                default: asset = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
            }
            return type == null || type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class PlayerPrefs
    {
        static string s_filePath = Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
        static Dictionary<string, JsonElement> s_values = Read();

        /// <summary>The file the preferences live in; setting it reloads them from there.</summary>
        public static string FilePath
        {
            get { return s_filePath; }
            set { s_filePath = value; s_values = Read(); }
        }

        static Dictionary<string, JsonElement> Read()
        {
            return File.Exists(s_filePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(s_filePath)) : new Dictionary<string, JsonElement>();
        }

        static void Set(string key, object value) { s_values[key] = JsonSerializer.SerializeToElement(value); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return s_values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return s_values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return s_values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue; }
        public static bool HasKey(string key) { return s_values.ContainsKey(key); }
        public static void DeleteKey(string key) { s_values.Remove(key); }
        public static void Save() { File.WriteAllText(s_filePath, JsonSerializer.Serialize(s_values)); }
    }
}
