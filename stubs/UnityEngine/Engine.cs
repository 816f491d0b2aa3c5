// Stand-in for the Unity engine, which is not rebuilt here: its frame loop, scenes, input, time,
// saved settings and the small static classes the game's scripts call. Engine is the host's side:
// the example registers scenes and drives frames, keys and drags through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static float dragX;
        internal static double time;
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static float drag;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double at;
            public int frame;
        }

        public static IReadOnlyList<GameObject> Objects => objects;
        public static IReadOnlyDictionary<string, object> Prefs => prefs;
        public static string Scene { get; private set; }

        public static void AddScene(int index, string name, Action build)
        {
            scenes[index] = (name, build);
        }

        /// <summary>
        /// Destroys every object that DontDestroyOnLoad does not keep, then builds the scene.
        /// </summary>
        internal static void Load(int index)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.kept)
                {
                    Object.DestroyImmediate(go);
                }
            }
            Application.loadedLevel = index;
            Scene = scenes[index].name;
            scenes[index].build();
        }

        internal static void Load(string name) => Load(scenes.First(s => s.Value.name == name).Key);

        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Drag(float dx) => drag += dx;

        /// <summary>
        /// Runs that many real seconds in frames of 0.1 s.
        /// </summary>
        public static void Step(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds * 10)); i > 0; i--)
            {
                Frame(0.1f);
            }
        }

        static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            (keys, pressed, dragX, drag) = (pressed, new HashSet<KeyCode>(), drag, 0f);
            List<MonoBehaviour> behaviours = objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                if (Runs(b))
                {
                    b.started = true;
                    Guard(() =>
                    {
                        if (Call(b, "Start") is IEnumerator routine)
                        {
                            b.StartCoroutine(routine);
                        }
                    });
                }
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && Runs(b)))
            {
                Guard(() => Call(b, "Update"));
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.frame < frame && time + 1e-6 >= r.at)
                {
                    Resume(r);
                }
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        /// <summary>
        /// Runs a coroutine to its next yield; one whose behaviour was destroyed is dropped.
        /// </summary>
        static void Resume(Routine r)
        {
            routines.Remove(r);
            // Only destruction ends a coroutine here; one whose object is deactivated keeps
            // running, whereas Unity stops it.
            if (!ReferenceEquals(r.owner, null) && !r.owner)
            {
                return;
            }
            Guard(() =>
            {
                if (r.body.MoveNext())
                {
                    // Any yield other than WaitForSeconds, WaitForEndOfFrame included, resumes in
                    // the next frame, whereas Unity resumes WaitForEndOfFrame late in the same
                    // frame.
                    r.at = time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
                    r.frame = frame;
                    routines.Add(r);
                }
            });
        }

        /// <summary>
        /// As in the engine, an exception thrown from a script is printed and the frame goes on.
        /// </summary>
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }

        internal static object Call(object target, string methodName) => target.GetType().GetMethod(methodName, Any, Type.EmptyTypes)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        /// <summary>
        /// Any other axis name gives 0 here, whereas Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? Engine.dragX : 0f;
    }

    public enum RuntimePlatform
    {
        Android
    }

    public class AsyncOperation
    {
    }

    /// <summary>
    /// The game targets Android, so the platform answers Android and the SDK code runs.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string identifier => "com.example.truckgame";
        public static int loadedLevel { get; internal set; }

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void LoadLevel(int index) => Engine.Load(index);

        /// <summary>
        /// The scene is replaced before this returns and the operation carries no progress, whereas
        /// Unity loads over later frames.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            Engine.Load(levelName);
            return new AsyncOperation();
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key) => Engine.prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
        public static string GetString(string key) => Engine.prefs.TryGetValue(key, out object value) && value is string s ? s : "";
        public static void SetInt(string key, int value) => Engine.prefs[key] = value;
        public static void SetString(string key, string value) => Engine.prefs[key] = value;
        public static bool HasKey(string key) => Engine.prefs.ContainsKey(key);
        public static void DeleteAll() => Engine.prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    /// <summary>
    /// Public fields to and from JSON: bad text throws, missing fields keep their defaults.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json also writes public properties, which Unity's JsonUtility leaves out.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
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

        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    /// <summary>
    /// A rotation kept as its Euler angles.
    /// </summary>
    public struct Quaternion
    {
        /// <summary>
        /// Angles are kept exactly as given, so -90 reads back as -90, whereas Unity's eulerAngles
        /// gives values from 0 to 360.
        /// </summary>
        public Vector3 eulerAngles;
    }
}
