// Stand-in for the Unity engine: objects, behaviours, input, time and the frame loop that runs them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A copy of the object in the scene, with copies of its components pointing at the copy.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored here, unlike Unity, which gives the copy that
            // rotation.
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            copy.components.Clear();
            foreach (var c in original.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            FrameLoop.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        /// <summary>
        /// Only the flag changes in this stub; Unity also sends OnEnable or OnDisable to the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            // Public lists start empty, as the engine's serializer leaves them.
            foreach (var f in typeof(T).GetFields().Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null))
            {
                f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 forward = Vector3.forward;

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 point)
        {
            var d = point - position;
            if (d.magnitude > 0)
            {
                forward = d / d.magnitude;
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these keys exist here, so the host rejects any other name. Unity's KeyCode has many
        /// more keys, numbered differently.
        /// </summary>
        None, Return, A, D, E, I, J, K, L, O, U
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel => 0;
        /// <summary>
        /// The level argument is ignored and the registered scene is rebuilt when the current frame
        /// ends, unlike Unity, which loads the level with that index.
        /// </summary>
        public static void LoadLevel(int level) => FrameLoop.reload = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    // The engine's own part: builds the scene the host registers and runs it in frames of 0.02 s.
    public static class FrameLoop
    {
        public const float step = 0.02f;
        public static List<GameObject> objects = new List<GameObject>();
        internal static bool reload;
        static Action build;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Starts the game: the clock at 0, no keys held, the scene built.
        public static void Start(Action scene)
        {
            build = scene;
            Time.time = 0;
            Input.held.Clear();
            Load();
        }

        static void Load()
        {
            objects.Clear();
            touching.Clear();
            reload = false;
            build();
        }

        public static void Run(float seconds, params KeyCode[] keys)
        {
            for (int n = (int)MathF.Round(seconds / step); n > 0; n--)
            {
                Frame(keys);
            }
        }

        static void Frame(KeyCode[] keys)
        {
            Input.before = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            Time.deltaTime = step;
            Time.time += step;
            var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
            var behaviours = live.OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            behaviours.ForEach(b => Send(b, "FixedUpdate"));
            live.OfType<Rigidbody>().ToList().ForEach(r => r.Step(step));
            Triggers(live.OfType<Collider>().ToList());
            behaviours.ForEach(b => Send(b, "Update"));
            if (reload)
            {
                Load();
            }
        }

        static void Send(Component c, string message, params object[] args) =>
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

        // Tells a trigger's behaviours when another collider begins or stops overlapping it.
        static void Triggers(List<Collider> colliders)
        {
            // Unlike Unity, no Rigidbody is needed for a trigger event here. Only the trigger's
            // own behaviours are told, while Unity tells the other collider's object as well.
            var now = new HashSet<(Collider, Collider)>();
            foreach (var t in colliders.Where(c => c.isTrigger))
            {
                foreach (var o in colliders.Where(o => o != t && Vector3.Distance(t.transform.position, o.transform.position) < t.radius + o.radius))
                {
                    now.Add((t, o));
                }
            }
            Tell(now.Except(touching), "OnTriggerEnter");
            Tell(touching.Except(now), "OnTriggerExit");
            touching = now;
        }

        static void Tell(IEnumerable<(Collider, Collider)> pairs, string message)
        {
            foreach (var (t, o) in pairs.ToList())
            {
                t.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message, o));
            }
        }
    }
}
