// Stand-in for Unity 4's engine services (Application, Resources, PlayerPrefs, Time, Input, Screen, Debug, GUI, WWW)
// and its asset types: plain state holders, with Resources read from the game's src/Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXDashboardPlayer, OSXWebPlayer, WindowsWebPlayer, Android, LinuxPlayer }
    public enum ThreadPriority { Low, BelowNormal, Normal, High }
    public enum KeyCode { None, F1, F2, LeftControl, LeftShift }
    public enum ScaleMode { StretchToFill }
    public enum WrapMode { Default, Loop }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum FocusType { Passive }
    public enum EventType { mouseDown, mouseUp, Ignore }
    public enum FullScreenMovieControlMode { CancelOnInput }
    public enum FullScreenMovieScalingMode { AspectFit, Fill }

    public static class Application
    {
        internal static string levelName = "";

        public static string loadedLevelName { get { return levelName; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string dataPath { get { return Resources.Root(); } }
        public static string streamingAssetsPath { get { return Path.Combine(Resources.Root(), "StreamingAssets"); } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                // Unity builds this path from the company and product names in the user's data
                // folder; here it comes from an environment variable or is a folder under the temp
                // directory.
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "SilentScreamII");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(string name) { Player.LoadLevel(name, false); }
        public static void LoadLevelAdditive(string name) { Player.LoadLevel(name, true); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { Player.LoadLevel(name, true); return new AsyncOperation(); }

        internal static bool quit;
        public static void Quit() { quit = true; Debug.Log("Application.Quit"); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        /// <summary>The host registers a prefab under a path before the game loads it; it leaves the scene.</summary>
        public static void Register(string path, GameObject prefab)
        {
            foreach (GameObject g in prefab.transform.SelfAndDescendants()) { g.isAsset = true; Player.objects.Remove(g); }
            prefabs[path] = prefab;
        }

        internal static string Root()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) return Path.Combine(d.FullName, "src");
            return Directory.GetCurrentDirectory();
        }

        static string FindFile(string path)
        {
            foreach (string ext in new[] { ".txt", ".xml", ".bytes" })
            {
                string file = Path.Combine(Root(), "Resources", path + ext);
                if (File.Exists(file)) return file;
            }
            return null;
        }

        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out Object prefab)) return prefab;
            string file = FindFile(path);
            if (file != null) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path), isAsset = true };
            // a blank placeholder of the kind the game keeps in that folder: a sound under Audio/, else a prefab
            if (path.StartsWith("Audio/")) return Load(path, typeof(AudioClip));
            // A path with no asset still yields an object from this overload, whereas Unity
            // returns null.
            return new GameObject(Path.GetFileName(path), false);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (prefabs.TryGetValue(path, out Object prefab))
                return prefab is GameObject g && typeof(Component).IsAssignableFrom(systemTypeInstance) ? (Object)g.GetComponent(systemTypeInstance.Name) : prefab;
            if (systemTypeInstance == typeof(TextAsset))
            {
                string file = FindFile(path);
                return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path), isAsset = true };
            }
            // Apart from text, a missing path gives a blank object of the requested type, where
            // Unity returns null.
            if (typeof(Component).IsAssignableFrom(systemTypeInstance))
                return new GameObject(Path.GetFileName(path), false).AddComponent(systemTypeInstance);
            var blank = (Object)Activator.CreateInstance(systemTypeInstance, true);
            blank.name = Path.GetFileName(path);
            blank.isAsset = true;
            return blank;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
        /// <summary>For a test's own call only: nothing in the game or the stand-ins writes a key.</summary>
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public static class Time
    {
        static float scale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get { return scale; } set { scale = value; } }

        /// <summary>
        /// realtimeSinceStartup advances by the fixed step each frame, not by the wall clock as in
        /// Unity.
        /// </summary>
        internal static void Advance(float step) { deltaTime = step * scale; time += deltaTime; realtimeSinceStartup += step; }
        internal static void Reset() { time = 0f; deltaTime = 0f; realtimeSinceStartup = 0f; scale = 1f; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static bool mouseDown;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0 is known here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); mouseDown = false; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; set; }
        public static bool lockCursor { get; set; }
        public static bool showCursor { get; set; } = true;
        public static int sleepTimeout { get; set; }
        public static Resolution[] resolutions { get { return new[] { new Resolution { width = width, height = height } }; } }
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public class TextAsset : Object
    {
        readonly string content;
        internal TextAsset(string content) { this.content = content; }
        public string text { get { return content; } }
    }

    public class AudioClip : Object { }
    public class ScriptableObject : Object { }
    public class TrackedReference { }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D() { }
        /// <summary>
        /// Always white, and ReadPixels below copies nothing, so pixels read back never reflect the
        /// screen as they would in Unity.
        /// </summary>
        public Color GetPixel(int x, int y) { return new Color(1f, 1f, 1f, 1f); }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply(bool updateMipmaps) { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
    }

    public class Material : Object
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public Texture mainTexture { get; set; }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get; internal set; }
    }

    public class WWW
    {
        readonly byte[] data;

        public WWW(string url)
        {
            string file = url.StartsWith("file://") ? url.Substring(7) : url;
            // Only local files are read, and at once; a missing file gives empty data and no
            // error, where Unity's WWW would set its error field.
            data = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
        }

        public byte[] bytes { get { return data; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
    }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie " + path);
            return true;
        }
    }

    public class GUIContent { }

    public class GUIStyle
    {
        /// <summary>
        /// Any name gives a blank style, whereas Unity looks the name up in the current GUI skin.
        /// </summary>
        public static implicit operator GUIStyle(string str) { return new GUIStyle(); }
    }

    public static class GUI
    {
        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }

        /// <summary>A grid of texts, xCount a row: a mouse-up inside it chooses the cell under the mouse, else the selection stays.</summary>
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
        {
            Event e = Event.current;
            if (e.type != EventType.mouseUp || !position.Contains(e.mousePosition)) return selected;
            int rows = (texts.Length + xCount - 1) / xCount;
            int cell = (int)((e.mousePosition.y - position.y) * rows / position.height) * xCount + (int)((e.mousePosition.x - position.x) * xCount / position.width);
            return cell < texts.Length ? cell : selected;
        }
    }

    public static class GUIUtility
    {
        static int nextId;
        public static int hotControl { get; set; }
        /// <summary>
        /// IDs keep growing with each call, whereas Unity hands the same control the same ID in
        /// each OnGUI pass of a frame.
        /// </summary>
        public static int GetControlID(int hint, FocusType focus) { return ++nextId; }
    }

    public class Event
    {
        internal EventType type = EventType.Ignore;
        public static Event current { get; set; } = new Event();
        public Vector2 mousePosition { get; set; }
        public EventType GetTypeForControl(int controlID) { return type; }
    }

    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type required;
        public RequireComponent(Type requiredComponent) { required = requiredComponent; }
    }
}
