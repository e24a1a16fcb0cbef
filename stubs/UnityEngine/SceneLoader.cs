// Stand-in for the Unity engine's scene files: builds a scene from its object list, stubs/Scenes/NAME.txt
// (copied beside the program as Scenes/NAME.txt).
//
// One object a line; two more spaces of indent make it the child of the line above it.
//   Name [-] [pos=x,y,z] [Type [field=value]...]...
// "-" starts it inactive; pos is its local position; without pos it gets a spot of its own on the screen,
// at its parent's depth. Type adds that component, or takes the one the object has (a later line that
// names an existing object adds to it; the same type twice on one line adds two); field=value sets a
// field of the last component named (a.b=value sets b in the part a). A value is @Path (an object, or
// its component of the field's type; Path is a name or the end of a path a/b), a|b|c (an array), x,y,z
// (a vector or a colour), or text ("..." when it holds spaces). "< Name" reads Scenes/Name.txt in its place.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class SceneLoader
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static string File_(string scene) { return Path.Combine(AppContext.BaseDirectory, "Scenes", scene + ".txt"); }

        static IEnumerable<string> Lines(string scene)
        {
            foreach (string line in File.ReadLines(File_(scene)))
                if (line.StartsWith("< ")) foreach (string included in Lines(line.Substring(2).Trim())) yield return included;
                else yield return line;
        }

        public static void Build(string scene)
        {
            if (!File.Exists(File_(scene))) { Player.Say("no scene " + scene); return; }
            World.loading = true;
            List<Transform> made = new List<Transform>(), stack = new List<Transform>();
            List<Action> binds = new List<Action>();
            int spot = 0;
            foreach (string line in Lines(scene))
            {
                string text = line.Trim();
                if (text == "" || text.StartsWith("#")) continue;
                int depth = (line.Length - line.TrimStart().Length) / 2;
                List<string> tokens = Regex.Matches(text, "[^\\s\"]*\"[^\"]*\"|\\S+").Select(m => m.Value.Replace("\"", "")).ToList();
                Transform parent = depth > 0 ? stack[depth - 1] : null;
                Transform t = parent != null ? parent.Find(tokens[0]) : made.FirstOrDefault(r => r.name == tokens[0]);
                bool is_new = t == null, placed = false;
                if (is_new)
                {
                    t = new GameObject(tokens[0]).transform;
                    if (parent != null) t.parent = parent; else made.Add(t);
                }
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(t);
                Component c = null;
                List<Type> on_line = new List<Type>();
                foreach (string token in tokens.Skip(1))
                {
                    int eq = token.IndexOf('=');
                    if (token == "-") t.gameObject.SetActive(false);
                    else if (eq < 0)
                    {
                        Type type = typeof(SceneLoader).Assembly.GetTypes().First(x => x.Name == token);
                        c = on_line.Contains(type) ? null : t.gameObject.GetComponent(type);
                        if (c == null) c = t.gameObject.AddComponent(type);
                        on_line.Add(type);
                    }
                    else if (token.StartsWith("pos=")) { t.localPosition = (Vector3)Value(token.Substring(4), typeof(Vector3)); placed = true; }
                    else Set(c, token.Substring(0, eq), token.Substring(eq + 1), binds);
                }
                if (is_new && !placed)
                    t.position = new Vector3(20 + spot % 20 * 20, 200 + spot / 20 * 20, parent == null ? 0 : parent.position.z);
                if (is_new && !placed) spot++;
            }
            binds.ForEach(b => b());
            World.loading = false;
            Player.Say("scene: " + scene);
            made.ForEach(r => World.Wake(r.gameObject));
        }

        static FieldInfo Field(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all);
                if (f != null) return f;
            }
            throw new Exception("no " + name + " in " + type.Name);
        }

        static void Set(object target, string path, string value, List<Action> binds)
        {
            string[] parts = path.Split('.');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                FieldInfo part = Field(target.GetType(), parts[i]);
                if (part.GetValue(target) == null) part.SetValue(target, Activator.CreateInstance(part.FieldType));
                target = part.GetValue(target);
            }
            FieldInfo f = Field(target.GetType(), parts.Last());
            object owner = target;
            // References are set once every object of the scene stands.
            if (value.Contains("@")) binds.Add(() => f.SetValue(owner, Value(value, f.FieldType)));
            else f.SetValue(owner, Value(value, f.FieldType));
        }

        static object Value(string value, Type type)
        {
            if (type.IsArray)
            {
                string[] items = value.Split('|');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Value(items[i], type.GetElementType()), i);
                return array;
            }
            if (value.StartsWith("@"))
            {
                string path = value.Substring(1);
                GameObject go = World.Objects().FirstOrDefault(o => ("/" + PathOf(o.transform)).EndsWith("/" + path));
                if (go == null) throw new Exception("no object " + path);
                return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
            }
            if (type != typeof(Vector3) && type != typeof(Color)) return World.Convert(value, type);
            float[] f = value.Split(',').Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            if (type == typeof(Vector3)) return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
            return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
        }

        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
    }
}
