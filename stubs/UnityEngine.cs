// Stand-in for the Unity engine (not available here): only the members the game's scripts call, with Unity's
// behaviour where the game rests on it, plus a small host side (Host) that runs frames and input for the player and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        /// <summary>
        /// Destroy acts at once here and takes a component off its object straight away, while
        /// Unity waits until the end of the current frame. A GameObject passed here is only flagged
        /// and stays listed, so Find still returns it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component) component.gameObject.components.Remove(component);
        }

        /// <summary>
        /// The stub casts the target to GameObject, so passing a component throws here, while Unity
        /// keeps that component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string name;
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public static GameObject Find(string name)
        {
            return all.Find(go => go.activeSelf && go.name == name);
        }

        /// <summary>
        /// Unlike Unity, this stub calls no OnEnable or OnDisable when the active state changes.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Unity calls Awake and OnEnable during AddComponent, but this stub calls neither.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!Send(methodName, value)) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal bool Send(string methodName, object value = null)
        {
            bool received = false;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                received |= behaviour.Call(methodName, value);
            return received;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string name { get { return gameObject.name; } }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        /// <summary>
        /// The stub adds the angles straight onto eulerAngles with no wrap into 0 to 360. Unity
        /// rotates in local space and reports angles normalized to that range.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            eulerAngles = eulerAngles + eulers;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        MethodInfo Method(string methodName)
        {
            return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        internal bool Call(string methodName, object value = null)
        {
            var method = Method(methodName);
            if (method == null || destroyed) return false;
            var args = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        public void StartCoroutine(string methodName)
        {
            Host.StartCoroutine(this, (IEnumerator)Method(methodName).Invoke(this, null));
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("sound " + name);
        }

        /// <summary>
        /// The stub ignores the delay and plays at once, and isPlaying never turns false, unlike
        /// Unity, where it clears when the clip ends.
        /// </summary>
        public void PlayDelayed(float delay)
        {
            Play();
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Debug.Log("particles " + name);
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Camera
    {
        public static readonly Camera main = new Camera();

        /// <summary>
        /// The stub returns the point unchanged, where Unity maps screen pixels through the
        /// camera's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // Unity's == is approximate: the vectors are closer than 1e-5.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
        }

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode? held;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key)
        {
            return held == key;
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        internal static int? next;
        public static int loadedLevel { get; internal set; }

        // Loads at the end of the frame, as Unity does.
        public static void LoadLevel(int index)
        {
            if (index >= 0 && index < Host.levels.Length) next = index;
            else Debug.Log("Level '" + index + "' (-1) couldn't be loaded because it has not been added to the build settings.");
        }

        public static void OpenURL(string url)
        {
            Debug.Log("open " + url);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    // The host side: Unity's player loop and input, driven by the player and the tests.
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }

        internal static Action[] levels = new Action[0];
        static readonly List<Routine> routines = new List<Routine>();
        static GameObject pressed;
        static string mouseEvent;

        // Drops every object, kept ones too.
        public static void Reset()
        {
            GameObject.all.Clear();
            routines.Clear();
            Application.next = null;
            Cursor.visible = true;
            Input.held = null;
            mouseEvent = null;
        }

        // Loads level 0 of the given level builders and runs its first frame.
        public static void Start(Action[] levelBuilders)
        {
            Reset();
            levels = levelBuilders;
            Load(0);
            Frame();
        }

        static void Load(int index)
        {
            GameObject.all.RemoveAll(go => !go.kept);
            Application.loadedLevel = index;
            Debug.Log("level " + index);
            levels[index]();
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeSelf;
        }

        public static void Frame()
        {
            var behaviours = GameObject.all.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var behaviour in behaviours.Where(b => !b.started && Live(b)))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            if (mouseEvent != null) pressed.Send(mouseEvent);
            mouseEvent = null;
            foreach (var behaviour in behaviours)
                if (behaviour.started && Live(behaviour)) behaviour.Call("Update");
            // Coroutines here pause while their object is inactive and resume later, and they keep
            // running after their component is destroyed. Unity stops them in both cases.
            foreach (var routine in routines.ToArray())
            {
                if (!GameObject.all.Contains(routine.owner.gameObject)) routines.Remove(routine);
                else if (routine.owner.gameObject.activeSelf && (routine.wait -= Time.deltaTime) <= 0) Step(routine);
            }
            if (Application.next is int index)
            {
                Application.next = null;
                Load(index);
            }
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--) Frame();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (routine.steps.MoveNext()) routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0;
            else routines.Remove(routine);
        }

        // A frame with the mouse pressed on the target, at its position.
        public static void Press(GameObject target)
        {
            pressed = target;
            Input.mousePosition = target.transform.position;
            Mouse("OnMouseDown");
        }

        // A frame with the pressed mouse moved to the world point (x, y).
        public static void MoveMouse(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Mouse("OnMouseDrag");
        }

        public static void Release()
        {
            Mouse("OnMouseUp");
        }

        static void Mouse(string message)
        {
            mouseEvent = message;
            Frame();
        }

        // A frame with the key held.
        public static void Hold(KeyCode key)
        {
            Input.held = key;
            Frame();
            Input.held = null;
        }
    }
}
