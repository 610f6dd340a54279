// Stand-in for Unity's assets, resources, application paths, preferences, screen and log, written
// for this project. Assets are read from Application.dataPath/Resources by file name; what renders
// only records its state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class MovieTexture : Texture
    {
        public AudioClip audioClip { get; internal set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public bool isReadyToPlay { get { return true; } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Reads a movie from a local file URL.</summary>
    public class WWW
    {
        readonly string url;
        public WWW(string url) { this.url = url; }
        /// <summary>
        /// Always true, since movie reads the file on each call; in Unity a WWW completes over
        /// later frames.
        /// </summary>
        public bool isDone { get { return true; } }
        public MovieTexture movie { get { return (MovieTexture)Resources.Read(new Uri(url).LocalPath, typeof(MovieTexture)); } }
    }

    public class Material
    {
        public Texture mainTexture { get; set; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>The asset at Resources/path with any extension, or null when absent or of another type.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
            return file == null ? null : Read(file, systemTypeInstance);
        }

        /// <summary>The folder's assets in name order.</summary>
        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(Application.dataPath, "Resources", path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Read(f, typeof(Object))).Where(o => o != null).ToArray();
        }

        internal static Object Read(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                case ".jpg":
                    asset = type == typeof(Sprite) ? (Object)new Sprite() : new Texture2D();
                    break;
                case ".wav":
                case ".ogg":
                    asset = new AudioClip();
                    break;
                case ".ogv":
                    asset = new MovieTexture { audioClip = new AudioClip { name = name } };
                    break;
                default:
                    return null;
            }
            asset.name = name;
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class Application
    {
        static string persistentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game");

        /// <summary>The Assets folder beside the program.</summary>
        public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Assets");

        /// <summary>A writable folder that exists, made on first use.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(persistentPath); return persistentPath; }
            // Settable here, unlike Unity, where persistentDataPath and dataPath are read-only.
            set { persistentPath = value; }
        }
    }

    /// <summary>Kept in memory for the life of the program.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height stay 0 until SetResolution, and setting fullScreen only records the
        /// value. Unity reports the real window's size and changes its mode.
        /// </summary>
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, whereas Unity sends it to the editor console and the player
        /// log.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }
}
