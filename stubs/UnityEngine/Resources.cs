// Stand-in for Unity's Resources and TextAsset (no Unity here): files under the Resources folder by name; views as GameObjects, other files as TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    public static class Resources
    {
        static string root = "Resources";
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void Reset(string dir) { root = dir; cache.Clear(); }

        // The game asks for views (GameObject) and text files (TextAsset) only.
        public static Object Load(string path, Type type) => Load(path);
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out var o)) return o;
            string dir = Path.Combine(root, Path.GetDirectoryName(path)), name = Path.GetFileName(path);
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
            if (file == null) return null;
            return cache[path] = file.EndsWith(".prefab") ? ViewLoader.Load(file) : new TextAsset { name = name, text = File.ReadAllText(file) };
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var k in cache.Where(kv => ReferenceEquals(kv.Value, assetToUnload)).Select(kv => kv.Key).ToList()) cache.Remove(k);
        }
    }
}
