// Stand-in for Unity's Resources and TextAsset (no Unity here): files under the Resources folder by name; views as GameObjects, text as TextAsset, art as blank placeholders.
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
        static readonly string[] textExts = { ".txt", ".xml", ".json", ".csv", ".bytes" };

        internal static void Reset(string dir) { root = dir; cache.Clear(); }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (IsArt(type)) return Cached(path + "|" + type.Name, () => Blank(type, Path.GetFileName(path)));
            string file = Find(path);
            if (file == null) return null;
            if (file.EndsWith(".prefab"))
            {
                var go = (GameObject)Cached(path, () => ViewLoader.Load(file));
                return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : type.IsInstanceOfType(go) ? go : null;
            }
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            return Cached(path + "|text", () => new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) });
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var k in cache.Where(kv => ReferenceEquals(kv.Value, assetToUnload)).Select(kv => kv.Key).ToList()) cache.Remove(k);
        }

        static Object Cached(string key, Func<Object> make) => cache.TryGetValue(key, out var o) ? o : cache[key] = make();

        // Resources/<path>.<ext>: a view (.prefab) first, then text files.
        static string Find(string path)
        {
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? ""), name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, name + ".*").Where(f => Path.GetFileNameWithoutExtension(f) == name)
                .Where(f => f.EndsWith(".prefab") || textExts.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f.EndsWith(".prefab") ? 0 : 1).ThenBy(f => f, StringComparer.Ordinal).FirstOrDefault();
        }

        // Engine assets other than views and text (Sprite, Texture, AudioClip, Material...).
        internal static bool IsArt(Type t) => typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly && !t.IsAbstract
            && t != typeof(Object) && t != typeof(GameObject) && t != typeof(TextAsset) && !typeof(Component).IsAssignableFrom(t);
        internal static Object Blank(Type t, string name) { var o = (Object)Activator.CreateInstance(t); o.name = name; return o; }
    }
}
