// Stand-in for the Unity engine: only the members the scripts call, and in `scene` the part of
// the engine that puts objects in a scene and steps its frames. Not an engine: no rendering, and
// collision is a box around each position in x and y.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    }

    public enum KeyCode { A, D, R, LeftShift, Escape }

    public static class Time { public static float deltaTime; }

    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>
        /// Gives values from min up to but not including max; Unity's float Range can also return
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Application
    {
        public static bool quit;
        /// <summary>
        /// Only sets the quit flag, and PlayerPrefs are not written; Unity closes the running
        /// player and saves PlayerPrefs.
        /// </summary>
        public static void Quit() => quit = true;
    }

    // Kept in a file of key=value lines; SetInt waits for Save.
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";
        static Dictionary<string, int> unsaved = new Dictionary<string, int>();
        static Dictionary<string, int> saved() => File.Exists(path)
            ? File.ReadLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        public static int GetInt(string key) => unsaved.TryGetValue(key, out int v) ? v : saved().GetValueOrDefault(key);
        public static void SetInt(string key, int value) => unsaved[key] = value;
        public static void Save()
        {
            var all = saved();
            foreach (var p in unsaved) all[p.Key] = p.Value;
            File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
            unsaved.Clear();
        }
    }

    public class Object
    {
        // Clones the object with its components' field values and puts the clone in the scene.
        public static GameObject Instantiate(GameObject original)
        {
            var go = new GameObject { tag = original.tag, activeSelf = original.activeSelf };
            // A shallow copy that also carries the started flag, so a clone of a behaviour that
            // has already run Start never runs it; Unity calls Start on every new instance.
            go.components = original.components.ConvertAll(c => (Component)c.MemberwiseClone());
            go.components.ForEach(c => c.gameObject = go);
            scene.add(go);
            return go;
        }
        public static void Destroy(GameObject go) => go.destroyed = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool destroyed;
        internal List<Component> components = new List<Component>();
        public GameObject() { AddComponent<Transform>(); }
        public Transform transform => GetComponent<Transform>();
        /// <summary>
        /// Sets the flag only; Unity also calls OnEnable or OnDisable on the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Collider : Component { public Vector3 size = new Vector3(1, 1, 1); }

    public class Rigidbody : Component { public Vector3 velocity; }

    public class MonoBehaviour : Component { internal bool started; }

    public static class scene
    {
        public static List<GameObject> objects = new List<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void add(GameObject go)
        {
            objects.Add(go);
            foreach (var m in go.components.OfType<MonoBehaviour>()) call(m, "Awake");
        }

        // One frame: bodies move, new overlaps fire OnTriggerEnter, scripts Start and Update,
        // destroyed objects leave.
        public static void frame(float dt)
        {
            Time.deltaTime = dt;
            var live = objects.FindAll(o => o.activeSelf);
            foreach (var go in live)
            {
                var body = go.GetComponent<Rigidbody>();
                if (body != null) go.transform.position += body.velocity * dt;
            }
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in live)
                foreach (var b in live)
                {
                    Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
                    if (a == b || ca == null || cb == null || !overlap(ca, cb)) continue;
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    now.Add((ca, cb));
                    if (!touching.Contains((ca, cb)))
                        foreach (var m in a.components.OfType<MonoBehaviour>()) call(m, "OnTriggerEnter", cb);
                }
            touching = now;
            foreach (var m in live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!m.started) call(m, "Start");
                m.started = true;
                call(m, "Update");
            }
            objects.RemoveAll(o => o.destroyed);
        }

        static bool overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return System.Math.Abs(d.x) * 2 < a.size.x + b.size.x && System.Math.Abs(d.y) * 2 < a.size.y + b.size.y;
        }

        static void call(MonoBehaviour m, string name, params object[] args) =>
            m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, args);
    }
}
