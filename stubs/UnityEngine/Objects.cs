// Stand-in for the Unity engine's objects and components (Object, GameObject, Transform, MonoBehaviour,
// colliders, renderers, camera, particles, animation): only the members the scripts call. No rendering: a
// position is a point on the screen (x, y) and a depth (z, smaller is nearer); a collider is a box around it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string object_name;
        internal bool destroyed;

        public virtual string name { get { return object_name; } set { object_name = value; } }

        /// <summary>
        /// Marks the object and its parts destroyed at once, so it equals null straight away; Unity
        /// waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) { World.Destroy(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.ddol = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            return World.Components().FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
        }

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = (object)a == null || a.destroyed, b_null = (object)b == null || b.destroyed;
            return a_null || b_null ? a_null && b_null : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active_self = true, ddol;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            World.roots.Add(this);
        }

        public bool activeSelf { get { return active_self; } }

        public bool activeInHierarchy
        {
            get { return active_self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active_self = value;
            // Only Awake is sent; no OnEnable or OnDisable goes out as in Unity.
            if (value && activeInHierarchy) World.Wake(this);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

        public T GetComponentInChildren<T>(bool includeInactive = false) where T : Component
        {
            if (!includeInactive && !activeInHierarchy) return null;
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>(includeInactive);
            return found;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.type) == null) AddComponent(need.type);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) World.Wake(this);
            return c;
        }

        // Calls the named method on every script of this object, as the engine's SendMessage does.
        public void SendMessage(string method, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                World.Call(script, method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        internal bool awoken, started;
    }

    public class Transform : Component, IEnumerable
    {
        Transform parent_transform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;

        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                Vector3 world = position;
                if (parent_transform != null) parent_transform.children.Remove(this); else World.roots.Remove(gameObject);
                parent_transform = value;
                if (value != null) value.children.Add(this); else World.roots.Add(gameObject);
                position = world;
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored: the world position is just the sum of local
            // positions, unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Matches direct children by name only; a path such as a/b finds nothing here, while
        /// Unity's Find follows it.
        /// </summary>
        public Transform Find(string child_name) { return children.FirstOrDefault(c => c.name == child_name); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }
    }

    // A box collider: size is its width and height on the screen.
    public class Collider : Behaviour
    {
        public Vector3 size = new Vector3(10, 10, 0);

        internal bool Contains(Vector3 point)
        {
            Vector3 p = transform.position;
            return Mathf.Abs(point.x - p.x) <= size.x / 2 && Mathf.Abs(point.y - p.y) <= size.y / 2;
        }
    }

    /// <summary>
    /// Here a 2D collider is also a Collider, so GetComponent&lt;Collider&gt; finds it; in Unity
    /// the two types are unrelated.
    /// </summary>
    public class Collider2D : Collider { }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial = new Material();
    }

    public class SpriteRenderer : Renderer { }

    public class Material
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
        public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
        public override string ToString() { return string.Join(" ", offsets.Select(o => o.Key + " offset " + o.Value)); }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any active camera counts, with no MainCamera tag check as in Unity.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        // An orthographic camera with one unit a pixel: screen (0, 0) is where the camera stands.
        public Vector3 ScreenToWorldPoint(Vector3 point) { return transform.position + point; }
        public Ray ScreenPointToRay(Vector3 point) { return new Ray(ScreenToWorldPoint(point)); }
    }

    public class ParticleSystem : Component
    {
        public void Clear() { Player.Say("particles cleared: " + name); }
        public void Play() { Player.Say("particles played: " + name + " at " + transform.position); }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Always reports success, even for a clip the object lacks, where Unity returns false.
        /// </summary>
        public bool Play(string clip) { Player.Say("animation: " + clip); return true; }
    }

    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
