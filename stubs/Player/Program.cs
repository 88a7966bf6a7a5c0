// Stand-in for the Unity player: loads the first scene (`main`), runs frames in real time at Application.targetFrameRate
// and takes typed lines from standard input as the device's input (one line between two frames); `dump` prints the
// visible UI in place of a renderer. Commands:
//   click <obj> · press <obj> down|up · drag <obj> <dx> <dy> · type <obj> <text...> · axis <name> <value> ·
//   button <name> down|up · key <KeyCode> down|up|tap · touch <x> <y> began|moved|ended ·
//   add <obj> <TypeName> [field=value ...] · gui <button text> · wait <seconds> · dump · quit
// <obj> is a path (`UI Root/Camera/Anchor/UILogin(Clone)/Button_Start`, as GameObject.Find takes it) or the name of
// an active object anywhere; a name holding spaces may be quoted. End of input quits.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

internal static class Program
{
    private const string FirstScene = "main";
    private static readonly ConcurrentQueue<string> s_Lines = new ConcurrentQueue<string>();
    private static volatile bool s_EndOfInput;
    private static Vector2 s_LastTouch;

    private static int Main(string[] args)
    {
        // the game's assembly is loaded before the scene names its types
        GC.KeepAlive(typeof(GameCenter));
        Thread reader = new Thread(ReadInput);
        reader.IsBackground = true;
        reader.Start();

        SceneManager.LoadScene(FirstScene);
        Stopwatch clock = Stopwatch.StartNew();
        double next = 0;
        int waitFrames = 0;
        bool quit = false;
        while (!quit)
        {
            float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            try
            {
                EngineHost.Frame(dt);
            }
            catch (Exception e)
            {
                Report(e);
            }
            if (EngineHost.QuitRequested)
            {
                break;
            }

            string line;
            if (waitFrames > 0)
            {
                waitFrames--;
            }
            else if (s_Lines.TryDequeue(out line))
            {
                Console.WriteLine("> " + line);
                try
                {
                    quit = Execute(line.Trim(), dt, ref waitFrames);
                }
                catch (Exception e)
                {
                    Report(e);
                }
            }
            else if (s_EndOfInput && s_Lines.IsEmpty)
            {
                quit = true;
            }

            next += dt;
            double now = clock.Elapsed.TotalSeconds;
            if (next > now)
            {
                Thread.Sleep(TimeSpan.FromSeconds(next - now));
            }
            else if (now - next > 0.25)
            {
                next = now;
            }
        }
        Shutdown();
        return 0;
    }

