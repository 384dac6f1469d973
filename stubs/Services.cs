// Stand-in for Unity's input, saved settings, assets, rendering, sound, application and social services, not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Stationary, Ended }

    public enum KeyCode { Space, Escape }

    public class Touch
    {
        public Vector3 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseDown;

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Only button 0 can be down, unlike Unity, which also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class PlayerPrefs
    {
        private const string Store = "PlayerPrefs.txt";
        private static Dictionary<string, int> prefs;

        private static Dictionary<string, int> Prefs => prefs ??= File.Exists(Store)
            ? File.ReadAllLines(Store).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Prefs.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            // Every change is written to the file at once, unlike Unity, which keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        private static void Save() => File.WriteAllLines(Store, Prefs.Select(p => p.Key + "=" + p.Value));
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.Assets.TryGetValue(path, out Object asset) ? asset : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        private Material current;

        public Material material
        {
            get => current ??= new Material();
            set => current = value;
        }
    }

    public class TrailRenderer : Renderer { }

    public class Animator : Component { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public void Play() => Console.WriteLine($"Speaker plays {clip?.name}" + (loop ? $", looped at volume {volume}" : ""));
        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine($"Speaker plays {oneShot?.name}");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string identifier { get; set; }

        public static void Quit() => Engine.Quit = true;
        public static void OpenURL(string url) => Console.WriteLine("Opens " + url);
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// Writes an empty file, unlike Unity, which saves the screen as a PNG image.
        /// </summary>
        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename, new byte[0]);
    }

    public static class Social
    {
        public static GooglePlayGames.PlayGamesPlatform Active { get; set; }
        public static GooglePlayGames.PlayGamesPlatform localUser => Active.localUser;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
