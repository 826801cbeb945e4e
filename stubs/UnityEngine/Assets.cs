// Stand-ins for the engine's assets and services: TextAsset, Texture, AudioClip, AudioSource (there
// is no sound device: it keeps what plays), Resources (text files beside the build), PlayerPrefs
// (kept in a file), Debug (standard error), WaitForSeconds and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public class Texture : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        // Every clip that PlayOneShot started, oldest first.
        public List<AudioClip> oneShots = new List<AudioClip>();

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip one_shot) { if (one_shot != null) oneShots.Add(one_shot); }
    }

    public static class Resources
    {
        // Reads <folder>/<path>.txt, where the folder is $RESOURCES_DIR or Resources beside the build.
        public static Object Load(string path)
        {
            string folder = Environment.GetEnvironmentVariable("RESOURCES_DIR");
            if (string.IsNullOrEmpty(folder)) folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Path.Combine(folder, path + ".txt");
            if (!File.Exists(file)) return null;
            TextAsset asset = new TextAsset();
            asset.name = Path.GetFileName(path);
            asset.text = File.ReadAllText(file);
            return asset;
        }
    }

    // Kept in $PLAYERPREFS_FILE, or playerprefs.txt beside the build, one "key<TAB>value" a line.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string file()
        {
            string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
            return path;
        }

        static Dictionary<string, string> load()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(file()))
                foreach (string line in File.ReadAllLines(file()))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length == 2) values[parts[0]] = parts[1];
                }
            return values;
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in load()) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(file(), lines);
        }

        static void set(string key, string value) { load()[key] = value; Save(); }

        public static bool HasKey(string key) { return load().ContainsKey(key); }
        public static void DeleteKey(string key) { load().Remove(key); Save(); }
        public static void DeleteAll() { load().Clear(); Save(); }
        public static void SetInt(string key, int value) { set(key, value.ToString()); }
        public static void SetString(string key, string value) { set(key, value.Replace("\t", " ").Replace("\n", " ")); }
        public static int GetInt(string key) { int v; return load().TryGetValue(key, out string s) && int.TryParse(s, out v) ? v : 0; }
        public static string GetString(string key) { return load().TryGetValue(key, out string s) ? s : ""; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.SocialPlatforms
{
    // Only the namespace is used; the game reaches no social platform.
    public interface ISocialPlatform { }
}
