// Stand-in for the Unity engine (namespace UnityEngine). Unity can't run here, so this is not the
// engine: it holds only the members the game's scripts call, and behaves as Unity does where they
// rely on it (object activation, Awake/OnEnable/Start/Update/OnGUI, coroutines, delayed destroys).
// EngineHost is the host's part that Unity's player loop plays: it runs frames and starts new runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        // As in Unity, a destroyed object, or a component of one, compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Gone(a) && Gone(b);
        static bool Gone(Object o) => o is null || o.destroyed || o is Component c && c.gameObject.destroyed;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only a GameObject can be destroyed here: passing a component fails the cast and throws,
        /// whereas Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => EngineHost.destroys.Add(((GameObject)obj, EngineHost.clock + t));

        /// <summary>
        /// The clone gets shallow copies of the original's components but none of its children, and
        /// the rotation is ignored. Unity copies the whole hierarchy and gives the clone its own
        /// serialized arrays and lists.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = false };
            foreach (Component c in original.components.Skip(1))
            {
                copy.Attach(c.Copy());
            }
            copy.transform.position = position;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            // A new component's null arrays, lists, strings and serializable classes start empty, as
            // Unity's serializer leaves them.
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(component) == null))
            {
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(component, "");
                else if (t.IsArray) f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)) f.SetValue(component, Activator.CreateInstance(t));
            }
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Refresh();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        // Delivers OnEnable/OnDisable to this object's and its children's behaviours whose state changed.
        internal void Refresh()
        {
            foreach (MonoBehaviour mb in EngineHost.objects.Where(g => g.IsUnder(this)).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                mb.Refresh();
            }
        }

        bool IsUnder(GameObject root) => ReferenceEquals(this, root) || (transform.parent is object && transform.parent.gameObject.IsUnder(root));

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                received |= mb.Call(methodName, args) != null;
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        internal void Remove()
        {
            List<GameObject> tree = EngineHost.objects.Where(g => g.IsUnder(this)).ToList();
            tree.ForEach(g => g.destroyed = true);
            Refresh();
            EngineHost.objects.RemoveAll(tree.Contains);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);

        internal Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour mb) mb.awoken = mb.started = mb.on = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it calls no OnEnable or OnDisable until the object's
        /// activation next changes. Unity's enabled property reacts at once.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, on;

        internal void Refresh()
        {
            bool live = enabled && gameObject.activeInHierarchy;
            if (live == on) return;
            on = live;
            if (!live)
            {
                EngineHost.routines.ForEach(r => r.done |= ReferenceEquals(r.owner, this));
                Call("OnDisable");
                return;
            }
            // Awake runs only once the behaviour is enabled as well as active. Unity calls it on
            // an active object even when the script is disabled.
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (on) Call("OnEnable");
        }

        // Calls the named method, private too, when this script has one taking these arguments, and
        // returns what it returns (the method itself when that is nothing); null when there is none.
        internal object Call(string method, params object[] args)
        {
            MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) ?? m;
        }

        public Coroutine StartCoroutine(string methodName, object value = null) =>
            Run((IEnumerator)Call(methodName, value == null ? new object[0] : new[] { value }));

        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine);

        Coroutine Run(IEnumerator body)
        {
            EngineHost.Routine routine = new EngineHost.Routine { owner = this, body = body };
            EngineHost.routines.Add(routine);
            routine.Resume();
            return routine;
        }

        public void StopCoroutine(Coroutine routine) => ((EngineHost.Routine)routine).done = true;

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        /// <summary>
        /// Positions are world positions not tied to the parent: moving a parent leaves its
        /// children where they are, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
        public Transform parent;

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => forward = (worldPosition - position).normalized;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject other) { gameObject = other; }
    }

    // The physics engine isn't rebuilt: a force is taken as one fixed step of 0.02 s on a mass of 1.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity = velocity + force * 0.02f;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class RenderTexture : Object { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() => $"(x:{x:0.00}, y:{y:0.00}, width:{width:0.00}, height:{height:0.00})";
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public enum EventType { Layout, Repaint }

    public class Event
    {
        public static Event current;
        public EventType type;
    }

    // The renderer isn't rebuilt: it draws nothing and logs where it would draw.
    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, RenderTexture texture, Material mat) => Debug.Log("DrawTexture " + texture?.name + " at " + screenRect);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in memory and EngineHost.Reset clears them, whereas Unity keeps
        /// PlayerPrefs between runs.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        /// <summary>
        /// Only logs, and the program keeps running, where a Unity player would quit.
        /// </summary>
        public static void Quit() => Debug.Log("Application.Quit");
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        internal int scene;
        internal float step;
    }

    public class Coroutine
    {
        internal Coroutine() { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(GameObject obj, double at)> destroys = new List<(GameObject, double)>();
        internal static double clock;

        internal class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wakeAt;
            public bool done;

            // Runs to the next yield: null waits a frame, WaitForSeconds that much game time.
            public void Resume()
            {
                if (!body.MoveNext()) done = true;
                else wakeAt = clock + (body.Current is WaitForSeconds wait ? wait.seconds : 0);
            }
        }

        /// <summary>Clears the engine for a new run: no objects, clock at zero, time scale 1.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            clock = 0;
            Time.timeScale = 1;
            PlayerPrefs.ints.Clear();
            Advertisements.Advertisement.ready = true;
            SceneManager.Reset();
        }

        /// <summary>Runs frames of the given length of game time, as Unity's player loop does.</summary>
        public static void Run(float seconds, int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.deltaTime = seconds * Time.timeScale;
                clock += Time.deltaTime;
                SceneManager.Progress();
                foreach (MonoBehaviour mb in Live().Where(mb => mb.on && !mb.started))
                {
                    mb.started = true;
                    mb.Call("Start");
                }
                foreach (MonoBehaviour mb in Live().Where(mb => mb.on))
                {
                    mb.Call("Update");
                }
                foreach (Routine routine in routines.ToList())
                {
                    if (!routine.done && clock >= routine.wakeAt - 1e-4) routine.Resume();
                }
                routines.RemoveAll(r => r.done);
                foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
                {
                    Event.current = new Event { type = type };
                    foreach (MonoBehaviour mb in Live().Where(mb => mb.on)) mb.Call("OnGUI");
                }
                foreach ((GameObject obj, double at) in destroys.Where(d => clock >= d.at - 1e-4).ToList())
                {
                    destroys.Remove((obj, at));
                    obj.Remove();
                }
            }
        }

        static List<MonoBehaviour> Live() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(mb => mb.on).ToList();
    }
}
