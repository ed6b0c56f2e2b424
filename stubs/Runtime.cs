/*
 * Stand-in for Unity's runtime services and assets (UnityEngine): time, input, camera, screen,
 * logging, PlayerPrefs kept in a file, assets as named placeholders, textures with real pixels,
 * and players (Animator, AudioSource, ParticleSystem, SkinnedMeshRenderer) that record what they
 * were asked. Also the Android activity that shows ads and sells items: an ad and billing
 * stand-in whose calls are logged and recorded, whose ads show nothing, and whose purchases
 * answer unpaid, so it never calls back buysuccess.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }

    public class Camera : Behaviour
    {
        static Camera mainCamera;
        /// <summary>
        /// Always gives a camera, made on first use; Unity returns null when no enabled camera is
        /// tagged MainCamera.
        /// </summary>
        public static Camera main { get { return mainCamera ?? (mainCamera = new Camera()); } }
        /// <summary>A plain mapping: 100 screen pixels make one world unit.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x / 100f, position.y / 100f, position.z); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Application
    {
        static string folder = Path.Combine(AppContext.BaseDirectory, "Data");
        /// <summary>The game's data folder; it can be set, and is made when read.</summary>
        public static string dataPath { get { Directory.CreateDirectory(folder); return folder; } set { folder = value; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Keys and values kept in PlayerPrefs.json in Folder, written on every change.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
        }

        static string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityPlayerPrefs");
        static Store store;

        public static string Folder { get { return folder; } set { folder = value; store = null; } }
        static string FilePath { get { return Path.Combine(folder, "PlayerPrefs.json"); } }
        static Store Data { get { return store ?? (store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store()); } }

        public static bool HasKey(string key) { return Data.Strings.ContainsKey(key) || Data.Ints.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { return Data.Strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Data.Ints.Remove(key); Data.Strings[key] = value; Save(); }
        public static void SetInt(string key, int value) { Data.Strings.Remove(key); Data.Ints[key] = value; Save(); }
        public static void DeleteAll() { store = new Store(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    public class AsyncOperation { }

    public static class Resources
    {
        /// <summary>
        /// Frees nothing; Unity unloads assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T { name = typeof(T).Name }; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    /// <summary>Pixels are stored row by row from the bottom row up, as in Unity.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;
        public int applyCount;

        public Texture2D(int width, int height) : base("Texture2D")
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>
        /// Reads the array directly, so coordinates outside the texture throw or land on another
        /// row, where Unity clamps or repeats them by wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        public Color[] GetPixels(int miplevel = 0) { return (Color[])pixels.Clone(); }
        /// <summary>
        /// Takes an array of any length without a check, where Unity rejects one that does not
        /// match width times height.
        /// </summary>
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        /// <summary>
        /// Only counts calls; in Unity, Apply uploads the pixels to the GPU.
        /// </summary>
        public void Apply() { applyCount++; }

        /// <summary>RGBA PNG bytes, top row first.</summary>
        public byte[] EncodeToPNG()
        {
            byte[] rgba = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 4;
                    rgba[i] = Byte(c.r); rgba[i + 1] = Byte(c.g); rgba[i + 2] = Byte(c.b); rgba[i + 3] = Byte(c.a);
                }
            using (MemoryStream stream = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }

        static byte Byte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255); }
    }

    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class Material : Object { public Material(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class Collider : Component { }

    public class SkinnedMeshRenderer : Component
    {
        public Material material { get; set; }
    }

    public class ParticleSystem : Component
    {
        public int playCount;
        public void Play() { playCount++; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1;
        public bool isPlaying;
        public int playCount;
        /// <summary>
        /// isPlaying stays true until Stop, where in Unity it turns false once the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; playCount++; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Records each request: "trigger show", "play Particle", "rebind".</summary>
    public class Animator : Behaviour
    {
        public List<string> history = new List<string>();
        public void SetTrigger(string name) { history.Add("trigger " + name); }
        public void Play(string stateName) { history.Add("play " + stateName); }
        public void Rebind() { history.Add("rebind"); }
    }

    public class AndroidJavaObject
    {
        /// <summary>Every call the game made to the activity, as "method arg ...".</summary>
        public static readonly List<string> calls = new List<string>();

        /// <summary>
        /// Records and logs the call instead of calling a Java method.
        /// </summary>
        public void CallStatic(string methodName, params object[] args)
        {
            string call = methodName + (args.Length > 0 ? " " + string.Join(" ", args) : "");
            calls.Add(call);
            Debug.Log("[activity] " + call + (methodName == "startbuy" ? " (not paid)" : ""));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject();
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            // Gives the shared activity for currentActivity and the type's default value for any
            // other field, without reading Java.
            return className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (T)(object)activity : default(T);
        }
    }
}
