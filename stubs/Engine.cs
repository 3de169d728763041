// Stand-in for the Unity engine's core: objects, components, the scene and its frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastID;
        internal int id = ++lastID;
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool Dead => destroyed;

        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, null) || a.Dead ? ReferenceEquals(b, null) || b.Dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => $"{name} ({GetType().FullName})";

        /// <summary>
        /// Destroying a component here destroys its whole GameObject at the end of the frame,
        /// unlike Unity, which removes only that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.dying.Add(obj as GameObject ?? ((Component)obj).gameObject);

        /// <summary>Clones the object and its components, fields copied; lists and maps copied anew.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.components.Clear();
            foreach (Component c in original.components)
            {
                // All fields are copied, private and non-serialized ones included, unlike Unity,
                // which copies only serialized state into a clone.
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                copy.id = ++lastID;
                clone.components.Add(copy);
            }
            foreach (Component copy in clone.components)
                for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Engine.Members | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(copy);
                        if (v is ICollection && !(v is Array)) f.SetValue(copy, Activator.CreateInstance(v.GetType(), v));
                        else if (v is Component k && k.gameObject == original) f.SetValue(copy, clone.components[original.components.IndexOf(k)]);
                        else if (ReferenceEquals(v, original)) f.SetValue(copy, clone);
                    }
            clone.transform.position = position;
            if (!Engine.building) Engine.Awake(clone);
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool active { get => activeSelf; set => SetActive(value); }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => GetComponent<Transform>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        /// <summary>
        /// Only the flag changes; no OnEnable or OnDisable messages are sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.building && Engine.scene.Contains(this) && c is MonoBehaviour m) Engine.Call(m, "Awake");
            return c;
        }

        public static GameObject Find(string name) => Engine.Active.FirstOrDefault(g => g.name == name);
        public static GameObject FindWithTag(string tag) => Engine.Active.FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Dead => destroyed || gameObject.destroyed;
        public T GetComponent<T>() => Dead ? throw new MissingReferenceException($"{name} has been destroyed") : gameObject.GetComponent<T>();
    }

    public class MissingReferenceException : Exception { public MissingReferenceException(string message) : base(message) { } }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// position is a plain world position that does not follow the parent, unlike Unity, where
        /// a child moves with its parent.
        /// </summary>
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeFieldAttribute : Attribute { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// The frame time is fixed at 1/30 of a second, unlike Unity, which measures it on each
        /// frame.
        /// </summary>
        public static float deltaTime = 1f / 30;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + value * (max - min);
        public static float value => (float)random.NextDouble();
    }

    /// <summary>What the Unity player does: builds scenes, calls the scripts' messages, runs the frames.</summary>
    public static class Engine
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static List<GameObject> scene = new List<GameObject>();
        /// <summary>The scene's objects that are active in the hierarchy, as a snapshot.</summary>
        public static List<GameObject> Active => scene.Where(g => g.activeInHierarchy).ToList();
        internal static List<GameObject> dying = new List<GameObject>();
        internal static bool building;
        internal static int activeScene, pendingScene = -1;
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static List<(MonoBehaviour mb, IEnumerator routine, float until)> routines = new();
        static HashSet<(Collider2D, Collider2D)> contacts = new();

        /// <summary>A GameObject kept out of the scene, to be instantiated.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        /// <summary>Sets a serialized private field, as a scene file would.</summary>
        public static void Serialize(object target, string field, object value)
        {
            FieldInfo found = null;
            for (Type t = target.GetType(); found == null; t = t.BaseType) found = t.GetField(field, Members);
            found.SetValue(target, value);
        }

        /// <summary>Ends the current scene's objects and builds scene i; its objects then get Awake.</summary>
        public static void Load(int i)
        {
            scene.ForEach(g => g.destroyed = true);
            scene.Clear(); dying.Clear(); started.Clear(); routines.Clear(); contacts.Clear();
            activeScene = i;
            pendingScene = -1;
            building = true;
            SceneManagement.SceneManager.scenesInBuild[i]();
            building = false;
            scene.ToList().ForEach(Awake);
        }

        internal static void Awake(GameObject g) => g.components.OfType<MonoBehaviour>().ToList().ForEach(m => Call(m, "Awake"));

        /// <summary>Runs a script's code; an exception is printed on one line and play goes on.</summary>
        public static object Run(Func<object> code)
        {
            try { return code(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Console.WriteLine($"{e.GetType().Name}: {e.Message} at {e.TargetSite?.DeclaringType?.Name}.{e.TargetSite?.Name}");
                return null;
            }
        }

        internal static object Call(MonoBehaviour m, string message, params object[] args)
        {
            MethodInfo method = m.GetType().GetMethod(message, Members);
            return method == null ? null : Run(() => method.Invoke(m, args));
        }

        static List<MonoBehaviour> Live() => Active
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour m in Live().Where(started.Add))
                if (Call(m, "Start") is IEnumerator routine) Step(m, routine);
            Live().ForEach(m => Call(m, "Update"));
            Live().ForEach(m => Call(m, "LateUpdate"));
            var due = routines.Where(r => r.until <= Time.time + 1e-4f).ToList();
            routines.RemoveAll(due.Contains);
            foreach (var (m, routine, _) in due) if (m != null) Step(m, routine);
            // Bodies only fall and move by their velocity. Colliders never block each other and
            // only trigger messages are sent, unlike Unity's physics, which resolves collisions
            // and sends collision messages.
            foreach (Rigidbody2D body in Active.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            Triggers();
            foreach (GameObject g in dying) { g.destroyed = true; scene.Remove(g); }
            dying.Clear();
            if (pendingScene < 0) return;
            Load(pendingScene);
            Frame();
        }

        static void Step(MonoBehaviour m, IEnumerator routine)
        {
            if (Run(() => routine.MoveNext()) is true)
                routines.Add((m, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        static void Triggers()
        {
            List<Collider2D> colliders = Active
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new();
            foreach (Collider2D a in colliders)
                foreach (Collider2D b in colliders)
                    if (a.id < b.id && a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                        && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null) && a.Overlaps(b))
                        now.Add((a, b));
            foreach (var (a, b) in now.Where(p => !contacts.Contains(p))) Contact(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p))) Contact(a, b, "OnTriggerExit2D");
            contacts = now;
        }

        static void Contact(Collider2D a, Collider2D b, string message)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (!a.Dead) Call(m, message, b);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (!b.Dead) Call(m, message, a);
        }
    }
}
