// The host: does Unity's part for the game, loading the scene, running frames and turning typed commands into touches, clicks and contacts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Start's output already ends with the state line after the first frame, so the first
        // thing printed is the scene's starting state.
        Console.Write(Host.Start());
        string line;
        // The loop ends only when ReadLine returns null at the end of input; each line's output,
        // state line included, is written before the next line is read.
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Host.Run(line));
        }
    }
}

public static class Host
{
    /// <summary>
    /// Names of objects that StateLine checks. Each one that Engine.Find returns and that is active
    /// in the hierarchy is listed in lower case under "open".
    /// </summary>
    static readonly string[] panels = { "Menu", "Skins", "Challenges", "Popup", "MidGame", "EndGame", "SettingsBar", "LivesBar", "DailyRewards" };

    // Loads the scene and runs its first frame.
    public static string Start()
    {
        // Building and the first 1/60 s step both run inside Capture, so anything the game prints
        // while waking is returned along with the state line.
        return Capture(() =>
        {
            Engine.Unload();
            Scene.Load();
            Engine.Step(1f / 60f);
        });
    }

    public static string Run(string line)
    {
        // Each word is either a double-quoted run, which may hold spaces, or a run of non-space
        // characters, and the quotes are trimmed off. For example, click "Play Button" OnClick
        // gives ["click", "Play Button", "OnClick"].
        string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        // A blank or whitespace-only line prints nothing at all, not even a state line.
        if (words.Length == 0) return "";
        return Capture(() => Command(words));
    }

