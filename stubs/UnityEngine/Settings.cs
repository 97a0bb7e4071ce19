// Stand-in for the Unity engine: saved settings, the screen and the quality level.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Saved settings, one "key=type:value" line each in a plain file, written at every change so
    /// that they are there after the program restarts.
    /// </summary>
    public static class PlayerPrefs
    {
        public static readonly string DefaultPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-stand-in", "PlayerPrefs.txt");
        static string path = DefaultPath;
        static Dictionary<string, string> values;

        /// <summary>The settings file; a host or test may point it elsewhere.</summary>
        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                    }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return (int)Get(key, "int"); }
        public static float GetFloat(string key) { return Get(key, "float"); }
        public static void SetInt(string key, int value) { Set(key, "int", value); }
        public static void SetFloat(string key, float value) { Set(key, "float", value); }

        static float Get(string key, string type)
        {
            string v;
            if (!Values.TryGetValue(key, out v) || !v.StartsWith(type + ":")) return 0;
            return float.Parse(v.Substring(type.Length + 1), CultureInfo.InvariantCulture);
        }

        static void Set(string key, string type, float value)
        {
            Values[key] = type + ":" + value.ToString("R", CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(path, lines);
        }

        internal static void Reset() { FilePath = DefaultPath; }
    }

    public struct Resolution
    {
        public int width, height;
    }

    /// <summary>
    /// A screen on a 1920x1080 desktop, starting full screen at the desktop's size. As in Unity,
    /// currentResolution is the screen's own while full screen, else the desktop's.
    /// </summary>
    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen;
        public static Resolution currentResolution
        {
            get { return fullScreen ? new Resolution { width = width, height = height } : new Resolution { width = 1920, height = 1080 }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        static Screen() { Reset(); }
        internal static void Reset() { SetResolution(1920, 1080, true); }
    }

    /// <summary>Six quality levels, 0 to 5, starting at 3.</summary>
    public static class QualitySettings
    {
        static int level = 3;

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = Math.Max(0, Math.Min(5, index)); }

        internal static void Reset() { level = 3; }
    }
}
