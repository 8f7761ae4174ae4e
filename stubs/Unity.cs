// A plain stand-in for the Unity engine, its Input System and TextMesh Pro: what the game and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public struct Vector2(float x, float y)
    {
        public float x = x, y = y;
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 ClampMagnitude(Vector2 v, float max) => v.magnitude > max ? v * (max / v.magnitude) : v;
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3(float x, float y, float z)
    {
        public float x = x, y = y, z = z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion { public static Quaternion identity; }

    public static class Mathf { public static float Abs(float f) => Math.Abs(f); }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class Time { public static float time, timeScale = 1, fixedDeltaTime = 0.02f; }

    public static class Random { public static float Range(float a, float b) => a + (b - a) * System.Random.Shared.NextSingle(); }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            // Components are copied shallowly and children are not cloned, whereas Unity copies
            // the whole hierarchy and points references inside it at the new copies.
            copy.components.AddRange(original.components.Select(component => (Component)component.MemberwiseClone()));
            copy.components.ForEach(component => component.gameObject = copy);
            Engine.Add(copy);
            return copy;
        }

        /// <summary>
        /// Unity destroys the object at the end of the frame and sends OnDestroy; here it leaves
        /// play at once with only OnDisable.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.objects.Remove(obj);
            Engine.Send(obj.components, "OnDisable");
        }

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform = new();
        public List<Component> components = new();
        public bool activeSelf = true;
        internal bool kept;

        public GameObject(string name) => (this.name, transform.gameObject) = (name, this);
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent and Engine still updates the
        /// object, unlike Unity, which sends both and skips inactive objects.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        Transform parent;
        /// <summary>
        /// Positions stay in world space and ignore the parent, whereas Unity moves children with
        /// their parent.
        /// </summary>
        public void SetParent(Transform parent) => this.parent = parent;
        public IEnumerator GetEnumerator() => Engine.objects.Where(o => o.transform.parent == this).Select(o => o.transform).GetEnumerator();
    }

    public class MonoBehaviour : Component { }

    public class SpriteRenderer : Component { }

    public class Collider2D : Component { public Vector2 size, offset; }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);

        // The physics step, sent with FixedUpdate.
        void FixedUpdate()
        {
            velocity.y -= 9.81f * gravityScale * Time.fixedDeltaTime;
            transform.position += velocity * Time.fixedDeltaTime;
        }
    }

    public class Animator : Component
    {
        // Immutable, so that each clone's values are its own.
        ImmutableDictionary<string, bool> values = ImmutableDictionary<string, bool>.Empty;
        public void SetBool(string name, bool value) => values = values.SetItem(name, value);
        public bool GetBool(string name) => values.GetValueOrDefault(name);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; public int buildIndex; }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));

        /// <summary>
        /// The load finishes and sceneLoaded fires before this returns, while Unity completes a
        /// LoadScene call on the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.Where(o => !o.kept).ToList().ForEach(Object.Destroy);
            active = new Scene { name = Engine.scenes[sceneBuildIndex].name, buildIndex = sceneBuildIndex };
            Engine.scenes[sceneBuildIndex].build();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        static List<InputAction> enabled = new();
        string binding;

        public InputAction(string name, string binding) => this.binding = binding;
        public event Action<CallbackContext> performed;
        public void Enable() => enabled.Add(this);
        public void Disable() => enabled.Remove(this);

        public struct CallbackContext { public bool performed; }

        public static void Press(string key)
        {
            foreach (InputAction action in enabled.Where(a => a.binding == "<Keyboard>/" + key).ToList())
                action.performed?.Invoke(new CallbackContext { performed = true });
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { public string text; }
}

// The engine: scenes in build order, objects in play, frames and buttons.
public static class Engine
{
    public static List<(string name, Action build)> scenes = new();
    public static List<GameObject> objects = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void Add(GameObject gameObject)
    {
        objects.Add(gameObject);
        // Awake, OnEnable and Start run here at once, even for inactive objects, whereas Unity
        // wakes only active objects and calls Start just before the script's first Update.
        Send(gameObject.components, "Awake");
        if (objects.Contains(gameObject))
        {
            Send(gameObject.components, "OnEnable");
            Send(gameObject.components, "Start");
        }
    }

    public static void Send(IEnumerable<Component> components, string message, params object[] args)
    {
        foreach (Component component in components.ToList())
            component.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(component, args);
    }

    public static void Click(string method) => Send(Components(), method);

    public static void Run(float seconds)
    {
        for (int step = 0; step < Math.Round(seconds / Time.fixedDeltaTime); step++)
        {
            if (Time.timeScale > 0)
            {
                Time.time += Time.fixedDeltaTime;
                Send(Components(), "FixedUpdate");
                Collide();
            }
            Send(Components(), "Update");
        }
    }

    static IEnumerable<Component> Components() => objects.SelectMany(o => o.components);

    static void Collide()
    {
        List<Collider2D> colliders = Components().OfType<Collider2D>().ToList();
        HashSet<(Collider2D, Collider2D)> now = new();
        foreach (Collider2D a in colliders)
            foreach (Collider2D b in colliders.SkipWhile(c => c != a).Skip(1))
            {
                Vector3 distance = a.transform.position + a.offset - b.transform.position - b.offset;
                if (Math.Abs(distance.x) * 2 < a.size.x + b.size.x && Math.Abs(distance.y) * 2 < a.size.y + b.size.y && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    Send(a.gameObject.components, "OnTriggerEnter2D", b);
                    Send(b.gameObject.components, "OnTriggerEnter2D", a);
                }
            }
        touching = now;
    }
}