    /// <summary>
    /// Redirects Console.Out into a StringWriter while the action runs, so the game's own prints
    /// and then the state line come back as one string. A HostError replaces the state line with an
    /// "error:" line. Any other exception still restores the console in finally, but it escapes and
    /// its captured output is lost.
    /// </summary>
    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
            Console.WriteLine(StateLine());
        }
        catch (HostError e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Only this type is caught by Capture, so it marks a bad command rather than a failure inside
    /// the game.
    /// </summary>
    class HostError : Exception
    {
        public HostError(string message) : base(message) { }
    }

    static void Command(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                // The count must be a non-negative integer. "frames 0" steps nothing but still
                // prints the state, and "frames 60" advances one simulated second in 1/60 s steps.
                int count = w.Length > 1 && int.TryParse(w[1], out int n) && n >= 0 ? n : throw new HostError("frames takes a number of frames");
                for (int i = 0; i < count; i++) Engine.Step(1f / 60f);
                break;
            case "touch":
                // The y of the press is always half the screen height, so only the screen x comes
                // from the command.
                Input.Press(new Vector2(w.Length > 1 && float.TryParse(w[1], out float x) ? x : throw new HostError("touch takes a screen x"), Screen.height / 2f));
                break;
            case "release":
                Input.Release();
                break;
            case "click":
                // With only a name, the object's Button is clicked. A third word names a public
                // method to call, and an optional fourth word is its single argument.
                Click(Named(w, 1), w.Length > 2 ? w[2] : null, w.Length > 3 ? w[3] : null);
                break;
            case "contact":
            case "leave":
                // The first object may be given as a sphere index, so "contact 0 Booster" touches
                // the leading entry of allSpheres with Booster.
                Contact(Body(w, 1), Named(w, 2), w[0] == "contact");
                break;
            case "show":
                // "show" without a name does nothing but still prints the state line.
                if (w.Length > 1) Show(Named(w, 1));
                break;
            default:
                throw new HostError("unknown command " + w[0] + " (frames, touch, release, click, contact, leave, show)");
        }
    }

    static GameObject Named(string[] w, int at)
    {
        // The error names the command word w[0], so the message says which command lacked the
        // name.
        if (w.Length <= at) throw new HostError(w[0] + ": an object's name is missing");
        return Engine.Find(w[at]) ?? throw new HostError("no object named " + w[at]);
    }

    static GameObject Body(string[] w, int at)
    {
        // Any word that is not an integer falls back to a name lookup. An integer must index a
        // non-null entry of GamePlay.Instance.allSpheres.
        if (w.Length <= at || !int.TryParse(w[at], out int i)) return Named(w, at);
        var spheres = GamePlay.Instance.allSpheres;
        if (i < 0 || i >= spheres.Count || spheres[i] == null) throw new HostError("no sphere " + i + " (the snake has " + spheres.Count + ")");
        return spheres[i].gameObject;
    }

    // What a button's OnClick does: the method of the object's component, with its argument.
    static void Click(GameObject target, string method, string arg)
    {
        if (method == null)
        {
            // Without a method name, the target must carry a Button, and its onClick listeners run
            // directly.
            var button = target.GetComponent<UnityEngine.UI.Button>() ?? throw new HostError(target.name + " is no button");
            button.onClick.Invoke();
            return;
        }
        int args = arg == null ? 0 : 1;
        // Takes the first component on the target itself, not its children, whose type has a
        // public method with this name and argument count. The method is then looked up again on
        // that component's type.
        var component = Own(target)
            .FirstOrDefault(c => Engine.Method(c.GetType(), method, args)?.IsPublic == true)
            ?? throw new HostError("no method " + method + " with " + args + " argument(s) on " + target.name);
        MethodInfo m = Engine.Method(component.GetType(), method, args);
        object[] values = new object[args];
        if (args == 1)
        {
            Type type = m.GetParameters()[0].ParameterType;
            // A parameter of a Component type is filled by treating the argument as an object name
            // and taking that object's component of the parameter's type.
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject other = Engine.Find(arg) ?? throw new HostError("no object named " + arg);
                values[0] = other.GetComponent(type) ?? throw new HostError(arg + " has no " + type.Name);
            }
            else
            {
                // Any other parameter must parse as a float, which Convert.ChangeType then turns
                // into the parameter type. For example, "2.5" for an int parameter becomes 2,
                // because Convert rounds half to even.
                values[0] = Convert.ChangeType(float.TryParse(arg, out float v) ? v : throw new HostError(arg + " is no number"), type);
            }
        }
        // An exception thrown by the called method is logged instead of failing the command, so
        // the state line still follows.
        try { m.Invoke(component, values); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    // What physics reports when two colliders meet or part.
    static void Contact(GameObject a, GameObject b, bool enter)
    {
        Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
        // Both objects need a Collider. The error names a when a lacks one, otherwise b.
        if (ca == null || cb == null) throw new HostError("no collider on " + (ca == null ? a.name : b.name));
        // A contact needs both objects active in the hierarchy and both colliders enabled. The
        // message names a when a is off, otherwise b.
        if (!a.activeInHierarchy || !b.activeInHierarchy || !ca.enabled || !cb.enabled)
            throw new HostError("no contact: " + (a.activeInHierarchy && ca.enabled ? b.name : a.name) + " is off");
        // If either collider is a trigger, no collision is sent. Each object receives a trigger
        // message carrying the other's collider.
        if (ca.isTrigger || cb.isTrigger)
        {
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            a.SendMessage(message, cb);
            b.SendMessage(message, ca);
            return;
        }
        // An object without a Rigidbody counts as still. For example, a moving at (0,0,5) against
        // a still b gives a a relativeVelocity of (0,0,5) and gives b (0,0,-5).
        Vector3 va = a.GetComponent<Rigidbody>()?.velocity ?? Vector3.zero, vb = b.GetComponent<Rigidbody>()?.velocity ?? Vector3.zero;
        string name = enter ? "OnCollisionEnter" : "OnCollisionExit";
        a.SendMessage(name, new Collision { gameObject = b, relativeVelocity = va - vb });
        b.SendMessage(name, new Collision { gameObject = a, relativeVelocity = vb - va });
    }

    static IEnumerable<Component> Own(GameObject target)
    {
        // Passing true includes components on inactive objects. The filter then drops everything
        // that belongs to a child.
        return target.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == target);
    }

    static void Show(GameObject target)
    {
        Console.WriteLine(target.name + ": " + (target.activeInHierarchy ? "active" : "inactive") + ", layer " + target.layer + ", at " + target.transform.position);
        foreach (Component c in Own(target))
        {
            // Lists public instance fields of primitive, enum, string and Color types, plus Unity
            // objects that are neither Components nor GameObjects; && binds tighter than ||, so
            // those two exclusions apply only to the Unity object branch.
            var values = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(Color) || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && !typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(GameObject))
                .Select(f => f.Name + "=" + f.GetValue(c));
            // Behaviours show their enabled flag ahead of their fields.
            if (c is Behaviour behaviour) values = values.Prepend("enabled=" + behaviour.enabled);
            Console.WriteLine("  " + c.GetType().Name + (values.Any() ? ": " + string.Join(", ", values) : ""));
        }
    }

    static string StateLine()
    {
        GamePlay play = GamePlay.Instance;
        // The size reads 0 while no player exists.
        string size = play.player != null ? play.player.snake.spheres.Count.ToString() : "0";
        // The boss count shows as current/max only while the boss bar's alpha is above zero, and
        // as "-" otherwise.
        string boss = BossBar.Instance.canvasGroup.alpha > 0f ? BossBar.Instance.currentAmount + "/" + BossBar.Instance.maxAmount : "-";
        // For example, with the menu and the settings bar both active, this reads
        // "menu,settingsbar"; with none active it becomes "-" below.
        string open = string.Join(",", panels.Where(p => Engine.Find(p)?.activeInHierarchy == true).Select(p => p.ToLowerInvariant()));
        return $"[state {GameStats.state} | mode {GameStats.type} | level {Main.level} | score {GameStats.score} | snake {size} | in {GameStats.spheresIn}"
            + $" | platform {GameStats.spawnCounter}/{GameStats.spawnCounterMax} | fever {(GameStats.isFever ? "on" : "off")} | boss {boss} | open {(open == "" ? "-" : open)}]";
    }
}
