// Host calls with no Unity twin: what Unity itself does around the scripts (run a frame, press a
// key, start afresh) and what it leaves for the host to read (the last URL opened, quitting).
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in engine.
    /// </summary>
    public static class Host
    {
        public static string OpenedURL { get; internal set; }
        public static bool HasQuit { get; internal set; }

        /// <summary>
        /// Runs one frame that lasts the given seconds of real time.
        /// </summary>
        public static void Frame(float seconds)
        {
            Engine.Frame(seconds);
        }

        /// <summary>
        /// Presses a key; it is down during the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            Input.pressed.Add(key);
        }

        /// <summary>
        /// Starts the whole engine afresh: no objects (kept ones too), saved keys, time, Invokes,
        /// ads, loaded scene or settings remain.
        /// </summary>
        public static void Reset()
        {
            Engine.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Input.pressed.Clear();
            Advertisement.initialized = false;
            SceneManager.names.Clear();
            SceneManager.loadedName = "";
            RenderSettings.skybox = null;
            RenderSettings.ambientLight = default;
            QualitySettings.SetQualityLevel(0);
            OpenedURL = null;
            HasQuit = false;
        }
    }
}
