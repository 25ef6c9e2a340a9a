// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement and the
// Android bridge AndroidJavaClass/AndroidJavaObject): a plain engine with no renderer that runs the
// scripts' frame, loads scenes by name from builders that the host registers, hits taps on colliders
// and keeps PlayerPrefs in a file. It holds only the members that src/ and host/ call.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null counts as false here; Unity also treats a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        public Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<Component> Components => components;

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? SceneManager.objects
                .Where(o => o.transform.parent == transform && o.activeInHierarchy)
                .Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c is not null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 position;
        public Transform parent;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => SceneManager.invokes.Add((this, methodName, SceneManager.time + time));

        /// <summary>Runs the routine to its first yield; the frame resumes it after that.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                SceneManager.coroutines.Add(routine);
        }
    }

    /// <summary>
    /// In this stub, yielding this resumes the routine in the next frame like any other yielded
    /// value; Unity resumes it at the end of the same frame.
    /// </summary>
    public class WaitForEndOfFrame { }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    /// <summary>A blank picture, named by what it shows; it is one world unit square.</summary>
    public class Sprite : Object
    {
        public Bounds bounds = new Bounds { size = new Vector3(1, 1, 0) };
    }

    /// <summary>A blank image of the given size.</summary>
    public class Texture2D : Object
    {
        readonly int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public byte[] EncodeToPNG()
        {
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8; // bits per channel
            header[9] = 6; // RGBA
            var pixels = new MemoryStream();
            using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal))
                zlib.Write(new byte[height * (1 + width * 4)]); // each row: filter 0, then transparent pixels
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            var chunk = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(chunk);
            uint crc = 0xFFFFFFFF;
            foreach (var b in chunk)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc >> 1) ^ (0xEDB88320 & (0u - (crc & 1)));
            }
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
    }

    public class Animator : Behaviour
    {
        public void Play(int stateNameHash) => Console.WriteLine("animate " + gameObject.name);
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Behaviour { }

    /// <summary>
    /// Scale and the collider's own shape play no part here, unlike Unity, which tests the
    /// collider's actual geometry.
    /// </summary>
    public static class Physics2D
    {
        /// <summary>The active collider whose box, one unit square around its position, holds the point.</summary>
        public static Collider2D OverlapPoint(Vector2 point) =>
            SceneManager.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider2D>())
                .FirstOrDefault(c => c is not null && c.enabled
                    && Math.Abs(c.transform.position.x - point.x) <= 0.5f && Math.Abs(c.transform.position.y - point.y) <= 0.5f);
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, unlike Unity, which reports the device's screen.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    /// <summary>Maps screen to world one to one.</summary>
    public class Camera : Behaviour
    {
        public static Camera main = new Camera();
        public float orthographicSize = Screen.height / 2f;

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public enum RuntimePlatform { OSXPlayer, WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string persistentDataPath;
        public static string identifier = "com.example.kidsmath";
        public static bool hasQuit;

        public static void LoadLevel(string name) => SceneManager.pending = name;

        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);

        public static void Quit() => hasQuit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)MathF.Round(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    /// <summary>
    /// Here a path with no asset still gives an object; Unity returns null.
    /// </summary>
    public static class Resources
    {
        /// <summary>There is no art: every path gives a blank placeholder named by that path.</summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public enum TouchPhase { Began }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>A tap or a key lasts one frame; the mouse follows the first touch, as on a phone.</summary>
    public static class Input
    {
        static Touch? touch;
        static KeyCode key;
        public static Vector3 mousePosition;

        public static int touchCount => touch.HasValue ? 1 : 0;

        public static Touch GetTouch(int index) => touch.Value;

        public static bool GetMouseButtonDown(int button) => button == 0 && touch.HasValue;

        public static bool GetKeyDown(KeyCode code) => code == key;

        public static void Tap(Vector2 position)
        {
            touch = new Touch { phase = TouchPhase.Began, position = position };
            mousePosition = position;
        }

        public static void PressKey(KeyCode code) => key = code;

        internal static void Clear()
        {
            touch = null;
            key = KeyCode.None;
        }
    }

    /// <summary>Int, float and string values, written to prefs.txt in the data folder by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.txt");

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void SetFloat(string key, float value) => values[key] = value;

        public static void SetString(string key, string value) => values[key] = value;

        public static void Save() =>
            File.WriteAllLines(FilePath, values.Select(p => $"{p.Value.GetType().Name}\t{p.Key}\t{Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"));

        public static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath))
                return;
            foreach (var fields in File.ReadAllLines(FilePath).Select(line => line.Split('\t', 3)))
                values[fields[1]] = Convert.ChangeType(fields[2], Type.GetType("System." + fields[0]), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The phone's Java side: an intent keeps its action, type, flags and extras, a java.io.File checks
    /// the real file, and the activity's startActivity prints the intent.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;
        string action, type;
        int flags;
        readonly List<string> extras = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "setAction":
                    action = (string)args[0];
                    break;
                case "setType":
                    type = (string)args[0];
                    break;
                case "putExtra":
                    extras.Add($"{args[0]}: {args[1]}");
                    break;
                case "addFlags":
                    flags |= (int)args[0];
                    break;
                case "exists":
                    return (T)(object)File.Exists((string)this.args[0]);
            }
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args) => Console.WriteLine($"{methodName} {args[0]}");

        public override string ToString() =>
            className == "android.content.Intent" ? string.Join("\n  ", extras.Prepend($"{action} {type}" + (flags == 0 ? "" : $" flg=0x{flags:x}"))) : string.Join(" ", args);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>Intent constants such as ACTION_SEND, EXTRA_TEXT or FLAG_GRANT_READ_URI_PERMISSION, and the
        /// player's current activity.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            if (fieldName == "FLAG_GRANT_READ_URI_PERMISSION")
                return (T)(object)1;
            var parts = fieldName.Split('_', 2);
            return (T)(object)$"android.intent.{parts[0].ToLowerInvariant()}.{parts[1]}";
        }

        /// <summary>FileProvider.getUriForFile(context, authority, file): the content URI of a file in the data
        /// folder, shared under the name "files" as in the provider's paths.</summary>
        public T CallStatic<T>(string methodName, params object[] args) =>
            (T)(object)new AndroidJavaObject("android.net.Uri",
                $"content://{args[1]}/files/{Path.GetRelativePath(Application.persistentDataPath, args[2].ToString())}");
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        float current;

        public float value
        {
            get => current;
            // Setting the value here raises no onValueChanged event, unlike Unity's Slider.
            set => current = Math.Clamp(value, minValue, maxValue);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The engine's loop: scenes built by name, and the frame that runs their behaviours.</summary>
    public static class SceneManager
    {
        /// <summary>
        /// In this stub every frame advances by this fixed step of scaled time, unlike Unity, where
        /// deltaTime follows real time.
        /// </summary>
        public const float frameStep = 0.02f;
        public static List<GameObject> objects = new List<GameObject>();
        public static string activeScene;
        internal static string pending;
        internal static float time;
        internal static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<IEnumerator> coroutines = new List<IEnumerator>(), tweens = new List<IEnumerator>();
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void Register(string name, Action build) => builders[name] = build;

        /// <summary>The scene's objects go, the named builder runs, and every behaviour of the new scene wakes.</summary>
        public static void LoadScene(string name)
        {
            // The new scene is built and its behaviours are awake before this returns; Unity's
            // LoadScene finishes the load in the next frame.
            objects = new List<GameObject>();
            invokes.Clear();
            coroutines.Clear();
            tweens.Clear();
            pending = null;
            activeScene = name;
            builders[name]();
            foreach (var behaviour in Behaviours())
                Call(behaviour, "Awake");
        }

        /// <summary>Runs one frame; true when it ended by loading a scene.</summary>
        public static bool RunFrame()
        {
            Time.deltaTime = frameStep * Time.timeScale;
            time += Time.deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started && Live(b)))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            RunLive("Update");
            foreach (var due in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(due);
                Call(due.owner, due.method);
            }
            Resume(coroutines);
            Resume(tweens);
            RunLive("LateUpdate");
            // OnGUI runs once per frame here; Unity can call it several times per frame, once per
            // GUI event.
            RunLive("OnGUI");
            Input.Clear();
            if (pending is null)
                return false;
            LoadScene(pending);
            return true;
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList();

        static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static void RunLive(string method)
        {
            foreach (var behaviour in Behaviours().Where(b => b.started))
                if (Live(behaviour))
                    Call(behaviour, method);
        }

        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);

        static void Resume(List<IEnumerator> routines)
        {
            foreach (var routine in routines.ToList())
                if (!routine.MoveNext())
                    routines.Remove(routine);
        }
    }
}
