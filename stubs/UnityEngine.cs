// Stand-in for the Unity engine (namespace UnityEngine): a plain, headless imitation of the members
// that the game scripts call. Not Unity: objects, components, Unity's null, Instantiate, Destroy,
// messages by name, invokes and coroutines run on the frame loop in Player.cs; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityPlayer;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // Unity's null: a destroyed object equals null and converts to false.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = Player.Clone(source);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            Player.AwakeTree(clone);
            if (original is GameObject) { return (T)(Object)clone; }
            return (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static void Destroy(Object obj, float t = 0f) => Player.DestroyLater(obj, t);

        public static void DestroyImmediate(Object obj) => Player.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = (target as GameObject)?.transform ?? ((Component)target).transform;
            while (t.parent) { t = t.parent; }
            t.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag, with no OnEnable or OnDisable message, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        // Awake comes from the player once the scene or clone is complete, not from here.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Player.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(gameObject.components.OfType<T>());
            foreach (Transform child in transform.children) { found.AddRange(child.GetComponentsInChildren<T>()); }
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain world position that does not follow the parent, unlike Unity, where moving a
        /// parent moves its children.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Player.Schedule(this, time, repeatRate, true, () => Player.Send(this, methodName));

        public void CancelInvoke() => Player.timers.RemoveAll(t => t.owner == this && t.invoke);

        // Runs the coroutine to its first yield now, then resumes it after each WaitForSeconds.
        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, Player.AnyInstance, Type.EmptyTypes);
            Step((IEnumerator)method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        void Step(IEnumerator routine)
        {
            if (!this || !routine.MoveNext()) { return; }
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
            Player.Schedule(this, wait, 0f, false, () => Step(routine));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Drops z from the text, unlike Unity, whose Vector3 text shows all three parts.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##})");
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
                from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        // The float form includes max, the int form excludes it.
        public static float Range(float min, float max) => min + (max - min) * (float)(generator.Next(int.MaxValue) / (double)(int.MaxValue - 1));

        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Always one fixed step of 0.02 per frame, unlike Unity, which gives the measured time of
        /// the last frame.
        /// </summary>
        public static float deltaTime => Player.step;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to the console, unlike Unity, which writes to its log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // A per-user folder, under the platform's configuration folder (XDG_CONFIG_HOME on Linux).
        public static string persistentDataPath =>
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "word-game")).FullName;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    // Reads the Resources/ folder copied beside the program.
    public static class Resources
    {
        static string Folder(string path) => Path.Combine(AppContext.BaseDirectory, "Resources", path);

        /// <summary>
        /// A missing file throws here, unlike Unity, which returns null.
        /// </summary>
        public static Object Load(string path) =>
            new TextAsset { name = path, text = File.ReadAllText(Folder(path) + ".txt") };

        // One asset per file, named after the file, in the sheet's order: "2" before "10".
        public static T[] LoadAll<T>(string path) where T : Object, new() =>
            Directory.GetFiles(Folder(path)).Select(Path.GetFileNameWithoutExtension)
                .OrderBy(n => n.Length).ThenBy(n => n, StringComparer.Ordinal)
                .Select(n => new T { name = n }).ToArray();
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class BoxCollider2D : Behaviour { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Ignores whether the Camera is enabled, unlike Unity, which returns only an enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets the flag and prints a line; nothing plays, unlike Unity.
        /// </summary>
        public void Play() { isPlaying = true; Console.WriteLine($"music: {clip?.name} plays"); }

        public void Stop() { isPlaying = false; Console.WriteLine($"music: {clip?.name} stops"); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine($"sound: {clip?.name}");
    }

    // Public fields, handed on to System.Text.Json; malformed JSON throws ArgumentException.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException(e.Message, e); }
        }
    }
}
