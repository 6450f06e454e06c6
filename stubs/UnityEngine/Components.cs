// Stand-in for the Unity engine (not rebuilt): assets, renderers, audio, 2D physics parts, UI
// parts and the engine's static services, with only the members the game's scripts call. Nothing
// is drawn or played.
using System;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Texture : Object { public int width, height; }
    public class Sprite : Object { public Texture texture = new Texture(); }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text; }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class MeshRenderer : Renderer { }
    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        public int maxParticles;
        public void Play() { }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    // Every 2D collider is a circle about its object's position.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>
        /// A collider of any other type, such as PolygonCollider2D, is a circle of half its largest
        /// scale here, unlike Unity, which uses the collider's own shape.
        /// </summary>
        internal virtual float Radius => 0.5f * Scale;
        internal float Scale => Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius * Scale;
    }

    public class PolygonCollider2D : Collider2D { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Only Escape is defined, so the key command accepts nothing else, whereas Unity's KeyCode
    /// lists every key.
    /// </summary>
    public enum KeyCode { Escape }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>
        /// Held keys come from Engine.Keys, which the host fills, not from a keyboard as in Unity.
        /// </summary>
        public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime, time, realtimeSinceStartup;
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d");
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) => Engine.PendingLevel = name;
    }

    public static class Resources
    {
        public static Object Load(string path) => Load<Object>(path);

        // A TextAsset is the file of that path, extension dropped, under Resources beside the build.
        public static T Load<T>(string path) where T : Object
        {
            T found = LoadAll<T>(path).FirstOrDefault();
            if (found != null || !typeof(T).IsAssignableFrom(typeof(TextAsset))) return found;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }

        public static T[] LoadAll<T>(string path) where T : Object => Engine.Assets.TryGetValue(path, out var found) ? found.OfType<T>().ToArray() : new T[0];
    }

    // The platform that is active until a sign-in service activates its own: sign-in fails.
    public static class Social
    {
        public static ISocialPlatform Active = new SignedOut();
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();

        internal class SignedOut : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback(false);
            public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
            public void ShowLeaderboardUI() => Debug.Log("Not signed in");
            public void ShowAchievementsUI() => Debug.Log("Not signed in");
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    // JoyStick_Script imports this namespace; its drag events come from the host (Engine's caller).
    public class EventSystem : MonoBehaviour { }
}
