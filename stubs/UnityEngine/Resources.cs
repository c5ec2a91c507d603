// Stand-in for Unity's Resources: loads assets from the Resources folder beside the assemblies
// (EngineHost.ResourcesPath): .txt as TextAsset, .prefab (JSON) as a template GameObject, .png as
// Texture2D, .wav as AudioClip; nothing found gives null. Each path is loaded once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();
        private static readonly string[] sExtensions = { ".txt", ".prefab", ".png", ".wav" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>The first asset of that type at the path, trying the extensions in turn.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (string ext in sExtensions)
            {
                string file = Path.Combine(EngineHost.ResourcesPath, path + ext);
                if (!sCache.TryGetValue(file, out Object asset) && File.Exists(file))
                {
                    asset = LoadFile(file, ext);
                    asset.name = Path.GetFileName(path);
                    sCache[file] = asset;
                }
                if (systemTypeInstance.IsInstanceOfType(asset))
                {
                    return asset;
                }
            }
            return null;
        }

        private static Object LoadFile(string file, string ext)
        {
            switch (ext)
            {
                case ".txt":
                    return new TextAsset(File.ReadAllText(file, Encoding.UTF8));
                case ".prefab":
                    return PrefabLoader.Load(File.ReadAllText(file, Encoding.UTF8));
                case ".png":
                    byte[] png = File.ReadAllBytes(file);
                    return new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
                default:
                    return new AudioClip(Path.GetFileNameWithoutExtension(file));
            }
        }

        private static int BigEndian(byte[] b, int at)
        {
            return b.Length < at + 4 ? 0 : (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }
}
