// Stand-in for the Unity engine's player loop: the objects of the scene, frames on a fixed game-time step
// (Awake, Start also as a coroutine, Update, the mouse messages), coroutines, Time, Input and the raycasts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static bool loading;
        static List<Routine> routines = new List<Routine>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static Collider pressed;
        static bool exited;

        class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float until;
            public Coroutine waiting, handle;
        }

        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) Destroy(go);
            routines.Clear();
            Time.time = 0;
            pressed = null;
        }

        public static IEnumerable<GameObject> Objects()
        {
            return roots.ToList().SelectMany(r => Tree(r.transform)).Select(t => t.gameObject);
        }

        static IEnumerable<Transform> Tree(Transform t)
        {
            return new[] { t }.Concat(t.children.ToList().SelectMany(Tree));
        }

        public static IEnumerable<Component> Components() { return Objects().SelectMany(o => o.components.ToList()); }

        /// <summary>
        /// No OnDisable or OnDestroy message goes out, unlike Unity.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null) { obj.destroyed = true; ((Component)obj).gameObject.components.Remove((Component)obj); return; }
            foreach (Transform t in Tree(go.transform).ToList())
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
            }
            go.transform.parent = null;
            roots.Remove(go);
        }

        // Awake for each script of an active object that has not had it yet (not while a scene is being built).
        internal static void Wake(GameObject go)
        {
            if (loading) return;
            foreach (Transform t in Tree(go.transform).ToList())
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components.ToList())
                        if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            return m;
        }

        // Calls a message method by name (any visibility), converting a one-argument value to its type.
        internal static object Call(Component c, string name, object value = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0] : new[] { Convert(value, ps[0].ParameterType) };
            object result = m.Invoke(c, args);
            if (result is IEnumerator && c is MonoBehaviour && name == "Start") ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
            return result;
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.Parse(type, value.ToString());
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner };
            r.handle = new Coroutine();
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        // Runs a coroutine up to its next wait: null (a frame), WaitForSeconds, a Coroutine or a nested IEnumerator.
        static void Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext()) { r.stack.Pop(); continue; }
                object wait = top.Current;
                if (wait is IEnumerator) { r.stack.Push((IEnumerator)wait); continue; }
                if (wait is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)wait).seconds - 0.0001f;
                r.waiting = wait as Coroutine;
                return;
            }
            r.handle.done = true;
            routines.Remove(r);
        }

        // One frame: time moves on, the pointer's messages go out, then Start, Update and the coroutines.
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            SendMouse();
            foreach (Component c in Components().ToList())
            {
                Behaviour b = c as Behaviour;
                if (c.destroyed || !c.awoken || (b != null && !b.enabled) || !c.gameObject.activeInHierarchy) continue;
                // A script gets no Update on the frame its Start runs; Unity calls Update that
                // same frame.
                if (!c.started) { c.started = true; Call(c, "Start"); }
                else Call(c, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (Time.time >= r.until && (r.waiting == null || r.waiting.done)) Step(r);
            }
            Input.down = Input.up = false;
            SceneManagement.SceneManager.LoadPending();
        }

        static void SendMouse()
        {
            Vector3 point = Camera.main != null ? Camera.main.ScreenToWorldPoint(Input.mousePosition) : Input.mousePosition;
            if (Input.down)
            {
                pressed = Hit(point, null);
                exited = false;
                if (pressed != null) pressed.gameObject.SendMessage("OnMouseDown");
            }
            else if (pressed != null && Input.held)
            {
                // OnMouseExit goes out once, and only to the pressed collider; no OnMouseEnter or
                // OnMouseOver is ever sent, unlike Unity.
                if (!exited && !pressed.Contains(point)) { exited = true; pressed.gameObject.SendMessage("OnMouseExit"); }
                pressed.gameObject.SendMessage("OnMouseDrag");
            }
            if (Input.up && pressed != null)
            {
                Collider was = pressed;
                pressed = null;
                was.gameObject.SendMessage("OnMouseUp");
                if (was.enabled && was.gameObject.activeInHierarchy && was.Contains(point))
                    was.gameObject.SendMessage("OnMouseUpAsButton");
            }
        }

        // The nearest enabled collider of an active object under the point; is2d null takes 3D and 2D alike.
        internal static Collider Hit(Vector3 point, bool? is2d)
        {
            return Components().OfType<Collider>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy && (is2d == null || is2d == c is Collider2D) && c.Contains(point))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 1/32 s a frame, so game time is the frame count over 32; Unity's varies each
        /// frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 32; } }
    }

    public static class Input
    {
        internal static bool down, up, held;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// The button number is ignored: every button reads the one pressed state.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return down; }
        public static bool GetMouseButtonUp(int button) { return up; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Ray(Vector3 origin) { this.origin = origin; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        /// <summary>
        /// With no hit, collider is null and reading transform throws, where Unity gives null.
        /// </summary>
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // The ray's direction is ignored: only a collider that is not 2D and contains the
            // origin point counts.
            hit = new RaycastHit { collider = World.Hit(ray.origin, false) };
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // Ignores direction as well; only a 2D collider under the origin is hit.
            return new RaycastHit2D { collider = (Collider2D)World.Hit(origin, true) };
        }
    }
}
