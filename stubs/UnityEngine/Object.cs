// A stand-in for the Unity engine, written from this game's calls and not from Unity's code:
// objects, components, the scene and the frame loop that calls the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        internal Object Clone() => (Object)MemberwiseClone();

        /// <summary>
        /// Copies the object with its children and components into the scene; references to objects
        /// inside the copy point at their copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Every field, private and unserialized ones too, is copied and remapped; Unity's copy
            // carries only serialized fields.
            var copies = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(copies);
            foreach (Object o in copies.Values)
            {
                for (Type t = o.GetType(); t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(o, Remap(f.GetValue(o), copies));
                    }
                }
            }
            copy.transform.parent = null;
            copy.transform.rotation = rotation;
            copy.transform.position = position;
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o)
            {
                return copies.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Object[] array)
            {
                array = (Object[])array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = (Object)Remap(array[i], copies);
                }
                return array;
            }
            // An Animator's values are its own.
            if (value is Dictionary<string, float> values)
            {
                return new Dictionary<string, float>(values);
            }
            return value;
        }

        /// <summary>Takes the object and its children out of the scene at once.</summary>
        public static void Destroy(GameObject obj)
        {
            // Removal happens at once here; Unity destroys the object at the end of the current
            // frame.
            if (obj != null)
            {
                obj.transform.parent = null;
                obj.Remove();
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
            // scripts.
            activeSelf = value;
        }

        /// <summary>
        /// Awake waits for the next Engine.Frame here; Unity calls it inside AddComponent when the
        /// object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // The finders see only objects active in the scene.
        public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that matches nothing gives null here; Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.Find(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();

        /// <summary>For the host: keeps the object and its children out of the scene, for Instantiate to copy.</summary>
        public GameObject MakePrefab()
        {
            Engine.scene.Remove(this);
            transform.children.ForEach(c => c.gameObject.MakePrefab());
            return this;
        }

        internal void Remove()
        {
            Engine.scene.Remove(this);
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(c => c.gameObject.Remove());
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)Clone();
            copies[this] = copy;
            copy.components = components.ConvertAll(c =>
            {
                var component = (Component)c.Clone();
                component.awoken = component.started = false;
                copies[c] = component;
                return component;
            });
            Engine.scene.Add(copy);
            ((Transform)copies[transform]).children = transform.children.ConvertAll(c => (Transform)copies[c.gameObject.Copy(copies).transform]);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    /// <summary>Holds the world position; children move with their parent.</summary>
    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Vector3 place;
        Transform parentTransform;

        public Vector3 position
        {
            get => place;
            set
            {
                Vector3 move = value - place;
                place = value;
                children.ForEach(c => c.position += move);
            }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (value == this)
                {
                    return;
                }
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 up => rotation * Vector3.up;

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        /// <summary>Turns the object about point by angle degrees around z.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = new Quaternion(angle);
            position = point + turn * (position - point);
            rotation = new Quaternion(rotation.angle + angle);
        }
    }

    /// <summary>For the host: the scene and its frames.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>One frame: pending Awake, then Start; FixedUpdate; the physics step; Update.</summary>
        public static void Frame()
        {
            // Again while a Start switches more objects on.
            for (bool pending = true; pending;)
            {
                pending = false;
                foreach (MonoBehaviour b in Scripts(b => !b.awoken))
                {
                    b.awoken = pending = true;
                    Send(b, "Awake");
                }
                foreach (MonoBehaviour b in Scripts(b => b.awoken && !b.started))
                {
                    b.started = pending = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, and no LateUpdate or OnEnable is sent.
            // Unity may run FixedUpdate several times, or not at all, in a frame.
            foreach (MonoBehaviour b in Scripts(b => b.started))
            {
                Send(b, "FixedUpdate");
            }
            Physics2D.Step();
            foreach (MonoBehaviour b in Scripts(b => b.started))
            {
                Send(b, "Update");
            }
            Input.EndFrame();
        }

        // Checked one by one as they are called, so what an earlier call destroys or hides is skipped.
        static IEnumerable<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> ready) =>
            scene.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()
                .Where(b => !b.destroyed && b.gameObject.activeInHierarchy && ready(b));

        internal static void Clear()
        {
            foreach (GameObject g in scene.ToArray())
            {
                g.Remove();
            }
            Physics2D.Clear();
        }

        /// <summary>Calls the script's own method of that name, private ones too, where it has one.</summary>
        internal static void Send(Component script, string message, object argument = null)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            // An exception from a script ends the host here; Unity logs it and goes on with the
            // frame.
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
        }
    }
}
