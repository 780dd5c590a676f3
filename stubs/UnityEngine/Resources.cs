// Stand-in for Unity's Resources: text files from the game's Resources folder, blank assets and placeholder prefabs for the rest.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The Resources folder next to the running game (a test may point it at files of its own).</summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The text file whose path without extension is the one asked for, or null.</summary>
        static TextAsset Text(string path)
        {
            var dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }

        /// <summary>A text asset if there is such a file, else the placeholder prefab of that name.</summary>
        public static Object Load(string path) { return (Object)Text(path) ?? Placeholders.Prefab(path); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset)) return Text(path);
            if (type == typeof(GameObject)) return Placeholders.Prefab(path);
            if (type == typeof(Object)) return Load(path);
            return Placeholders.Blank(type, Path.GetFileName(path));
        }

        /// <summary>The assets of a folder in name order: its text files, or as many blank assets as the shape table gives.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                var dir = Path.Combine(Folder, path);
                if (!Directory.Exists(dir)) return new T[0];
                return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => (T)(Object)new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
            }
            Shapes.folders.TryGetValue(path, out int n);
            return Enumerable.Range(0, n).Select(i => (T)Placeholders.Blank(typeof(T), path.Split('/').Last() + i)).ToArray();
        }

        public static void UnloadAsset(Object assetToUnload) { }
    }
}
