// Stand-in for the Unity player: the frame loop that the engine stand-in runs on. Not a Unity
// class. A start registers its scenes by build index and boots scene 0; then it runs frames, hands
// in a button press or a tap as a frame's input, and reads the scene's objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityPlayer
{
    public static class Player
    {
        public const float step = 0.02f;
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<Object, double> destroyAt = new Dictionary<Object, double>();
        static Action[] scenes;
        static int? sceneToLoad;
        static long frame;

        internal static double now => frame * (double)step;

        /// <summary>Build index of the scene on show.</summary>
        public static int scene { get; private set; }

        /// <summary>The active objects of the scene, kept ones included, in creation order.</summary>
        public static IEnumerable<GameObject> sceneObjects => objects.Where(o => o.activeInHierarchy).ToArray();

        /// <summary>Ends whatever ran before, registers the scenes and loads scene 0.</summary>
        public static void Boot(params Action[] sceneBuilders)
        {
            foreach (GameObject o in objects.ToArray()) { DestroyNow(o); }
            timers.Clear();
            destroyAt.Clear();
            frame = 0;
            scenes = sceneBuilders;
            Load(0);
        }

        /// <summary>Takes a scene-built object out of the scene: an asset, never updated or found.</summary>
        public static void Asset(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children) { Asset(child.gameObject); }
        }

        /// <summary>One frame: Start for new scripts, the input, Update, due invokes and coroutines,
        /// then the frame's destroys and scene load.</summary>
        public static void Frame(Action input = null)
        {
            frame++;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            input?.Invoke();
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) { Send(b, "Update"); }
            foreach (Timer t in timers.Where(t => t.due <= now + 1e-6).OrderBy(t => t.due).ToArray())
            {
                if (!timers.Contains(t)) { continue; }
                // Invokes and coroutines end with their object.
                if (!(t.owner is null) && !t.owner) { timers.Remove(t); continue; }
                t.action();
                if (t.rate > 0f) { t.due += t.rate; } else { timers.Remove(t); }
            }
            foreach (var pending in destroyAt.Where(d => d.Value <= now + 1e-6).ToArray())
            {
                destroyAt.Remove(pending.Key);
                DestroyNow(pending.Key);
            }
            if (sceneToLoad is int next)
            {
                foreach (GameObject o in objects.Where(o => !o.kept && !o.transform.parent).ToArray()) { DestroyNow(o); }
                Load(next);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / step); i++) { Frame(); }
        }

        /// <summary>A tap on an object: OnMouseDown, only while it is active with an enabled collider.</summary>
        public static void Tap(GameObject target)
        {
            BoxCollider2D collider = target ? target.GetComponent<BoxCollider2D>() : null;
            if (!collider || !collider.enabled || !target.activeInHierarchy) { return; }
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray()) { Send(b, "OnMouseDown"); }
        }

        internal static void LoadScene(int index) => sceneToLoad = index;

        internal static void After(float seconds, Action action) => Schedule(null, seconds, 0f, false, action);

        internal static void Schedule(MonoBehaviour owner, float delay, float rate, bool invoke, Action action) =>
            timers.Add(new Timer { owner = owner, due = now + delay, rate = rate, invoke = invoke, action = action });

        // Calls a lifecycle message by name, private ones too, when the script has it.
        internal static void Send(MonoBehaviour target, string message)
        {
            MethodInfo method = target.GetType().GetMethod(message, AnyInstance, Type.EmptyTypes);
            if (target && method != null) { method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null); }
        }

        internal static void AwakeTree(GameObject root)
        {
            foreach (MonoBehaviour b in root.transform.GetComponentsInChildren<MonoBehaviour>()) { Send(b, "Awake"); }
        }

        internal static GameObject Clone(GameObject source)
        {
            var clone = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                var copy = (Component)c.Copy();
                copy.gameObject = clone;
                if (copy is MonoBehaviour b) { b.started = false; }
                clone.components.Add(copy);
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = Clone(child.gameObject);
                childClone.transform.position = child.position;
                childClone.transform.parent = clone.transform;
            }
            return clone;
        }

        internal static void DestroyLater(Object target, float seconds)
        {
            double due = now + seconds;
            if (!destroyAt.TryGetValue(target, out double earlier) || due < earlier) { destroyAt[target] = due; }
        }

        internal static void DestroyNow(Object target)
        {
            if (!target) { return; }
            target.destroyed = true;
            if (target is Component c && !(c is Transform)) { c.gameObject.components.Remove(c); }
            if (!(target is GameObject o)) { return; }
            foreach (Component part in o.components) { part.destroyed = true; }
            foreach (Transform child in o.transform.children.ToArray()) { DestroyNow(child.gameObject); }
            o.transform.parent = null;
            objects.Remove(o);
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            sceneObjects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();

        static void Load(int index)
        {
            sceneToLoad = null;
            scene = index;
            int first = objects.Count;
            scenes[index]();
            foreach (GameObject o in objects.Skip(first).ToArray())
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray()) { Send(b, "Awake"); }
            }
        }
    }

    internal class Timer
    {
        public MonoBehaviour owner;
        public double due;
        public float rate;
        public bool invoke;
        public Action action;
    }
}
