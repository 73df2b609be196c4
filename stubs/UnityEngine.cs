// Stand-in for the Unity engine: the members the project calls, and Engine.Frame, which plays a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(GameObject obj, float time)> doomed = new List<(GameObject, float)>();

        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var c in live.Where(c => c.enabled && !c.started && c.gameObject.activeSelf))
            {
                c.started = true;
                Send(c, "Start");
            }
            foreach (var c in live.Where(c => c.enabled && c.started && c.gameObject.activeSelf))
                Send(c, "Update");
            foreach (var c in live.Where(c => c.gameObject.activeSelf))
                c.Step();
            foreach (var d in doomed.Where(d => d.time <= Time.time && !d.obj.destroyed).ToList())
            {
                d.obj.components.ForEach(c => Send(c, "OnDestroy"));
                d.obj.destroyed = true;
                objects.Remove(d.obj);
            }
            doomed.RemoveAll(d => d.obj.destroyed);
        }

        public static void Reset()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            doomed.Clear();
            PlayerPrefs.ints.Clear();
            Time.timeScale = 1;
        }

        internal static void Send(object target, string name, params object[] args)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null)
                {
                    m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return;
                }
            }
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !(o is Component c ? c.gameObject : o).destroyed;

        public static void Destroy(GameObject obj, float t = 0) => Engine.doomed.Add((obj, Time.time + t));

        /// <summary>
        /// Copies only the name and position, with no components or rotation, unlike Unity, which
        /// clones the whole object and adds "(Clone)" to the name.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => new GameObject(original.name) { transform = { position = position } };

        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;
        public bool activeInHierarchy => activeSelf;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable and stops
        /// coroutines when deactivating.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            Engine.Send(c, "Awake");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value) => components.ToList().ForEach(c => Engine.Send(c, methodName, value));
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        private List<Coroutine> routines = new List<Coroutine>();

        /// <summary>
        /// Each yield waits one frame whatever is yielded, unlike Unity, where a yielded wait
        /// instruction sets when the routine resumes.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            if (routine.MoveNext())
                routines.Add(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) => routines.Remove(routine);

        internal void Step() => routines.RemoveAll(c => !c.routine.MoveNext());
    }

    public class Coroutine
    {
        internal IEnumerator routine;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Vector3 forward;

        /// <summary>
        /// Only sets forward, unlike Unity, which rotates the transform.
        /// </summary>
        public void LookAt(Transform target)
        {
            var d = target.position - position;
            if (d.sqrMagnitude > 0)
                forward = d * (1 / d.magnitude);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 one => new Vector3(1, 1, 1);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            var m = d.magnitude;
            return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public struct LayerMask { }

    public class HideInInspector : Attribute { }

    public class Collider : Component { }

    public class Animator : Component
    {
        /// <summary>
        /// Does nothing, unlike Unity, which sets the animator trigger.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, timeScale = 1;
    }

    public static class Random
    {
        public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Kept in memory only, unlike Unity, which saves preferences to disk.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}
