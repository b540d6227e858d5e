/*
 * Console host example: does Unity's part only. It builds the scene, runs Awake and Start, then
 * reads commands from stdin:
 *   click <object> <method> [arg]   calls a public method on a component of that GameObject;
 *                                   an arg for a GameObject parameter names a scene object
 *   tap <object>                    calls its OnMouseDown / pointer handler
 *   wait <seconds>                  advances the clock, running Update and due coroutines
 *   show                            prints every active Text label and the main figures
 *   quit                            runs OnApplicationQuit (saves) and ends
 * The save is the PlayerPrefs file (PLAYERPREFS_PATH, default playerprefs.json here).
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        GameScene.Build();
        Engine.Begin();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            try
            {
                switch (words[0])
                {
                    case "click": Console.WriteLine(Click(Find(words[1]), words[2], words.Length > 3 ? words[3] : null)); break;
                    case "tap": Console.WriteLine(Tap(Find(words[1]))); break;
                    case "wait": Engine.Wait(double.Parse(words[1], CultureInfo.InvariantCulture)); Console.WriteLine("waited " + words[1] + "s"); break;
                    case "show": Show(); break;
                    case "quit": Engine.Quit(); Console.WriteLine("saved to " + PlayerPrefs.FilePath); return;
                    default: Console.WriteLine("unknown command: " + words[0]); break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
        Engine.Quit();
    }

    static GameObject Find(string name)
    {
        var all = Engine.Objects.Where(g => g.name == name).ToList();
        var go = all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
        if (go == null) throw new ArgumentException("no object named " + name);
        return go;
    }

    public static string Click(GameObject go, string method, string arg)
    {
        foreach (var c in go.GetComponents())
        {
            var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            var type = m.GetParameters().Select(x => x.ParameterType).FirstOrDefault();
            var args = arg == null ? new object[0] : new[] { type == typeof(GameObject) ? Find(arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
            m.Invoke(c, args);
            return "clicked " + go.name + "." + method + (arg == null ? "" : "(" + arg + ")");
        }
        throw new ArgumentException(go.name + " has no public method " + method);
    }

    public static string Tap(GameObject go)
    {
        foreach (var c in go.GetComponents())
        {
            var down = Engine.FindMethod(c.GetType(), "OnMouseDown", 0);
            if (down != null) { down.Invoke(c, null); return "tapped " + go.name; }
            if (c is IPointerDownHandler d) { d.OnPointerDown(new PointerEventData()); if (c is IPointerUpHandler u) u.OnPointerUp(new PointerEventData()); return "tapped " + go.name; }
            if (c is IPointerClickHandler k) { k.OnPointerClick(new PointerEventData()); return "tapped " + go.name; }
        }
        var b = go.GetComponent<Button>();
        if (b == null) throw new ArgumentException(go.name + " has nothing to tap");
        b.onClick.Invoke();
        return "tapped " + go.name;
    }

    static void Show()
    {
        foreach (var t in Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents()).OfType<Text>())
        {
            if (t.enabled && t.text != "") Console.WriteLine(t.name + ": " + t.text.Replace("\n", " | "));
        }
        var gm = GameManager.Instance;
        Console.WriteLine($"Profit={gm.Profit:0.##} Seed={gm.Seed:0.##} Gem={gm.Gem:0.##} level={gm.dataConfig.level} exp={gm.dataConfig.exp:0.##}");
    }
}
