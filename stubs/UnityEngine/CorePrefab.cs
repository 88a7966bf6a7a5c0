// Stand-in for Unity's prefab and scene files: builds a GameObject tree from a plain text description (src/Resources/<path>.prefab, src/Resources/scenes/<name>.scene); the default EngineHost.PrefabLoader and EngineHost.SceneLoader.
//
// Format (UTF-8, one GameObject a line):   <indent><name> [| <Component> <field>=<value> ...] [| <Component> ...]
// - indent: 2 spaces a level; one level deeper than the line above = its child. `# ...` and blank lines are skipped.
// - name: the text before the first `|`, trimmed; a leading `!` makes the object inactive.
// - component: a type name (global or full, e.g. UILabel, Game.MatchCamera, UnityEngine.Camera), then fields or
//   properties set by reflection in order. `Transform` is the object's own transform, `GameObject` the object itself
//   (tag, layer). `!UILabel` adds it disabled. A type already added (by RequireComponent) is reused.
// - values: numbers, true/false, enum names, "quoted \"strings\"\n" or bare words, (1,2,3) tuples for
//   Vector2/3/4, Quaternion, Color, Rect; null; @path references to an object of this file (from the root:
//   `@.`, `@Label`, `@Grid/Item`; in a scene from a root object's name), given as the GameObject, its Transform or its
//   component of the field's type, resolved after the whole file is built (a single name not found on that path is
//   looked for anywhere in the file; @"UI Root/Camera" quotes a path holding spaces); [a, b, ...] lists for arrays
//   and List<T>.
// Mistakes (unknown type or field, bad value, bad indent) are reported as `file:line: ...` through Debug.LogError
// and the rest of the file still loads. A prefab has one root; further roots are reported and skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class PrefabDescription
    {
        private const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        private sealed class Node
        {
            internal int Line;
            internal string Name;
            internal bool Active = true;
            internal readonly List<string> Segments = new List<string>();
            internal readonly List<Node> Children = new List<Node>();
            internal GameObject Object;
        }

        private sealed class Build
        {
            internal string File;
            internal readonly List<Node> Roots = new List<Node>();
            internal readonly List<Action> Deferred = new List<Action>();

            internal void Error(int line, string message)
            {
                Debug.LogError(File + ":" + line + ": " + message);
            }
        }

        // EngineHost.PrefabLoader: the root of the file's tree.
        internal static GameObject LoadPrefab(string file)
        {
            Build b = Parse(file);
            if (b == null || b.Roots.Count == 0)
            {
                return null;
            }
            for (int i = 1; i < b.Roots.Count; i++)
            {
                b.Error(b.Roots[i].Line, "a prefab has one root object; '" + b.Roots[i].Name + "' and its children are skipped");
            }
            b.Roots.RemoveRange(1, b.Roots.Count - 1);
            Make(b);
            return b.Roots[0].Object;
        }

        // EngineHost.SceneLoader: every root object of the file.
        internal static void LoadScene(string file)
        {
            Build b = Parse(file);
            if (b != null)
            {
                Make(b);
            }
        }

        private static Build Parse(string file)
        {
            Build b = new Build();
            b.File = file;
            string[] lines;
            try
            {
                lines = System.IO.File.ReadAllLines(file, Encoding.UTF8);
            }
            catch (Exception e)
            {
                Debug.LogError(file + ": " + e.Message);
                return null;
            }
            List<Node> stack = new List<Node>();
            for (int i = 0; i < lines.Length; i++)
            {
                int lineNo = i + 1;
                string text = lines[i].TrimEnd();
                if (i == 0 && text.Length > 0 && text[0] == '\uFEFF')
                {
                    text = text.Substring(1);
                }
                string trimmed = text.TrimStart();
                if (trimmed.Length == 0 || trimmed[0] == '#')
                {
                    continue;
                }
                int spaces = text.Length - trimmed.Length;
                if (text.Substring(0, spaces).Contains('\t'))
                {
                    b.Error(lineNo, "indent with spaces, not tabs");
                    spaces = text.Substring(0, spaces).Replace("\t", "  ").Length;
                }
                if (spaces % 2 != 0)
                {
                    b.Error(lineNo, "indent of " + spaces + " spaces is not a multiple of 2");
                }
                int level = spaces / 2;
                if (level > stack.Count)
                {
                    b.Error(lineNo, "indented more than one level below the line above");
                    level = stack.Count;
                }
                List<string> parts = Split(trimmed, '|');
                Node n = new Node();
                n.Line = lineNo;
                n.Name = parts[0].Trim();
                if (n.Name.StartsWith("!"))
                {
                    n.Active = false;
                    n.Name = n.Name.Substring(1).Trim();
                }
                if (n.Name.Length == 0)
                {
                    b.Error(lineNo, "an object needs a name");
                }
                n.Segments.AddRange(parts.Skip(1).Select(s => s.Trim()).Where(s => s.Length > 0));
                stack.RemoveRange(level, stack.Count - level);
                if (level == 0)
                {
                    b.Roots.Add(n);
                }
                else
                {
                    stack[level - 1].Children.Add(n);
                }
                stack.Add(n);
            }
            return b;
        }

        private static void Make(Build b)
        {
            foreach (Node root in b.Roots)
            {
                MakeNode(b, root, null);
            }
            foreach (Action a in b.Deferred)
            {
                a();
            }
        }

        private static void MakeNode(Build b, Node n, Transform parent)
        {
            GameObject go = new GameObject(n.Name);
            n.Object = go;
            if (parent != null)
            {
                go.transform.SetParentRaw(parent);
            }
            go.m_ActiveSelf = n.Active;
            HashSet<Component> claimed = new HashSet<Component>();
            foreach (string segment in n.Segments)
            {
                MakeComponent(b, n, go, segment, claimed);
            }
            foreach (Node c in n.Children)
            {
                MakeNode(b, c, go.transform);
            }
        }

        private static void MakeComponent(Build b, Node n, GameObject go, string segment, HashSet<Component> claimed)
        {
            List<string> tokens = Split(segment, ' ');
            string typeName = tokens[0];
            bool disabled = typeName.StartsWith("!");
            if (disabled)
            {
                typeName = typeName.Substring(1);
            }
            object target;
            if (typeName == "GameObject" || typeName == "UnityEngine.GameObject")
            {
                target = go;
            }
            else
            {
                Type type = FindType(typeName);
                if (type == null)
                {
                    b.Error(n.Line, "unknown component type '" + typeName + "'");
                    return;
                }
                Component c;
                if (type == typeof(Transform))
                {
                    c = go.transform;
                }
                else
                {
                    c = go.m_Components.FirstOrDefault(x => x.GetType() == type && !claimed.Contains(x));
                    if (c == null)
                    {
                        try
                        {
                            // Fields are set only after AddComponent returns, and @ references
                            // only after the whole file is built, so any code AddComponent runs
                            // sees default values. Unity fills serialized fields and references
                            // before it calls Awake.
                            c = go.AddComponent(type);
                        }
                        catch (Exception e)
                        {
                            Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                            b.Error(n.Line, "cannot add " + typeName + ": " + inner.Message);
                            return;
                        }
                    }
                }
                claimed.Add(c);
                target = c;
                if (disabled)
                {
                    SetMember(b, n.Line, c, "enabled", "false");
                }
            }
            foreach (string token in tokens.Skip(1))
            {
                int eq = token.IndexOf('=');
                if (eq <= 0)
                {
                    b.Error(n.Line, "expected field=value, found '" + token + "'");
                    continue;
                }
                SetMember(b, n.Line, target, token.Substring(0, eq), token.Substring(eq + 1));
            }
        }

        private static void SetMember(Build b, int line, object target, string name, string value)
        {
            Type owner = target.GetType();
            Type memberType = null;
            Action<object> assign = null;
            // Fields of any access and property setters are reached by reflection here, and a
            // setter's code runs. Unity's prefab and scene data restore only serialized fields and
            // never call property setters.
            for (Type t = owner; t != null && memberType == null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, MemberFlags | BindingFlags.DeclaredOnly);
                if (f != null && !f.IsLiteral && !f.IsInitOnly)
                {
                    memberType = f.FieldType;
                    assign = v => f.SetValue(target, v);
                    break;
                }
                PropertyInfo p = t.GetProperty(name, MemberFlags | BindingFlags.DeclaredOnly);
                if (p != null && p.GetIndexParameters().Length == 0)
                {
                    MethodInfo setter = p.GetSetMethod(true);
                    if (setter == null)
                    {
                        b.Error(line, owner.Name + "." + name + " cannot be set");
                        return;
                    }
                    memberType = p.PropertyType;
                    assign = v => setter.Invoke(target, new[] { v });
                }
            }
            if (memberType == null)
            {
                b.Error(line, owner.Name + " has no field or property '" + name + "'");
                return;
            }
            Action apply = () =>
            {
                object v;
                string error = Convert(b, value, memberType, out v);
                if (error != null)
                {
                    b.Error(line, owner.Name + "." + name + ": " + error);
                    return;
                }
                try
                {
                    assign(v);
                }
                catch (Exception e)
                {
                    Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                    b.Error(line, "setting " + owner.Name + "." + name + " failed: " + inner.GetType().Name + ": " + inner.Message);
                }
            };
            if (HasReference(value))
            {
                b.Deferred.Add(apply);
            }
            else
            {
                apply();
            }
        }

        private static bool HasReference(string value)
        {
            if (value.StartsWith("@"))
            {
                return true;
            }
            if (value.StartsWith("["))
            {
                return Split(Inner(value), ',').Any(s => HasReference(s.Trim()));
            }
            return false;
        }

        private static string Inner(string value)
        {
            return value.Substring(1, value.Length - 2);
        }

        // Converts one value to the member's type; returns an error message or null.
        private static string Convert(Build b, string s, Type type, out object result)
        {
            result = null;
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (s == "null" && !type.IsValueType)
            {
                return null;
            }
            if (type == typeof(string))
            {
                if (s.StartsWith("\""))
                {
                    return Unquote(s, out result);
                }
                result = s;
                return null;
            }
            if (s.StartsWith("\"") && type != typeof(object))
            {
                return "a quoted string does not fit " + type.Name;
            }
            if (type == typeof(bool))
            {
                if (s == "true" || s == "false")
                {
                    result = s == "true";
                    return null;
                }
                return "expected true or false, found '" + s + "'";
            }
            if (type.IsEnum)
            {
                try
                {
                    result = Enum.Parse(type, s);
                }
                catch (ArgumentException)
                {
                    return "'" + s + "' is not a member of " + type.Name + " (" + string.Join(", ", Enum.GetNames(type)) + ")";
                }
                return null;
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                try
                {
                    result = System.Convert.ChangeType(decimal.Parse(s, NumberStyles.Float, inv), type, inv);
                    if (type != typeof(float) && type != typeof(double) && type != typeof(decimal) && decimal.Parse(s, NumberStyles.Float, inv) % 1 != 0)
                    {
                        return "'" + s + "' is not a whole number";
                    }
                }
                catch (Exception)
                {
                    return "'" + s + "' is not a " + type.Name;
                }
                return null;
            }
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (!s.StartsWith("[") || !s.EndsWith("]"))
                {
                    return "expected a list [a, b, ...]";
                }
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string inner = Inner(s).Trim();
                List<string> items = inner.Length == 0 ? new List<string>() : Split(inner, ',').Select(x => x.Trim()).ToList();
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                for (int i = 0; i < items.Count; i++)
                {
                    object item;
                    string error = Convert(b, items[i], element, out item);
                    if (error != null)
                    {
                        return "item " + (i + 1) + ": " + error;
                    }
                    list.Add(item);
                }
                if (type.IsArray)
                {
                    Array arr = Array.CreateInstance(element, list.Count);
                    list.CopyTo(arr, 0);
                    result = arr;
                }
                else
                {
                    result = list;
                }
                return null;
            }
            if (s.StartsWith("@"))
            {
                if (!typeof(Object).IsAssignableFrom(type) && type != typeof(object))
                {
                    return "a reference does not fit " + type.Name;
                }
                string path = s.Substring(1);
                if (path.StartsWith("\""))
                {
                    // @"UI Root/Camera": a path holding spaces
                    object unquoted;
                    string error = Unquote(path, out unquoted);
                    if (error != null)
                    {
                        return error;
                    }
                    path = (string)unquoted;
                }
                return Resolve(b, path, type, out result);
            }
            if (s.StartsWith("(") && s.EndsWith(")") && type.IsValueType)
            {
                string[] nums = Inner(s).Split(',').Select(x => x.Trim()).ToArray();
                foreach (ConstructorInfo ctor in type.GetConstructors())
                {
                    ParameterInfo[] ps = ctor.GetParameters();
                    if (ps.Length != nums.Length || !ps.All(p => p.ParameterType.IsPrimitive))
                    {
                        continue;
                    }
                    object[] args = new object[ps.Length];
                    for (int i = 0; i < ps.Length; i++)
                    {
                        string error = Convert(b, nums[i], ps[i].ParameterType, out args[i]);
                        if (error != null)
                        {
                            return error;
                        }
                    }
                    result = ctor.Invoke(args);
                    return null;
                }
                return type.Name + " has no form with " + nums.Length + " numbers";
            }
            if (type == typeof(object))
            {
                if (s.StartsWith("\""))
                {
                    return Unquote(s, out result);
                }
                double d;
                result = double.TryParse(s, NumberStyles.Float, inv, out d) ? (object)(float)d : s == "true" || s == "false" ? (object)(s == "true") : s;
                return null;
            }
            return "cannot make a " + type.Name + " from '" + s + "'";
        }

        private static string Unquote(string s, out object result)
        {
            result = null;
            if (s.Length < 2 || !s.EndsWith("\""))
            {
                return "unterminated string " + s;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i < s.Length - 1; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length - 1)
                {
                    char e = s[++i];
                    sb.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e);
                }
                else
                {
                    sb.Append(c);
                }
            }
            result = sb.ToString();
            return null;
        }

        // @path: from the file's root (prefab) or a root's name (scene); `.` is the root itself.
        private static string Resolve(Build b, string path, Type type, out object result)
        {
            result = null;
            GameObject go = null;
            bool scene = b.Roots.Count != 1 || IsScene(b.File);
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (path == ".")
            {
                go = b.Roots[0].Object;
            }
            else if (parts.Length > 0)
            {
                IEnumerable<Transform> starts = scene
                    ? b.Roots.Where(r => r.Name == parts[0]).Select(r => r.Object.transform)
                    : new[] { b.Roots[0].Object.transform };
                string rest = string.Join("/", scene ? parts.Skip(1) : parts);
                foreach (Transform t in starts)
                {
                    Transform found = rest.Length == 0 ? t : t.Find(rest);
                    if (found != null)
                    {
                        go = found.gameObject;
                        break;
                    }
                }
                if (go == null && parts.Length == 1)
                {
                    go = b.Roots.SelectMany(r => r.Object.transform.SelfAndDescendants()).Select(t => t.gameObject).FirstOrDefault(g => g.name == parts[0]);
                }
            }
            if (go == null)
            {
                return "no object at @" + path;
            }
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                result = go;
                return null;
            }
            // The first component that fits the field's type is taken, so two components of one
            // type on an object cannot be told apart. A Unity reference names one particular
            // component.
            Component c = go.m_Components.FirstOrDefault(x => type.IsInstanceOfType(x));
            if (c == null)
            {
                return "@" + path + " has no " + type.Name;
            }
            result = c;
            return null;
        }

        private static bool IsScene(string file)
        {
            return string.Equals(Path.GetExtension(file), ".scene", StringComparison.OrdinalIgnoreCase);
        }

        // Splits at the separator outside quotes, (…) and […]; a space separator also collapses runs of spaces.
        private static List<string> Split(string s, char sep)
        {
            List<string> parts = new List<string>();
            StringBuilder cur = new StringBuilder();
            int depth = 0;
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (quoted)
                {
                    cur.Append(c);
                    if (c == '\\' && i + 1 < s.Length)
                    {
                        cur.Append(s[++i]);
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    continue;
                }
                if (c == '"')
                {
                    quoted = true;
                }
                else if (c == '(' || c == '[')
                {
                    depth++;
                }
                else if ((c == ')' || c == ']') && depth > 0)
                {
                    depth--;
                }
                else if (c == sep && depth == 0)
                {
                    if (sep != ' ' || cur.Length > 0)
                    {
                        parts.Add(cur.ToString());
                    }
                    cur.Length = 0;
                    continue;
                }
                cur.Append(c);
            }
            if (sep != ' ' || cur.Length > 0 || parts.Count == 0)
            {
                parts.Add(cur.ToString());
            }
            return parts;
        }

        // A component type by global, namespaced or UnityEngine-relative name, in every assembly the program uses.
        internal static Type FindType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found))
            {
                return found;
            }
            found = Search(name, AppDomain.CurrentDomain.GetAssemblies());
            if (found == null)
            {
                found = Search(name, ReferencedAssemblies());
            }
            if (found != null)
            {
                s_Types[name] = found;
            }
            return found;
        }

        private static Type Search(string name, IEnumerable<Assembly> assemblies)
        {
            foreach (string candidate in new[] { name, "UnityEngine." + name })
            {
                foreach (Assembly a in assemblies)
                {
                    Type t;
                    try
                    {
                        t = a.GetType(candidate, false);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        // The game's assembly and those the loaded ones refer to, when nothing has loaded them yet (e.g. before any of the game's code ran).
        private static List<Assembly> ReferencedAssemblies()
        {
            List<Assembly> all = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            HashSet<string> seen = new HashSet<string>(all.Select(a => a.GetName().Name));
            if (seen.Add("Assembly-CSharp"))
            {
                // the game's scripts, as Unity names them
                try
                {
                    all.Add(Assembly.Load("Assembly-CSharp"));
                }
                catch (Exception)
                {
                }
            }
            for (int i = 0; i < all.Count; i++)
            {
                AssemblyName[] refs;
                try
                {
                    refs = all[i].GetReferencedAssemblies();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (AssemblyName r in refs)
                {
                    if (!seen.Add(r.Name))
                    {
                        continue;
                    }
                    try
                    {
                        all.Add(Assembly.Load(r));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return all;
        }
    }
}
