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
    public static void Main()
    {
        Scenes.RegisterAll();
        SceneManager.LoadScene("Cover");
        EngineHost.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                if (!Run(a)) return;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    static bool Run(string[] a)
    {
        switch (a[0])
        {
            case "quit": return false;
            case "wait": EngineHost.Run(F(a[1])); break;
            case "tap": Console.WriteLine(EngineHost.Click(Get(a[1])) ? "tapped " + a[1] : "no active button at " + a[1]); EngineHost.Step(); break;
            case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); EngineHost.Step(); break;
            case "move": Get(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); EngineHost.Step(); break;
            case "show": if (a.Length > 1) ShowObject(Get(a[1])); else foreach (var r in EngineHost.Roots()) ShowTree(r.transform, ""); break;
            case "call":
                string[] tm = a[2].Split('.');
                Component c = Get(a[1]).GetComponents<Component>().First(x => x.GetType().Name == tm[0]);
                c.GetType().GetMethod(tm[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, null);
                EngineHost.Step();
                break;
            default: Console.WriteLine("unknown command: " + a[0]); break;
        }
        return true;
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Get(string path)
    {
        GameObject go = EngineHost.Find(path);
        if (go == null) throw new ArgumentException("no object " + path);
        return go;
    }

    static void ShowTree(Transform t, string parent)
    {
        if (!t.gameObject.activeSelf) return;
        string path = parent + t.name;
        var text = t.GetComponent<UnityEngine.UI.Text>();
        Console.WriteLine(path + (text != null && text.enabled ? "  \"" + text.text + "\"" : ""));
        for (int i = 0; i < t.childCount; i++) ShowTree(t.GetChild(i), path + "/");
    }

    static void ShowObject(GameObject go)
    {
        Console.WriteLine(go.name + (go.activeSelf ? "" : " (inactive)"));
        foreach (Component c in go.GetComponents<Component>())
        {
            Console.WriteLine("  " + c.GetType().Name);
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                Console.WriteLine("    " + f.Name + " = " + f.GetValue(c));
        }
    }
}
