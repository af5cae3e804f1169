// Stand-in for the Unity engine's PlayerPrefs: kept in a plain text file, one "type key=value" a
// line, at the path in PLAYERPREFS_PATH or playerprefs.txt in the working directory; written on
// every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string[]> values;

        private static string path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt"; }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string s = get(key, "int");
            return s == null ? defaultValue : int.Parse(s, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            string s = get(key, "float");
            return s == null ? defaultValue : float.Parse(s, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return get(key, "string") ?? defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            set(key, "string", value);
        }

        public static void DeleteKey(string key)
        {
            load().Remove(key);
            save();
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string[]>();
            save();
        }

        private static string get(string key, string type)
        {
            string[] v;
            return load().TryGetValue(key, out v) && v[0] == type ? v[1] : null;
        }

        private static void set(string key, string type, string value)
        {
            load()[key] = new[] { type, value };
            save();
        }

        private static Dictionary<string, string[]> load()
        {
            if (values == null)
            {
                values = new Dictionary<string, string[]>();
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int space = line.IndexOf(' ');
                        int equals = line.IndexOf('=');
                        if (space > 0 && equals > space)
                        {
                            values[line.Substring(space + 1, equals - space - 1)] = new[] { line.Substring(0, space), line.Substring(equals + 1) };
                        }
                    }
                }
            }
            return values;
        }

        private static void save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string[]> kv in values)
            {
                lines.Add(kv.Value[0] + " " + kv.Key + "=" + kv.Value[1]);
            }
            File.WriteAllLines(path, lines);
        }
    }
}
