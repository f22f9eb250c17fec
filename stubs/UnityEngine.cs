// Stand-in for the game engine (UnityEngine, SceneManagement, TMPro), not the engine: the members
// the scripts in src/ call, and a frame loop (Engine) keeping the rules in ../shared/JOBS.md.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public enum KeyCode { Return }

    public class GameObject
    {
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag is
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject()
        {
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only sets the flag, unlike Unity, where SetActive also calls OnEnable or OnDisable on
        /// the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Rigidbody : Component
    {
        public Vector3 position => transform.position;
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed 0.02 whatever timeScale is, unlike Unity, where deltaTime is the measured frame
        /// time scaled by timeScale, so it reads 0 while paused.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

        public static float GetAxisRaw(string axis) => axis == "Horizontal"
            ? Axis("a", "d") + Axis("left", "right")
            : Axis("s", "w") + Axis("down", "up");

        private static float Axis(string negative, string positive) => (held.Contains(positive) ? 1 : 0) - (held.Contains(negative) ? 1 : 0);

        public static bool GetKeyDown(string key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
    }

    /// <summary>The frame loop and the scene of the stand-in.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneToLoad;
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Drops every object and builds the scene of that name with its registered builder.</summary>
        public static void Load(string name)
        {
            objects.Clear();
            scenes[name]();
        }

        /// <summary>Plays one frame with these keys held.</summary>
        public static void Frame(params string[] keys)
        {
            Input.before = Input.held;
            Input.held = new HashSet<string>(keys);
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            if (Time.timeScale > 0)
            {
                SendAll("FixedUpdate");
                Contacts();
            }
            SendAll("Update");
            if (sceneToLoad != null)
            {
                Load(sceneToLoad);
                sceneToLoad = null;
            }
        }

        private static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        private static void SendAll(string message)
        {
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>()) Send(behaviour, message);
        }

        private static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, argument == null ? null : new[] { argument });
        }

        private static void Contacts()
        {
            List<Collider> colliders = Active<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in colliders)
            {
                foreach (Collider b in colliders)
                {
                    if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    var collision = new Collision { gameObject = b.gameObject };
                    foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>())
                    {
                        if (a.isTrigger || b.isTrigger)
                        {
                            Send(behaviour, "OnTriggerStay", b);
                            continue;
                        }
                        if (!touching.Contains((a, b))) Send(behaviour, "OnCollisionEnter", collision);
                        Send(behaviour, "OnCollisionStay", collision);
                    }
                    now.Add((a, b));
                }
            }
            touching = now;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
