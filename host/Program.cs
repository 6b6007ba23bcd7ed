// The host: plays the engine and the person. It registers the scenes, loads the first one, steps frames and reads the script.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Returns 2 on an unknown option, otherwise 0 once the command loop ends.
    /// </summary>
    public static int Main(string[] args)
    {
        string scene = null, script = null, data = "save";
        int seed = 0;
        // Options are read as name-value pairs; a lone trailing argument is ignored, and --seed
        // must parse as an int.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--scene": scene = args[i + 1]; break;
                case "--script": script = args[i + 1]; break;
                case "--data": data = args[i + 1]; break;
                case "--seed": seed = int.Parse(args[i + 1]); break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        // The scene is built before the first command runs, so every command acts on a loaded
        // scene.
        Start(scene, data, seed);
        // Without --script, commands come line by line from standard input; a script file is read
        // whole up front.
        var input = script == null ? Console.In : new StringReader(File.ReadAllText(script));
        string line;
        // The loop ends on a quit request, at the end of input, or when a command returns false.
        while (!Engine.quitRequested && (line = input.ReadLine()) != null)
        {
            if (!Run(line)) break;
        }
        return 0;
    }

    /// <summary>Sets up the engine, registers the scenes and loads the named one (the game's first scene by default).</summary>
    public static void Start(string scene, string data, int seed)
    {
        // Scenes are registered before loading, since LoadNow looks the scene up by its registered
        // name; the seed makes Random repeat from run to run.
        Engine.Reset();
        Application.persistentDataPath = Path.GetFullPath(data);
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        SceneManager.LoadNow(scene ?? Scenes.First);
    }

    public static void Frames(int count)
    {
        // Stops early once a frame raises a quit request, so no frames run after the app asks to
        // quit.
        for (int i = 0; i < count && !Engine.quitRequested; i++) Engine.Step();
    }

    /// <summary>Runs one script command; false when the script should stop.</summary>
    public static bool Run(string line)
    {
        // Splits at most once, so the argument keeps its spaces: "send Player Jump 3" gives "send"
        // and "Player Jump 3".
        var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped without echo and never stop the
        // script.
        if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
        var rest = parts.Length > 1 ? parts[1].Trim() : "";
        Console.WriteLine($"> {line.Trim()}");
        switch (parts[0])
        {
            case "wait":
                // Seconds become frames by rounding seconds / FrameSeconds; with a frame time of
                // 0.02, "wait 0.5" would run 25 frames. The invariant culture keeps the dot as the
                // decimal separator.
                Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Engine.FrameSeconds));
                break;
            case "key":
                // The key name is matched to KeyCode ignoring case; one frame then runs so the
                // game sees the press.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                Frames(1);
                break;
            case "tap":
                Touch(0f);
                break;
            case "hold":
                Touch(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(rest);
                break;
            case "send":
                Send(rest);
                break;
            case "option":
                Option(rest);
                break;
            case "screen":
                Screen();
                break;
            case "scene":
                Console.WriteLine($"scene {SceneManager.GetActiveScene().name}: " + string.Join(", ", SceneManager.GetActiveScene().GetRootGameObjects().Select(g => g.activeSelf ? g.name : g.name + " (inactive)")));
                break;
            case "quit":
                // As on a phone, the app goes to the background before it is closed.
                Engine.ApplicationPause(true);
                // Returning false ends Main's loop right after the pause, without stepping further
                // frames.
                return false;
            default:
                Console.WriteLine("unknown command " + parts[0]);
                break;
        }
        // A command that led to a quit request also stops the script.
        return !Engine.quitRequested;
    }

    /// <summary>
    /// The touch stays Began for 1 + round(seconds / FrameSeconds) frames, then Ended for one
    /// frame; a tap (0 s) is down for one frame.
    /// </summary>
    static void Touch(float seconds)
    {
        Input.SetTouch(TouchPhase.Began);
        Frames(1 + (int)Math.Round(seconds / Engine.FrameSeconds));
        Input.SetTouch(TouchPhase.Ended);
        Frames(1);
    }

    /// <summary>An active object by name or path; the one on top (the last found) wins.</summary>
    public static GameObject Find(string nameOrPath)
    {
        // Every transform under the roots, each parent listed before its children, so
        // LastOrDefault favors later roots and children over their parents.
        var all = SceneManager.GetActiveScene().GetRootGameObjects()
            .SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject).ToList();
        // A full or trailing path match wins over a bare name: "Shop/Buy" matches
        // "Canvas/Shop/Buy"; only if no path matches is the name alone compared.
        return all.LastOrDefault(g => PathOf(g.transform) == nameOrPath || PathOf(g.transform).EndsWith("/" + nameOrPath))
            ?? all.LastOrDefault(g => g.name == nameOrPath);
    }

    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    static void Click(string target)
    {
        var go = Find(target);
        if (go == null) { Console.WriteLine("no active object " + target); return; }
        if (!UnityEngine.EventSystems.EventSystem.Click(go)) Console.WriteLine("nothing handles a click on " + target);
        Frames(1);
    }

    static void Send(string rest)
    {
        // Object, message and an optional argument; the third part keeps its spaces and is passed
        // as one string, or null if absent.
        var p = rest.Split(' ', 3);
        var go = Find(p[0]);
        if (go == null) { Console.WriteLine("no active object " + p[0]); return; }
        go.SendMessage(p[1], p.Length > 2 ? p[2] : null);
        Frames(1);
    }

    /// <summary>
    /// Sets an option as the debug panel would, or presses an action (a method); an action's value first picks the
    /// option it reads (the enum option that has a member of that name), e.g. `option UnlockFeature AirdropAdsOffer`.
    /// </summary>
    static void Option(string rest)
    {
        var p = rest.Split(' ', 2);
        // SROptions is found by name, and its static Current instance is the target of every set
        // and call.
        var type = Prefabs.FindType("SROptions");
        var current = type.GetProperty("Current").GetValue(null);
        var prop = type.GetProperty(p[0]);
        // A property wins over a method of the same name; only parameterless methods count.
        var action = prop == null ? type.GetMethod(p[0], Type.EmptyTypes) : null;
        if (prop == null && action == null) { Console.WriteLine("no option " + p[0]); return; }
        // Errors thrown inside a setter or action are unwrapped and logged, and the script goes
        // on.
        try
        {
            if (prop != null)
                prop.SetValue(current, OptionValue(prop, p[1]));
            else
            {
                // Before the action runs, every writable enum property that has a member named as
                // the value is set to it.
                if (p.Length > 1)
                    foreach (var picked in type.GetProperties().Where(x => x.CanWrite && x.PropertyType.IsEnum && Enum.IsDefined(x.PropertyType, p[1])))
                        picked.SetValue(current, OptionValue(picked, p[1]));
                action.Invoke(current, null);
            }
        }
        catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
        Frames(1);
    }

    static object OptionValue(System.Reflection.PropertyInfo prop, string text)
    {
        // Enum names are case-sensitive here; other types convert with the invariant culture, so
        // "1.5" reads as 1.5 for a float property.
        return prop.PropertyType.IsEnum ? Enum.Parse(prop.PropertyType, text) : Convert.ChangeType(text, prop.PropertyType, CultureInfo.InvariantCulture);
    }

    /// <summary>Prints the open menus and the texts, buttons and images with a sprite set (not the serializer's blank one) that are active.</summary>
    public static void Screen()
    {
        // With no MenuManager the menu line is empty; the stack prints in its own order joined by
        // " > ".
        var manager = UnityEngine.Object.FindObjectOfType<Ixreria.MenuSystem.MenuManager>();
        var stack = manager != null ? manager.stack : new List<Ixreria.MenuSystem.Menu>();
        Console.WriteLine("menus: " + string.Join(" > ", stack.Where(m => m != null).Select(m => m.ID)));
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
            foreach (var c in root.GetComponentsInChildren<Component>())
            {
                // Any component with a string text property prints as text, and this check comes
                // first; otherwise selectables show their type, a slider its value to two decimals
                // (0.333 as "0.33"), and ", off" when not interactable.
                var text = c.GetType().GetProperty("text", typeof(string));
                if (text != null) Console.WriteLine($"  {PathOf(c.transform)}: \"{text.GetValue(c)}\"");
                else if (c is UnityEngine.UI.Selectable s) Console.WriteLine($"  [{c.GetType().Name}{(c is UnityEngine.UI.Slider slider ? " " + slider.value.ToString("0.##", CultureInfo.InvariantCulture) : "")}{(s.interactable ? "" : ", off")}] {PathOf(c.transform)}");
                else if (c is UnityEngine.UI.Image i && i.sprite != null && i.sprite.name != "m_Sprite") Console.WriteLine($"  [Image {i.sprite.name}] {PathOf(c.transform)}");
            }
    }
}
