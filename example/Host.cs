// The command interpreter: plays Unity's part between frames (input, UI button presses, pauses,
// quitting) and prints what is on the screen. Program and the tests both drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wraps the static Engine in one command loop. The constructor points Engine.Out and Engine.Err at
/// the given writers and registers the scenes, so Start can load a scene by name. Because those
/// engine fields are static, the most recently constructed Host decides where engine output goes.
/// </summary>
public class Host
{
    readonly TextWriter output;
    readonly TextWriter error;

    /// <summary>
    /// Becomes true only after Engine.Quit has run. From then on, Execute ignores every line and
    /// Run stops reading.
    /// </summary>
    public bool Quit { get; private set; }

    public Host(TextWriter output, TextWriter error)
    {
        this.output = output;
        this.error = error;
        Engine.Out = output;
        Engine.Err = error;
        Scenes.Register();
    }

    /// <summary>Starts from a fresh engine at the named scene, with PlayerPrefs from PLAYERPREFS.</summary>
    public void Start(string scene)
    {
        // Clearing Quit lets the same Host start again after a quit. Resetting before LoadScene
        // makes the scene load into an empty engine.
        Quit = false;
        Engine.Reset();
        Engine.LoadScene(scene);
    }

    /// <summary>Runs every line of the input, then quits at its end.</summary>
    public void Run(TextReader input)
    {
        string line;
        while (!Quit && (line = input.ReadLine()) != null) Execute(line);
        // When the input ends without a quit, one is executed anyway, so Engine.Quit still runs as
        // it would after an explicit quit command.
        if (!Quit) Execute("quit");
    }

