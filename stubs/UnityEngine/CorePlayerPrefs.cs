// Stand-in for UnityEngine's PlayerPrefs: int/float/string values kept in a file (playerprefs.txt) under EngineHost.PersistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values;

        private static string FilePath
        {
            get { return Path.Combine(EngineHost.PersistentDataPath, "playerprefs.txt"); }
        }

        // Forgets the in-memory copy; the file is read again on next use.
        internal static void Unload()
        {
            s_Values = null;
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, object>();
                    try
                    {
                        if (File.Exists(FilePath))
                        {
                            foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                            {
                                string[] parts = line.Split('\t');
                                if (parts.Length != 3)
                                {
                                    continue;
                                }
                                string key = Uri.UnescapeDataString(parts[1]);
                                string raw = Uri.UnescapeDataString(parts[2]);
                                switch (parts[0])
                                {
                                    case "i":
                                        s_Values[key] = int.Parse(raw, CultureInfo.InvariantCulture);
                                        break;
                                    case "f":
                                        s_Values[key] = float.Parse(raw, CultureInfo.InvariantCulture);
                                        break;
                                    default:
                                        s_Values[key] = raw;
                                        break;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("PlayerPrefs: cannot read " + FilePath + ": " + e.Message);
                    }
                }
                return s_Values;
            }
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string raw = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(Uri.EscapeDataString(raw)).Append('\n');
            }
            try
            {
                Directory.CreateDirectory(EngineHost.PersistentDataPath);
                string tmp = FilePath + ".tmp";
                File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
                if (File.Exists(FilePath))
                {
                    File.Delete(FilePath);
                }
                File.Move(tmp, FilePath);
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot write " + FilePath + ": " + e.Message);
            }
        }

        private static void Set(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            Values[key] = value;
            // Every Set rewrites the whole file at once. Unity keeps changes in memory until Save
            // is called or the application quits.
            Save();
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return key != null && Values.ContainsKey(key);
        }
    }
}
