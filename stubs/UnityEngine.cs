// A plain stand-in for the Unity engine, which does not run outside Unity: only the members that the
// scripts in src/Assets call, and the engine's side that the example and the tests drive through Engine
// (frames, Start/Update/OnEnable, coroutines, gravity, keys and trigger contacts). It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = new Vector3(target.x - current.x, target.y - current.y, target.z - current.z);
            float length = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            return length <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / length);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color green => new Color(0, 1, 0, 1);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { A, D, Space }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new(), pressed = new();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class TextAreaAttribute : Attribute { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() { Console.WriteLine("Application.Quit"); Engine.HasQuit = true; }
    }

    public class Object
    {
        public static T FindObjectOfType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        // Unity stops the coroutines of an object that is deactivated, and calls OnEnable when it is activated.
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // On deactivation this stub only drops coroutines, while Unity also calls OnDisable.
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                if (value) b.Call("OnEnable"); else b.routines.Clear();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            // Only OnEnable is called on adding; Unity calls Awake first and then OnEnable, so an
            // Awake method never runs in this stub.
            if (activeSelf && c is MonoBehaviour b) b.Call("OnEnable");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// Setting parent links nothing here: unlike Unity, a parent's position and active state do
        /// not reach its children.
        /// </summary>
        public Transform parent;
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour { public bool isTrigger; }

    public class BoxCollider2D : Collider2D { }

    public class SpriteRenderer : Behaviour { public Color color = Color.white; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Routine> routines = new();

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine };
            routines.Add(r);
            Resume(r);
        }

        public void StopAllCoroutines() => routines.Clear();

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its seconds.
        internal void Resume(Routine r)
        {
            r.frame = Engine.frame;
            if (!r.body.MoveNext()) routines.Remove(r);
            else r.wakeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        internal object Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    internal class Routine
    {
        public IEnumerator body;
        public float wakeAt;
        public int frame;
    }

    // The host's side: what Unity's player loop, physics and input do, driven by the example and the tests.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static int frame;
        public static string LoadedScene;
        public static bool HasQuit;

        public static void Reset()
        {
            objects.Clear();
            frame = 0;
            Time.time = Time.deltaTime = 0;
            Input.held.Clear();
            Input.pressed.Clear();
            LoadedScene = null;
            HasQuit = false;
        }

        internal static List<T> Active<T>() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

        public static void Hold(KeyCode key) { Input.held.Add(key); Input.pressed.Add(key); }
        public static void Release(KeyCode key) => Input.held.Remove(key);
        public static void Press(KeyCode key) => Input.pressed.Add(key);

        // Advances the world by that many seconds, a frame every deltaTime (at least one frame).
        public static void Run(float seconds, float deltaTime = 1f / 60)
        {
            for (int n = Math.Max(1, (int)Math.Round(seconds / deltaTime)); n > 0; n--) Frame(deltaTime);
        }

        static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var b in Active<MonoBehaviour>())
                if (b.enabled && !b.started) { b.started = true; b.Call("Start"); }
            foreach (var rb in Active<Rigidbody2D>())
            {
                // Only gravity moves a body here: unlike Unity's physics there are no collisions
                // and no fixed time step, so contacts come only through Touch.
                rb.velocity.y -= 9.81f * rb.gravityScale * deltaTime;
                rb.transform.position += new Vector3(rb.velocity.x, rb.velocity.y, 0) * deltaTime;
            }
            foreach (var b in Active<MonoBehaviour>())
                if (b.enabled && b.gameObject.activeSelf) b.Call("Update");
            foreach (var b in Active<MonoBehaviour>())
                foreach (var r in b.routines.ToList())
                    if (b.routines.Contains(r) && r.frame < frame && Time.time >= r.wakeAt) b.Resume(r);
            Input.pressed.Clear();
        }

        // A contact as Unity delivers it: OnTriggerEnter2D on each script of target, none when target is
        // inactive or its collider is off; a handler that returns IEnumerator runs as a coroutine.
        public static void Touch(GameObject target, GameObject other)
        {
            var collider = target.GetComponent<Collider2D>();
            if (!target.activeSelf || collider == null || !collider.enabled) return;
            // Only the target's scripts hear the contact; Unity also sends OnTriggerEnter2D to the
            // other object's scripts.
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
                if (b.Call("OnTriggerEnter2D", other.GetComponent<Collider2D>()) is IEnumerator e) b.StartCoroutine(e);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("LoadScene: " + sceneName);
            // Only the name is kept: unlike Unity, the current objects are not destroyed and keep
            // running, and no new scene is built.
            Engine.LoadedScene = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Color color = Color.white; }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
        public UnityEngine.Color color = UnityEngine.Color.white;
    }
}
