// The start: a console host that does the engine's part. It registers the scene builders, loads "Cover", runs the frame
// loop and reads typed commands from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    // args[0], when given, names the file PlayerPrefs are kept in between starts (the saved game).
    public static void Main(string[] args)
    {
        // The builders are registered and the saved-prefs file is named before the first
        // LoadScene, so the "Cover" scene is loaded with both already in place.
        Scenes.RegisterAll();
        if (args.Length > 0) EngineHost.KeepPlayerPrefs(args[0]);
        SceneManager.LoadScene("Cover");
        EngineHost.Step();
        string line;
        // ReadLine returns null at the end of input, which ends the program the same way "quit"
        // does.
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting on spaces with empty entries removed turns "tap   Daily/Close" into
            // ["tap", "Daily/Close"]. A blank or all-space line gives an empty array and is
            // skipped without an echo.
            string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) continue;
            // Each command is echoed with a "> " prefix before its own output, so a log of a piped
            // script shows which line printed what.
            Console.WriteLine("> " + line.Trim());
            try
            {
                if (!Run(a)) return;
            }
            catch (Exception e)
            {
                // A command with a missing argument, an unparsable number or an unknown object
                // throws here. Its message is printed and reading goes on with the next line.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Returns false only for "quit"; every other command, including an unknown one, returns true.
    /// Arguments are taken by position, so a missing one throws an index error, which Main reports.
    /// </summary>
    static bool Run(string[] a)
    {
        switch (a[0])
        {
            case "quit": return false;
            case "wait": EngineHost.Run(F(a[1])); break;
            // Click's result tells whether an active button was at that path. Each command that
            // changes the scene (tap, key, move, call) is followed by one Step; show is not.
            case "tap": Console.WriteLine(EngineHost.Click(Get(a[1])) ? "tapped " + a[1] : "no active button at " + a[1]); EngineHost.Step(); break;
            // Enum.Parse is case-sensitive here, so the name must match a KeyCode member exactly,
            // as in "key Space". An unknown name throws.
            case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); EngineHost.Step(); break;
            case "move": Get(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); EngineHost.Step(); break;
            // With a path, prints that one object's components and public fields; without one,
            // prints the active tree under every root.
            case "show": if (a.Length > 1) ShowObject(Get(a[1])); else foreach (var r in EngineHost.Roots()) ShowTree(r.transform, ""); break;
            case "call":
                // a[2] has the form "Type.Method". First takes the first component whose short
                // type name matches and throws if none does; a name with no dot fails at tm[1].
                string[] tm = a[2].Split('.');
                Component c = Get(a[1]).GetComponents<Component>().First(x => x.GetType().Name == tm[0]);
                // Arguments after the method name pick the overload they fit; left-out optional ones take their defaults.
                foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(m => m.Name == tm[1]))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    // Skips an overload with fewer parameters than the arguments given, or whose
                    // parameters past the given ones are not all optional. With "call Day1 A.M
                    // 0.5" one argument is given, so M(float) fits, while M() and M(float, int)
                    // with no default do not.
                    if (ps.Length < a.Length - 3 || ps.Skip(a.Length - 3).Any(p => !p.IsOptional)) continue;
                    object[] args;
                    // A text that fails to parse (FormatException) moves on to the next overload.
                    // Any other conversion error, such as a parameter type with no conversion from
                    // string, goes up to Main.
                    try { args = ps.Select((p, i) => i + 3 < a.Length ? Convert.ChangeType(a[i + 3], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray(); }
                    catch (FormatException) { continue; }
                    object r = m.Invoke(c, args);
                    if (m.ReturnType != typeof(void)) Console.WriteLine(tm[1] + " = " + Fmt(r));
                    // Only the first overload that fits is invoked. If none fits, nothing is
                    // called or printed, but the Step below still runs.
                    break;
                }
                EngineHost.Step();
                break;
            default: Console.WriteLine("unknown command: " + a[0]); break;
        }
        return true;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Get(string path)
    {
        GameObject go = EngineHost.Find(path);
        if (go == null) throw new ArgumentException("no object " + path);
        return go;
    }

    // Lists item by item, a mesh by its counts, a material by its colour.
    static string Fmt(object o)
    {
        // Triangles are counted as index entries divided by three, so a quad with 6 indices shows
        // 2 triangles.
        if (o is Mesh m) return "Mesh (" + m.vertices.Length + " vertices, " + m.triangles.Length / 3 + " triangles)";
        if (o is Material mat) return mat.name + " " + mat.color;
        // Strings are excluded because they are enumerable as characters. Items are formatted
        // recursively, so nested lists print as nested brackets.
        if (o is System.Collections.IEnumerable e && !(o is string)) return "[" + string.Join(", ", e.Cast<object>().Select(Fmt)) + "]";
        // The bool conversion of UnityEngine.Object is false for a destroyed object, so such an
        // object prints "null" just as a real null does.
        return o == null || (o is UnityEngine.Object u && !u) ? "null" : o.ToString();
    }

    static void ShowTree(Transform t, string parent)
    {
        // An inactive object is left out together with all its children. This is why activeSelf is
        // enough: an object is reached only through active ancestors.
        if (!t.gameObject.activeSelf) return;
        string path = parent + t.name;
        var text = t.GetComponent<UnityEngine.UI.Text>();
        Console.WriteLine(path + (text != null && text.enabled ? "  \"" + text.text + "\"" : ""));
        // Children get the parent's path plus "/", giving paths such as Canvas/Daily/Close.
        for (int i = 0; i < t.childCount; i++) ShowTree(t.GetChild(i), path + "/");
    }

    static void ShowObject(GameObject go)
    {
        Console.WriteLine(go.name + (go.activeSelf ? "" : " (inactive)"));
        foreach (Component c in go.GetComponents<Component>())
        {
            // Only Behaviours can be marked disabled; other components, such as Transform and
            // colliders, print their type name alone.
            Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : ""));
            if (c is Transform t)
                Console.WriteLine("    position = " + t.position + ", localPosition = " + t.localPosition + ", eulerAngles = " + t.eulerAngles
                    + ", localScale = " + t.localScale + ", parent = " + (t.parent == null ? "none" : t.parent.name));
            // Lists public instance fields only; properties and private fields are not printed.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                Console.WriteLine("    " + f.Name + " = " + Fmt(f.GetValue(c)));
        }
    }
}
