// Stand-in for UnityEngine.Resources and TextAsset (Unity engine, not rebuilt): a text file under the
// output's Resources/ folder is a TextAsset; any other path is a blank placeholder (an inactive prefab
// template outside the scenes, or a 1x1 Texture2D when a texture is asked for), cached per path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string content;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            content = text ?? "";
        }

        public string text
        {
            get { return content; }
        }

        public override string ToString()
        {
            return content;
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>Folder the Resources paths are read from (default: Resources/ beside the program).</summary>
        public static string RootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(RootPath, path + ".txt");
            if ((systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset)) && File.Exists(file))
            {
                return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            if (systemTypeInstance == typeof(TextAsset))
            {
                return null;
            }
            bool prefab = systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject);
            string key = (prefab ? "GameObject" : systemTypeInstance.FullName) + ":" + path;
            Object cached;
            if (cache.TryGetValue(key, out cached) && cached != null)
            {
                return cached;
            }
            Object made;
            if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture))
            {
                made = new Texture2D(1, 1) { name = Path.GetFileName(path) };
            }
            else if (systemTypeInstance == typeof(Sprite))
            {
                made = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
                made.name = Path.GetFileName(path);
            }
            else if (prefab)
            {
                made = UnityHost.CreatePlaceholderAsset(Path.GetFileName(path));
            }
            else
            {
                return null;
            }
            cache[key] = made;
            return made;
        }
    }
}
