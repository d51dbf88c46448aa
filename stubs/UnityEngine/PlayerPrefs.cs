// Stand-in for UnityEngine.PlayerPrefs (Unity engine, not rebuilt): int/float/string values with defaults,
// kept in playerprefs.xml under Application.persistentDataPath, loaded lazily, written on Save().
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string loadedFrom;
        private static readonly object sync = new object();

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.xml"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                string file = FilePath;
                if (values == null || loadedFrom != file)
                {
                    values = new Dictionary<string, object>();
                    loadedFrom = file;
                    if (File.Exists(file))
                    {
                        foreach (XElement e in XDocument.Load(file).Root.Elements("pref"))
                        {
                            string key = (string)e.Attribute("key");
                            string type = (string)e.Attribute("type");
                            string v = e.Value;
                            values[key] = type == "int" ? int.Parse(v, CultureInfo.InvariantCulture)
                                : type == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                        }
                    }
                }
                return values;
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            lock (sync)
            {
                object v;
                return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
            }
        }

        private static void Set(string key, object value)
        {
            lock (sync)
            {
                Values[key] = value;
            }
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static bool HasKey(string key)
        {
            lock (sync)
            {
                return Values.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (sync)
            {
                Values.Remove(key);
            }
        }

        public static void DeleteAll()
        {
            lock (sync)
            {
                Values.Clear();
            }
        }

        /// <summary>
        /// Values reach the file only through this call, which UnityHost.Quit makes; Unity also
        /// writes the preferences by itself when the application quits.
        /// </summary>
        public static void Save()
        {
            lock (sync)
            {
                XElement root = new XElement("playerprefs");
                foreach (KeyValuePair<string, object> pair in Values)
                {
                    string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                    string text = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture)
                        : System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                    root.Add(new XElement("pref", new XAttribute("key", pair.Key), new XAttribute("type", type), text));
                }
                new XDocument(root).Save(FilePath);
            }
        }
    }
}
