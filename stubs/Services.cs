// Stand-in for the Unity engine's services (namespace UnityEngine): input, saved preferences, resources,
// the application, sound, particles, cameras and the log. A plain replacement written from the scripts'
// calls, not the engine itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Escape, PageDown, F }

    public static class Input
    {
        internal static KeyCode pressed;
        public static bool GetKeyDown(KeyCode key) => key == pressed;
        /// <summary>
        /// True in the same frame as GetKeyDown, while Host.Press runs; in Unity GetKeyUp is true
        /// on the frame the key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => key == pressed;
    }

    // Kept in memory for the run; a missing key reads 0 or "".
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // The text of Resources/<path>.* beside the program, or null.
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { text = File.ReadAllText(file) };
        }
    }

    public static class Application
    {
        public static readonly string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static readonly string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        public static string identifier = Environment.GetEnvironmentVariable("APP_IDENTIFIER") ?? "com.example.game";

        public static void Quit()
        {
            Console.WriteLine("Application.Quit: the game quits");
            Host.quit = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        // The scene of that build index is loaded at the end of the frame.
        public static void LoadLevel(int index) => Host.level = index;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view for the duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public AudioClip lastPlayed { get; private set; }

        public void Play()
        {
            // Stays true until Stop here, as no clip ever ends; in Unity a non-looping source
            // stops playing when its clip is done.
            isPlaying = true;
            lastPlayed = clip;
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play(bool withChildren = true) => isPlaying = true;
        public void Stop(bool withChildren = true) => isPlaying = false;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    // Stand-in only: plays the engine's part for the example and the tests.
    public static class Host
    {
        public static bool quit;
        internal static int frameCount;
        internal static int? level;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        public static void Register(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static void Load(int buildIndex)
        {
            Unload();
            scenes[buildIndex]();
        }

        public static void Unload()
        {
            foreach (var g in Scene.objects.ToArray())
                Scene.Kill(g);
            Scene.coroutines.Clear();
            Scene.doomed.Clear();
            Scene.started = false;
            level = null;
        }

        // A GameObject kept out of the scene, for Instantiate to copy.
        public static GameObject Prefab(string name, params Type[] components) => new GameObject(name, components) { prefab = true };

        public static void Press(KeyCode key)
        {
            Input.pressed = key;
            Frame();
            Input.pressed = KeyCode.None;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
                Frame();
        }

        public static void Frame(float dt = 1f / 60)
        {
            frameCount++;
            Time.deltaTime = Time.fixedDeltaTime = dt;
            Time.now += dt;
            Scene.Frame();
            if (level is int index)
            {
                level = null;
                if (scenes.ContainsKey(index))
                    Load(index);
                else
                    Debug.Log("Scene with build index " + index + " couldn't be loaded: it is not in the build");
            }
        }
    }
}