    private static void ReadInput()
    {
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            s_Lines.Enqueue(line);
        }
        s_EndOfInput = true;
    }

    private static void Report(Exception e)
    {
        Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
        // a mistyped line gets its message alone, anything else its stack too
        Console.WriteLine("! " + (inner is ArgumentException ? inner.Message : inner.ToString()));
    }

    // Unity sends OnApplicationQuit to the live scripts; then the process ends whatever threads the game left running.
    private static void Shutdown()
    {
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            try
            {
                go.SendMessage("OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }
        Console.Out.Flush();
        Environment.Exit(0);
    }

    // Runs one typed line; returns true to quit.
    private static bool Execute(string line, float dt, ref int waitFrames)
    {
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return false;
        }
        List<string> words = Words(line);
        string cmd = words[0].ToLowerInvariant();
        List<string> a = words.Skip(1).ToList();
        switch (cmd)
        {
            case "quit":
            case "exit":
                return true;
            case "dump":
                Dump();
                return false;
            case "wait":
                Need(a, 1, "wait <seconds>");
                waitFrames = Math.Max(0, (int)Math.Ceiling(Number(a[0]) / dt - 1e-4) - 1);
                return false;
            case "click":
                Need(a, 1, "click <obj>");
                UICamera.Click(Object(Join(a, 0, a.Count)));
                return false;
            case "press":
                Need(a, 2, "press <obj> down|up");
                UICamera.Press(Object(Join(a, 0, a.Count - 1)), DownUp(a[a.Count - 1]));
                return false;
            case "drag":
                Need(a, 3, "drag <obj> <dx> <dy>");
                UICamera.Drag(Object(Join(a, 0, a.Count - 2)), new Vector2(Number(a[a.Count - 2]), Number(a[a.Count - 1])));
                return false;
            case "type":
            {
                Need(a, 1, "type <obj> <text...>");
                GameObject go = Object(a[0]);
                UIInput input = go.GetComponent<UIInput>() ?? go.GetComponentInChildren<UIInput>();
                if (input == null)
                {
                    throw new ArgumentException(go.name + " has no UIInput");
                }
                input.value = RestAfter(line, 2);
                return false;
            }
            case "axis":
                Need(a, 2, "axis <name> <value>");
                CrossPlatformInputManager.SetAxis(a[0], Number(a[1]));
                Input.SetAxis(a[0], Number(a[1]));
                return false;
            case "button":
                Need(a, 2, "button <name> down|up");
                if (DownUp(a[1]))
                {
                    CrossPlatformInputManager.SetButtonDown(a[0]);
                }
                else
                {
                    CrossPlatformInputManager.SetButtonUp(a[0]);
                }
                Input.SetButton(a[0], DownUp(a[1]));
                return false;
            case "key":
            {
                Need(a, 2, "key <KeyCode> down|up|tap");
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), a[0], true);
                if (a[1].ToLowerInvariant() == "tap")
                {
                    // down and up both seen in the next frame
                    Input.SetKey(key, true);
                    Input.SetKey(key, false);
                }
                else
                {
                    Input.SetKey(key, DownUp(a[1]));
                }
                return false;
            }
            case "touch":
            {
                Need(a, 3, "touch <x> <y> began|moved|ended");
                Vector2 pos = new Vector2(Number(a[0]), Number(a[1]));
                TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), a[2], true);
                Touch t = new Touch();
                t.fingerId = 0;
                t.position = pos;
                t.rawPosition = pos;
                t.deltaPosition = phase == TouchPhase.Began ? Vector2.zero : pos - s_LastTouch;
                t.deltaTime = dt;
                t.tapCount = 1;
                t.phase = phase;
                s_LastTouch = pos;
                Input.SetTouches(t);
                return false;
            }
            case "add":
            {
                // field=value words after the type set the new component's fields before its Start, as the inspector would
                Need(a, 2, "add <obj> <TypeName> [field=value ...]");
                int n = a.FindIndex(2, w => w.Contains("="));
                n = n < 0 ? a.Count : n;
                GameObject go = Object(Join(a, 0, n - 1));
                Type type = ComponentType(a[n - 1]);
                List<Action<Component>> sets = a.Skip(n).Select(w => Setter(type, w.Substring(0, w.IndexOf('=')), w.Substring(w.IndexOf('=') + 1))).ToList();
                Component c = go.AddComponent(type);
                sets.ForEach(set => set(c));
                return false;
            }
            case "gui":
                Need(a, 1, "gui <button text>");
                GUIRecord.Press(Join(a, 0, a.Count));
                return false;
            default:
                Console.WriteLine("! unknown command '" + cmd + "' (click, press, drag, type, axis, button, key, touch, add, gui, wait, dump, quit)");
                return false;
        }
    }

    // Words split at spaces; "quoted words" stay one.
    private static List<string> Words(string line)
    {
        List<string> words = new List<string>();
        StringBuilder cur = new StringBuilder();
        bool quoted = false;
        bool any = false;
        foreach (char c in line)
        {
            if (c == '"')
            {
                quoted = !quoted;
                any = true;
            }
            else if (c == ' ' && !quoted)
            {
                if (any)
                {
                    words.Add(cur.ToString());
                }
                cur.Length = 0;
                any = false;
            }
            else
            {
                cur.Append(c);
                any = true;
            }
        }
        if (any)
        {
            words.Add(cur.ToString());
        }
        return words;
    }

    // The raw text after the first n words (keeps the typed spacing).
    private static string RestAfter(string line, int n)
    {
        int i = 0;
        for (int w = 0; w < n; w++)
        {
            while (i < line.Length && line[i] == ' ')
            {
                i++;
            }
            bool quoted = false;
            while (i < line.Length && (quoted || line[i] != ' '))
            {
                if (line[i] == '"')
                {
                    quoted = !quoted;
                }
                i++;
            }
        }
        return i < line.Length ? line.Substring(i + 1) : "";
    }

    private static string Join(List<string> a, int from, int to)
    {
        return string.Join(" ", a.Skip(from).Take(to - from));
    }

    private static void Need(List<string> a, int count, string usage)
    {
        if (a.Count < count)
        {
            throw new ArgumentException("usage: " + usage);
        }
    }

    private static float Number(string s)
    {
        return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    private static bool DownUp(string s)
    {
        switch (s.ToLowerInvariant())
        {
            case "down":
                return true;
            case "up":
                return false;
            default:
                throw new ArgumentException("expected down or up, found '" + s + "'");
        }
    }

    // A path as GameObject.Find takes it, else the first active object of that name.
    private static GameObject Object(string s)
    {
        GameObject go = GameObject.Find(s);
        if (go != null)
        {
            return go;
        }
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.gameObject.name == s)
            {
                return t.gameObject;
            }
        }
        throw new ArgumentException("no active object '" + s + "'");
    }

    // A component type by global or full name in the loaded assemblies, as the editor attaches one.
    private static Type ComponentType(string name)
    {
        foreach (string candidate in new[] { name, "UnityEngine." + name })
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(candidate, false);
                if (t != null && typeof(Component).IsAssignableFrom(t))
                {
                    return t;
                }
            }
        }
        throw new ArgumentException("no component type '" + name + "'");
    }

    // What sets a field or property of a component type from typed text: a number, true/false, an enum name, text, or an
    // object named as <obj> is (its GameObject, Transform or component of the field's type); mistakes show before adding.
    private static Action<Component> Setter(Type type, string name, string text)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo f = type.GetField(name, flags);
        PropertyInfo p = f == null ? type.GetProperty(name, flags) : null;
        Type t = f != null ? f.FieldType : p != null ? p.PropertyType : null;
        if (t == null)
        {
            throw new ArgumentException(type.Name + " has no field '" + name + "'");
        }
        object v;
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            GameObject go = Object(text);
            v = t == typeof(GameObject) ? (object)go : go.GetComponent(t);
        }
        else
        {
            v = t.IsEnum ? Enum.Parse(t, text, true) : Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
        }
        if (typeof(Component).IsAssignableFrom(t) && v == null)
        {
            throw new ArgumentException(text + " has no " + t.Name);
        }
        return c =>
        {
            if (f != null)
            {
                f.SetValue(c, v);
            }
            else
            {
                p.SetValue(c, v, null);
            }
        };
    }

    // The visible UI: each active object under a UI root that has an enabled widget, with its text, one a line;
    // then what the OnGUI passes drew (GUIRecord).
    private static void Dump()
    {
        List<GameObject> roots = UIRoot.list.Where(r => r != null && r.isActiveAndEnabled).Select(r => r.gameObject).Distinct().ToList();
        GameObject named = GameObject.Find("UI Root");
        if (named != null && !roots.Contains(named))
        {
            roots.Insert(0, named);
        }
        List<KeyValuePair<int, string>> lines = new List<KeyValuePair<int, string>>();
        foreach (GameObject root in roots)
        {
            foreach (Transform child in root.transform)
            {
                Walk(child, root.name + "/" + child.name, 0, lines);
            }
        }
        int least = lines.Count > 0 ? lines.Min(l => l.Key) : 0;
        foreach (KeyValuePair<int, string> l in lines)
        {
            Console.WriteLine(new string(' ', (l.Key - least) * 2) + l.Value);
        }
        foreach (string item in GUIRecord.Drawn)
        {
            Console.WriteLine("GUI " + item.Substring(0, item.IndexOf(']') + 1) + " " + Quote(item.Substring(item.IndexOf(']') + 2)));
        }
        Console.WriteLine("--");
    }

    private static void Walk(Transform t, string path, int depth, List<KeyValuePair<int, string>> lines)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        string shown = Describe(t.gameObject);
        if (shown != null)
        {
            lines.Add(new KeyValuePair<int, string>(depth, path + " " + shown));
        }
        foreach (Transform child in t)
        {
            Walk(child, path + "/" + child.name, depth + 1, lines);
        }
    }

    private static string Describe(GameObject go)
    {
        List<string> types = new List<string>();
        List<string> values = new List<string>();
        foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
        {
            if (b == null || !b.enabled || !(b is UIWidget || b is UIInput || b is UIButton || b is UIProgressBar))
            {
                continue;
            }
            types.Add(b.GetType().Name);
            if (b is UILabel)
            {
                values.Add(Quote(((UILabel)b).text));
            }
            else if (b is UIInput)
            {
                values.Add("value=" + Quote(((UIInput)b).value));
            }
            else if (b is UIProgressBar)
            {
                values.Add("value=" + ((UIProgressBar)b).value.ToString("0.###", CultureInfo.InvariantCulture));
            }
            else if (b is UISprite)
            {
                // where the sprite is drawn, as a renderer would show it (e.g. the minimap's dots)
                Vector3 p = go.transform.position;
                values.Add("at (" + p.x.ToString("0", CultureInfo.InvariantCulture) + "," + p.y.ToString("0", CultureInfo.InvariantCulture) + ")");
            }
        }
        if (types.Count == 0)
        {
            return null;
        }
        return "[" + string.Join(" ", types) + "]" + (values.Count > 0 ? " " + string.Join(" ", values) : "");
    }

    private static string Quote(string s)
    {
        return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "") + "\"";
    }
}