    public void Execute(string line)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps,
        // so "wait   2" gives ["wait", "2"].
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || Quit) return;
        try
        {
            switch (words[0])
            {
                case "wait": Engine.Run(Number(words[1])); break;
                // Words after the third are rejoined with single spaces, so "press Shop Buy Gold
                // Bar" passes "Gold Bar" as one argument.
                case "press": Press(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
                case "touch":
                    // Five words mean a swipe from the first point to the second. Otherwise it is
                    // a tap: a Began touch in one step, then an Ended touch in the next.
                    if (words.Length >= 5) Swipe(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
                    else Frames(Touch(words[1], words[2], TouchPhase.Began), Touch(words[1], words[2], TouchPhase.Ended));
                    break;
                case "click":
                    Engine.MousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    // Each mouse flag is set for exactly one step and cleared straight after, so
                    // the game sees a press frame followed by a release frame.
                    Engine.MouseDown = true; Engine.Step(); Engine.MouseDown = false;
                    Engine.MouseUp = true; Engine.Step(); Engine.MouseUp = false;
                    break;
                case "key":
                    // The key name is parsed case-insensitively, so "key escape" gives
                    // KeyCode.Escape. The key is down for a single step.
                    Engine.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    Engine.Step(); Engine.KeysDown.Clear();
                    break;
                // Pause and resume only broadcast the message; no engine step runs.
                case "pause": Engine.Broadcast("OnApplicationPause", true); break;
                case "resume": Engine.Broadcast("OnApplicationPause", false); break;
                case "show": Show(); break;
                case "inspect": Inspect(words[1]); break;
                // This only sets the flag; the check after the switch carries out the quit.
                case "quit": Engine.QuitRequested = true; break;
                default: error.WriteLine("Unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidCastException)
        {
            // Missing words, unparsable numbers, unknown key or enum names and failed argument
            // conversions land here. They are reported without stopping the session; any other
            // exception propagates.
            error.WriteLine("Bad command: " + line);
        }
        // This is checked after every command, whether the flag came from the quit command or was
        // set while the command's steps ran.
        if (Engine.QuitRequested) { Engine.Quit(); Quit = true; }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static Touch Touch(string x, string y, TouchPhase phase)
    {
        return new Touch { position = new Vector2(Number(x), Number(y)), phase = phase };
    }

    /// <summary>A finger down at the start, moving at most 100 pixels a frame, lifted at the end.</summary>
    static void Swipe(float x1, float y1, float x2, float y2)
    {
        List<Touch> touches = new List<Touch> { new Touch { position = new Vector2(x1, y1), phase = TouchPhase.Began } };
        // The step count is the larger axis distance divided by 100, rounded up, with a minimum of
        // 1. For (0,0) to (250,40): 250/100 = 2.5 gives 3 Moved frames at x ≈ 83, 167 and 250.
        int steps = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(x2 - x1), Math.Abs(y2 - y1)) / 100));
        for (int i = 1; i <= steps; i++)
            touches.Add(new Touch { position = new Vector2(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps), phase = TouchPhase.Moved });
        // A swipe therefore takes steps + 2 frames: Began, the Moved frames, then Ended at the end
        // point.
        touches.Add(new Touch { position = new Vector2(x2, y2), phase = TouchPhase.Ended });
        Frames(touches.ToArray());
    }

    static void Frames(params Touch[] touches)
    {
        // Each touch is alone in Engine.Touches for exactly one step, then cleared.
        foreach (Touch t in touches) { Engine.Touches.Add(t); Engine.Step(); Engine.Touches.Clear(); }
    }

    /// <summary>What a wired UI button does: calls the public method on the object's components, unless
    /// the Button that the press stands for is not interactable.</summary>
    void Press(string path, string method, string arg)
    {
        GameObject target = GameObject.Find(path);
        if (target == null) { error.WriteLine("press: no active object " + path); return; }
        foreach (MonoBehaviour component in target.GetComponents<MonoBehaviour>())
        {
            // Overloads are told apart only by having zero or one parameter. The first public
            // method with that name and arity wins.
            MethodInfo m = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            // A Button on the target itself takes precedence over one the script holds. With
            // neither, the press goes ahead.
            Button button = target.GetComponent<Button>() ?? HeldButton(component);
            if (button != null && !button.interactable) { error.WriteLine("press: " + path + " is not interactable"); return; }
            // A failed conversion throws out of Press, and Execute reports it as a bad command.
            object[] args = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
            try { m.Invoke(component, args); }
            catch (Exception e) { Engine.LogException(e); }
            // Only the first component that has the method is invoked.
            return;
        }
        error.WriteLine("press: " + path + " has no public " + method + (arg == null ? "()" : "(arg)"));
    }

    /// <summary>The one Button that a script holds, such as a panel's mainButton; null if it holds none or several.</summary>
    static Button HeldButton(MonoBehaviour component)
    {
        Button[] held = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Where(f => f.FieldType == typeof(Button)).Select(f => (Button)f.GetValue(component)).ToArray();
        // A Button field that is unassigned still counts. If it is the only one, the result is
        // null.
        return held.Length == 1 ? held[0] : null;
    }

    static object Convert(string arg, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, arg, true);
        // Non-enum arguments are converted with the invariant culture, so "2.5" becomes 2.5 as a
        // double.
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    void Show()
    {
        foreach (GameObject g in Walk())
        {
            foreach (Text t in g.GetComponents<Text>()) if (t.enabled) output.WriteLine(g.Path() + ": " + t.text);
            foreach (Button b in g.GetComponents<Button>())
                if (b.enabled) output.WriteLine(g.Path() + (b.interactable ? " [button]" : " [button, not interactable]"));
        }
        // Engine.Drawn lines follow the object lines, after the whole walk.
        foreach (string d in Engine.Drawn) output.WriteLine(d);
    }

    /// <summary>Active objects, parents before children, in scene order.</summary>
    static IEnumerable<GameObject> Walk()
    {
        List<GameObject> all = Engine.Objects.ToList();
        // Children are grouped under their parent's transform, so the walk can look up each
        // object's children.
        ILookup<Transform, GameObject> children = all.Where(g => g.transform.parent != null).ToLookup(g => g.transform.parent);
        // Roots are pushed in reverse so the first root pops first. Inactive roots are never
        // pushed, which hides their whole subtree.
        Stack<GameObject> stack = new Stack<GameObject>(all.Where(g => g.transform.parent == null && g.activeSelf).Reverse());
        while (stack.Count > 0)
        {
            GameObject g = stack.Pop();
            yield return g;
            // Children are pushed reversed as well, giving a depth-first, parent-first order that
            // follows scene order.
            foreach (GameObject c in children[g.transform].Where(c => c.activeSelf).Reverse()) stack.Push(c);
        }
    }

    void Inspect(string path)
    {
        // The fallback searches every object by path or by bare name, so inactive objects can
        // still be inspected.
        GameObject g = GameObject.Find(path) ?? Engine.Objects.FirstOrDefault(x => x.Path() == path || x.name == path);
        if (g == null) { error.WriteLine("inspect: no object " + path); return; }
        output.WriteLine(g.Path() + " position " + g.transform.position + (g.activeInHierarchy ? " active" : " inactive"));
        foreach (Component c in g.GetComponents<Component>())
        {
            // The Transform is skipped because the header line already prints the position.
            if (c is Transform) continue;
            output.WriteLine("  " + c.GetType().Name);
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                output.WriteLine("    " + f.Name + " = " + Describe(f.GetValue(c)));
        }
    }

    static string Describe(object value)
    {
        UnityEngine.Object o = value as UnityEngine.Object;
        // UnityEngine.Object overloads ==, so a destroyed object that is still a live reference
        // compares equal to null. ReferenceEquals separates a true null from a destroyed one.
        if (!ReferenceEquals(o, null)) return o == null ? "null (destroyed)" : o.name;
        if (value == null) return "null";
        if (value is string) return "\"" + value + "\"";
        if (value is IEnumerable && !(value is string))
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Describe)) + "]";
        if (value is double) return ((double)value).ToString(CultureInfo.InvariantCulture);
        return value.ToString();
    }
}
