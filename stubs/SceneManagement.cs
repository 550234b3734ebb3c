/*
 * Stand-in for the game engine's scene loading and saved preferences (UnityEngine.SceneManagement,
 * UnityEngine.PlayerPrefs). The host fills the table of scene builders by build index; a load
 * happens at the end of the frame. PlayerPrefs live in memory and Save() writes them to
 * playerprefs.txt in the working directory, read back at first use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static readonly List<Action> scenes = new List<Action>();

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.sceneIndex };

        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        /// <summary>Its progress rises by a half at the end of each frame; the frame after it reaches 1, the scene loads.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.pendingAsyncScene = sceneBuildIndex;
            return Engine.pendingAsync = new AsyncOperation();
        }
    }
}

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values => values ??= Read();

        static Dictionary<string, object> Read()
        {
            Dictionary<string, object> read = new Dictionary<string, object>();
            if (File.Exists(FileName))
            {
                foreach (string[] p in File.ReadAllLines(FileName).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
                    read[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
            }
            return read;
        }

        public static void Save()
            => File.WriteAllLines(FileName, Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));

        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
    }
}
