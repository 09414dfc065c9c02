// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI); Unity itself is not rebuilt. It holds
// only the members that src/ and stubs/ call, plus the host's own calls, marked "stand-in's own". In
// place of screen and speakers it prints a line for each thing a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // Stand-in's own: the scene, its clock and its frames, driven by the host.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(IEnumerator routine, long at)> routines = new List<(IEnumerator, long)>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static long now; // frame time in microseconds

        public static void NewScene()
        {
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            Input.axes.Clear();
        }

        public static void Frame(float seconds)
        {
            now += Micro(seconds);
            Each("FixedUpdate");
            Each("Update");
            foreach (var r in routines.Where(r => r.at <= now).ToList())
            {
                routines.Remove(r);
                Run(r.routine);
            }
            foreach (var g in doomed.ToList())
            {
                if (g.destroyed)
                    continue;
                g.SetActive(false);
                objects.Remove(g);
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                Print(g.name + " destroyed");
            }
            doomed.Clear();
            Input.down.Clear();
        }

        static void Each(string message)
        {
            foreach (var c in objects.SelectMany(o => o.components).ToList())
            {
                if (!c.gameObject.activeSelf)
                    continue;
                if (!c.started)
                {
                    c.started = true;
                    c.Call("Start");
                }
                c.Call(message);
            }
        }

        internal static void Run(IEnumerator routine)
        {
            // Every yielded value must be a WaitForSeconds; yielding null or anything else throws
            // here, where Unity waits one frame for null.
            if (routine.MoveNext())
                routines.Add((routine, now + Micro(((WaitForSeconds)routine.Current).seconds)));
        }

        static long Micro(float seconds) => (long)Math.Round(seconds * 1e6);

        internal static void Print(string line) => Console.WriteLine(line);
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public override string ToString() => name;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Makes an empty object named after the original plus "(Clone)", with only a Transform,
        /// and prints its creation; Unity's Instantiate copies the original's components and
        /// children.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Print(clone.name + " created at " + position);
            return clone;
        }

        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeSelf)
                c.Wake();
            return c;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            Engine.Print(name + (value ? " shown" : " hidden"));
            foreach (var c in components.ToList())
            {
                if (value)
                    c.Wake();
                else
                    c.Call("OnDisable");
            }
        }

        public void SendMessage(string methodName, object value) => Send(methodName, SendMessageOptions.RequireReceiver, value);

        public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, options);

        /// <summary>
        /// Reaches the components even when the object is hidden, unlike Unity, which sends no
        /// messages to inactive objects; a missing required receiver prints a line instead of
        /// logging an error.
        /// </summary>
        void Send(string methodName, SendMessageOptions options, params object[] args)
        {
            bool found = false;
            foreach (var c in components.ToList())
                found |= c.Call(methodName, args);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Engine.Print("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        // Calls the named method, private or public, as Unity finds its messages; false when there is none.
        internal bool Call(string method, params object[] args)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return m != null;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: the frame loop never reads it, so a disabled behaviour still gets
        /// FixedUpdate and Update, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localPosition { get => position; set => position = value; }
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

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
    }

    public class AudioClip : Object
    {
    }

    public static class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Print("sound " + clip + " at " + position);
    }

    public class Animator : Behaviour
    {
        public string state; // stand-in's own: the state last played

        public void Play(string stateName)
        {
            state = stateName;
            Engine.Print(name + " plays " + stateName);
        }
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    public enum KeyCode
    {
        H, P, R, T
    }

    public enum SendMessageOptions
    {
        RequireReceiver, DontRequireReceiver
    }

    public static class Input
    {
        internal static readonly HashSet<string> down = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        // Stand-in's own: a key or button down for the next frame, and an axis held from now on.
        public static void Press(string keyOrButton) => down.Add(keyOrButton);

        public static void Hold(string axisName, float value) => axes[axisName] = value;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString());
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float current;

        /// <summary>
        /// No bounds here: the value is stored and printed as set, where Unity's Slider clamps it
        /// between minValue and maxValue (0 and 1 by default), so the bars' 400 would not hold
        /// there.
        /// </summary>
        public float value
        {
            get => current;
            set
            {
                current = value;
                Engine.Print(name + " slider " + value);
            }
        }
    }

    public class Image : MonoBehaviour
    {
    }
}
