// Plain stand-in for the Unity engine (UnityEngine): time, input, screen, application, preferences,
// resources, camera, renderers, particles, animator and audio. Nothing is drawn or heard: the state is kept.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float fixedDeltaTime => Engine.FrameTime;
    }

    public static class Input
    {
        public static bool anyKeyDown => Engine.keyDown;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size here; Unity reports the actual screen or window.
        /// </summary>
        public static int width = 1024;
        public static int height = 768;
    }

    public enum SystemLanguage { Chinese, English, Unknown }

    public static class Application
    {
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese
            : CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>Loads the scene at the end of the frame: all but the objects kept on load are destroyed.</summary>
        public static void LoadLevel(string name) => Engine.levelToLoad = name;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static string GetString(string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => prefs[key] = value;
        public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    public static class Resources
    {
        /// <summary>The asset registered at path; missing sound art is a blank clip named after its path.</summary>
        public static Object Load(string path) => Engine.assets.TryGetValue(path, out Object asset) ? asset : null;
        /// <summary>
        /// A missing clip gives a blank one here; Unity returns null.
        /// </summary>
        public static T Load<T>(string path) where T : Object =>
            Load(path) as T ?? (typeof(T) == typeof(AudioClip) ? new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) } as T : null);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>The camera of the object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        float PixelsPerUnit => Screen.height / (2 * orthographicSize);
        public Vector3 WorldToScreenPoint(Vector3 p) =>
            new Vector3((p.x - transform.position.x) * PixelsPerUnit + Screen.width / 2f, (p.y - transform.position.y) * PixelsPerUnit + Screen.height / 2f, p.z - transform.position.z);
        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit + transform.position.x, (p.y - Screen.height / 2f) / PixelsPerUnit + transform.position.y, p.z + transform.position.z);
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class ParticleRenderer : Renderer { }

    public class Sprite : Object { }
    public class Mesh : Object { }

    public class ParticleSystem : Component
    {
        public float startSpeed, startSize = 1, startLifetime = 5, emissionRate = 10;
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>Not a Unity member: the state that Play last started, for the host to check.</summary>
        public string playing;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => playing = stateName;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1;
        bool playing;
        float startTime;
        public bool isPlaying => playing && (loop || Time.time < startTime + (clip?.length ?? 0));
        public void Play()
        {
            playing = true;
            startTime = Time.time;
            Engine.Played.Add((Time.time, clip?.name));
        }
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1) => Engine.Played.Add((Time.time, oneShot.name));
        public void Stop() => playing = false;
    }
}
