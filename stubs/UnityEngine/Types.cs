// Stand-in for the Unity engine's plain types and services, as the game's scripts call them:
// vectors, time, input, the console, scenes, PlayerPrefs, WWW, Animator and data-only components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 unless a caller sets them, unlike Unity, where these read-only
        /// properties report the real window size.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.HeldKeys.Contains(key) && !Engine.HeldLastFrame.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception e)
        {
            Console.WriteLine("Exception: " + e);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The run-time data folder: GAME_DATA, or gamedata in the working directory.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                return Directory.CreateDirectory(string.IsNullOrEmpty(path) ? "gamedata" : path).FullName;
            }
        }

        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Engine.LoadLevelAsync(name);
        }

        /// <summary>
        /// There is no browser: the URL is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Open URL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Quit");
            // Only a flag is set and the process keeps running, unlike Unity, where Quit closes
            // the player.
            Engine.HasQuit = true;
        }
    }

    /// <summary>
    /// The stand-ins' JSON files in the data folder: read whole, or a new value when there is
    /// none yet, and written whole.
    /// </summary>
    internal static class DataFile
    {
        internal static string PathOf(string name)
        {
            return Path.Combine(Application.persistentDataPath, name);
        }

        internal static T Read<T>(string name) where T : new()
        {
            string path = PathOf(name);
            return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path)) : new T();
        }

        internal static void Write<T>(string name, T value)
        {
            File.WriteAllText(PathOf(name), JsonSerializer.Serialize(value));
        }
    }

    public class AsyncOperation
    {
        internal readonly string Scene;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;

        internal AsyncOperation(string scene)
        {
            Scene = scene;
        }
    }

    /// <summary>
    /// Kept as JSON in the data folder, read again when the folder changes.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string file;
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                string path = DataFile.PathOf("prefs.json");
                if (path != file)
                {
                    file = path;
                    values = DataFile.Read<Dictionary<string, string>>("prefs.json");
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return HasKey(key) ? int.Parse(Values[key], CultureInfo.InvariantCulture) : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key)
        {
            return HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : 0;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static void Save()
        {
            DataFile.Write("prefs.json", Values);
        }
    }

    /// <summary>
    /// A file:// URL is read from disk; these machines have no network, so any other URL
    /// answers with an error and nothing is sent out.
    /// </summary>
    public class WWW
    {
        public readonly string error;
        public readonly byte[] bytes = new byte[0];
        /// <summary>
        /// The request completes inside the constructor, so isDone is true at once, unlike Unity's
        /// WWW, which downloads in the background.
        /// </summary>
        public readonly bool isDone = true;

        public WWW(string url)
        {
            try
            {
                if (!url.StartsWith("file://"))
                {
                    throw new IOException("no network to reach " + url);
                }
                bytes = File.ReadAllBytes(new Uri(url).LocalPath);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            // The raw bytes are kept as they came, and width and height stay unchanged, unlike
            // Unity, which decodes PNG or JPG data and resizes the texture.
            texture.data = bytes;
        }
    }

    public class WWWForm
    {
        public readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public void AddField(string fieldName, string value)
        {
            fields[fieldName] = value;
        }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public byte[] data;

        /// <summary>
        /// The format and mipmap arguments are ignored and no pixel data is made, unlike Unity,
        /// which allocates the texture in that format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }
    }

    public enum TextureFormat
    {
        DXT1
    }

    /// <summary>
    /// SetTrigger makes the trigger's name the current state of layer 0. CurrentState is the
    /// stand-in's own: a scene sets the state the animator starts in.
    /// </summary>
    public class Animator : Behaviour
    {
        public string CurrentState = "";

        public void SetTrigger(string name)
        {
            CurrentState = name;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(CurrentState);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1, mass = 1;
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Joint2D : Behaviour
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public int PlayCount;

        /// <summary>
        /// No clip is played. Each call adds to PlayCount and prints a line, marked when muted,
        /// whereas Unity plays the source's clip.
        /// </summary>
        public void Play()
        {
            PlayCount++;
            Debug.Log("Sound " + name + (mute ? " (muted)" : ""));
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is discarded, so nothing adds the required component, unlike Unity, which adds
        /// it alongside the script.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class RawImage : Behaviour
    {
        public Texture2D texture;
    }

    public class Image : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SocialPlatforms
{
}
