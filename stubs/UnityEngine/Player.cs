// The console player, in place of the Unity engine's player and a phone's screen: starts a scene, runs
// frames on game time and turns typed commands (one a line) into taps. It prints a line for each event.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        public static readonly List<string> Output = new List<string>();

        public static void Say(string line)
        {
            Output.Add(line);
            Console.WriteLine(line);
        }

        public static void Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Boot(args.Length > 0 ? args[0] : "Title");
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
        }

        // A fresh start, as when the app is launched: nothing left of an earlier run.
        public static void Boot(string scene)
        {
            World.Reset();
            // Prefs are emptied at each boot, unlike Unity's PlayerPrefs, which keep their values
            // across launches of the app.
            PlayerPrefs.values.Clear();
            AudioController.Reset();
            Maio.Reset();
            AdInterstitial.OnMovieEvent -= MovieEvent;
            AdInterstitial.OnMovieEvent += MovieEvent;
            Load(scene);
        }

        static void MovieEvent(string network, MovieState state, object log) { Say("movie event: " + network + " " + state); }

        static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            SceneManager.LoadPending();
            World.Frame();
        }

        public static void Run(string command)
        {
            string[] a = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return;
            if (a[0] == "tap" && a.Length == 2) Press(a[1], 0, 0);
            else if (a[0] == "drag" && a.Length == 4) Press(a[1], float.Parse(a[2]), float.Parse(a[3]));
            else if (a[0] == "wait" && a.Length == 2) { for (float t = 0; t < float.Parse(a[1]) - 0.0001f; t += Time.deltaTime) World.Frame(); }
            else if (a[0] == "look") { if (a.Length > 1) Inspect(a[1]); else Look(); }
            else if (a[0] == "call" && a.Length > 1) Call(a[1], a.Skip(2).ToArray());
            else if (a[0] == "load" && a.Length == 2) Load(a[1]);
            else Say("commands: tap NAME, drag NAME DX DY, wait SECONDS, look [NAME], call TYPE.METHOD [ARG...], load SCENE, quit");
        }

        static GameObject Find(string name)
        {
            List<GameObject> found = World.Objects().Where(o => o.name == name && o.activeInHierarchy).ToList();
            return found.FirstOrDefault(o => o.GetComponent<Collider>() != null && o.GetComponent<Collider>().enabled) ?? found.FirstOrDefault();
        }

        static Vector3 ScreenPoint(GameObject go)
        {
            return go.transform.position - (Camera.main != null ? Camera.main.transform.position : Vector3.zero);
        }

        // A finger down where the object stands (what is in front of it gets it), moved by dx, dy, then up.
        static void Press(string name, float dx, float dy)
        {
            GameObject go = Find(name);
            if (go == null) { Say("nothing named " + name + " here"); return; }
            Collider hit = World.Hit(go.transform.position, null);
            Say("tap: " + (hit != null ? hit.name : "nothing"));
            Vector3 p = ScreenPoint(go);
            Input.mousePosition = p;
            Input.down = Input.held = true;
            World.Frame();
            for (int i = 1; i <= 8 && (dx != 0 || dy != 0); i++)
            {
                Input.mousePosition = p + new Vector3(dx * i / 8, dy * i / 8);
                World.Frame();
            }
            Input.held = false;
            Input.up = true;
            World.Frame();
        }

        static void Look()
        {
            Say("scene: " + SceneManager.GetActiveScene().name);
            GameManager gm = Object.FindObjectOfType<GameManager>();
            if (gm != null)
            {
                Say("screen: Screen_0" + gm.screen.now_screen);
                Say("up-screen: " + string.Join(", ", gm.up_screen.layer.transform.children.Where(c => c.gameObject.activeSelf).Select(c => c.name)));
                if (gm.ui.text.label.gameObject.activeInHierarchy && gm.ui.text.label.text != "") Say("text: " + gm.ui.text.label.text);
                Say("items: " + string.Join(", ", gm.item.item_state.Select(i => i == gm.item.select ? i + " (selected)" : i)));
            }
            Say("can tap: " + string.Join(", ", World.Components().OfType<Collider>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy && World.Hit(c.transform.position, null) == c).Select(c => c.name).Distinct()));
        }

        // The object's place and its components' fields.
        static void Inspect(string name)
        {
            GameObject go = Find(name);
            if (go == null) { Say("nothing named " + name + " here"); return; }
            Transform t = go.transform;
            Say(name + ": position " + t.localPosition + " rotation " + t.localEulerAngles + " scale " + t.localScale);
            foreach (Component c in go.components.Skip(1))
            {
                List<string> fields = new List<string>();
                for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        fields.Add(f.Name.Replace("<", "").Replace(">k__BackingField", "") + "=" + Show(f.GetValue(c)));
                Say("  " + c.GetType().Name + ": " + string.Join(", ", fields));
            }
        }

        static string Show(object value)
        {
            if (value is IEnumerable && !(value is string)) return "[" + string.Join(" ", ((IEnumerable)value).Cast<object>().Select(Show)) + "]";
            return value == null || (value is Object && (Object)value == null) ? "null" : value.ToString();
        }

        // A public method of a component in the scene, or a static one, as another script would call it.
        static void Call(string spec, string[] args)
        {
            int dot = spec.LastIndexOf('.');
            string type_name = dot > 0 ? spec.Substring(0, dot) : spec, method = spec.Substring(dot + 1);
            Type type = typeof(Player).Assembly.GetTypes().FirstOrDefault(t => t.Name == type_name || t.FullName.Replace('+', '.') == type_name);
            MethodInfo m = type == null ? null : type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length >= args.Length && x.GetParameters().Count(p => !p.HasDefaultValue) <= args.Length);
            object target = m == null || m.IsStatic ? null : Object.FindObjectOfType(type);
            if (m == null || (!m.IsStatic && target == null)) { Say("nothing to call as " + spec); return; }
            object[] values = m.GetParameters().Select((p, i) => i < args.Length ? World.Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            object result = m.Invoke(target, values);
            if (result is IEnumerator) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
            else if (m.ReturnType != typeof(void)) Say("result: " + Show(result));
        }
    }
}
