// Stand-in for the Unity engine, not Unity itself: only the members the game's scripts call,
// doing the work they rely on, and a small player loop (Engine) for a host program to drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        // Active objects only, in the order they were made.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && component is MonoBehaviour script)
                Engine.Call(script, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        // Calls the method of that name, public or not, on every script of this object.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
                Engine.Call(script, methodName, value);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // This object first, then its active children, depth first.
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Where(c => c.gameObject.activeSelf)
                .Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs on scaled time, so a time scale of 0 holds it.
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Camera : Behaviour { }

    public class Collider : Component { }

    public class SkinnedMeshRenderer : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (enabled)
                Console.WriteLine($"sound: {clip.name} at volume {volumeScale}");
        }
    }

    public class AnimationClip : Object { }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationState
    {
        public string name;
        public int layer;
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name] => states.GetValueOrDefault(name);

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { name = newName };

        public void CrossFade(string animation) => CrossFade(animation, 0.3f, PlayMode.StopSameLayer);

        // Blending is not modelled: the named clip, when this Animation has it, is the one now playing.
        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            if (states.ContainsKey(animation))
                playing = animation;
        }

        public bool IsPlaying(string name) => playing == name;

        public IEnumerator GetEnumerator() => states.Values.GetEnumerator();
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }

        internal static void Advance(float unscaledDeltaTime)
        {
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
    }

    // The stand-in's player loop, for the host to drive in place of Unity's.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

        // One frame: Start once for scripts not yet started, Update on active enabled scripts,
        // then the Invokes now due, earliest first.
        public static void Frame(float unscaledDeltaTime)
        {
            Time.Advance(unscaledDeltaTime);
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && Runs(s)))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.started && Runs(s)))
                Call(script, "Update");
            foreach (var due in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(due);
                Call(due.script, due.method);
            }
        }

        // A new scene: every object of the old one is gone, with its pending Invokes.
        internal static void Clear()
        {
            objects.Clear();
            invokes.Clear();
        }

        static bool Runs(MonoBehaviour script) => script.enabled && script.gameObject.activeSelf;

        // As the engine does, an exception in a script is logged and the game goes on.
        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(script, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"exception in {script.GetType().Name}.{method}: {e.InnerException.Message}");
            }
        }
    }
}
