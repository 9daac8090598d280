// Stand-in for Unity's runtime services that the scripts call: Time, PlayerPrefs, Application,
// SceneManager, Resources, RenderSettings, QualitySettings, Input and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Frame time; deltaTime is the frame's length times timeScale.
    /// </summary>
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Saved int keys, kept in memory for the process.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    /// <summary>
    /// Scene loads by the old API, the store links and quitting; the last two print what they do and
    /// leave it for the host to read.
    /// </summary>
    public static class Application
    {
        public static string loadedLevelName => SceneManager.loadedName;
        public static int loadedLevel => SceneManager.names.IndexOf(SceneManager.loadedName);

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
            Host.OpenedURL = url;
        }

        public static void Quit()
        {
            Console.WriteLine("Application quit");
            Host.HasQuit = true;
        }
    }

    /// <summary>
    /// Assets from the game's Resources folder: a new asset of the asked type when a file path.* is
    /// there, else null.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(file) + ".*").Length == 0)
            {
                return null;
            }
            Object asset = systemTypeInstance == typeof(GameObject) ? new GameObject(path, false) : (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }
    }

    /// <summary>
    /// The scene's sky and ambient light.
    /// </summary>
    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static Color ambientLight { get; set; }
    }

    /// <summary>
    /// The chosen quality level.
    /// </summary>
    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            level = index;
        }

        public static int GetQualityLevel()
        {
            return level;
        }
    }

    public enum KeyCode
    {
        E,
        Escape
    }

    /// <summary>
    /// Keys: a key the host pressed is down during the next frame.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
        }
    }

    /// <summary>
    /// The console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scene loads: every scene object not kept is destroyed and the new scene's name and index are
    /// set; there are no scene files, so the host builds the new scene's objects.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly List<string> names = new List<string>();
        internal static string loadedName = "";

        public static void LoadScene(string sceneName)
        {
            if (!names.Contains(sceneName))
            {
                names.Add(sceneName);
            }
            foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null && !o.kept).ToList())
            {
                go.DestroyTree();
            }
            loadedName = sceneName;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(names[sceneBuildIndex]);
        }
    }
}
