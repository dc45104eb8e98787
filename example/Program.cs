/*
 * Runs the game from typed commands: Start resets the engine, registers the scenes and loads the
 * menu, then each console line is echoed and handled by its first word until the input ends.
 * Commands either set Input state that the next Engine.Step picks up, or step the engine
 * themselves. The button and show commands go through reflection on an object's components, and
 * show prints their values through Format. Start must run before any command, since it registers
 * the scenes the engine later builds.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// The engine's part: loads the menu, then reads the player's input as typed commands, one a line,
// until the input ends, and steps the frames (0.02 s each).
public static class Shell
{
    static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
    }

    /// <summary>An empty engine with the scenes and prefabs registered, and the menu loaded.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        // LoadScene only records the index; the Step that follows builds the menu at the start of
        // its frame.
        SceneManager.LoadScene(0);
        Engine.Step();
    }

    public static void Execute(string line)
    {
        Console.WriteLine("> " + line);
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Everything after the command word, inner spaces kept: "type  Ann Lee " gives "Ann Lee".
        string rest = line.Trim().Substring(words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
                // Run rounds to whole frames: "wait 1" gives 1 / 0.02 = 50 steps.
                case "wait": Engine.Run(Number(words[1])); break;
                case "press":
                    // Key names match case-insensitively. The first Step puts the keys down and
                    // the second puts them up, so each press shows GetKeyDown for one frame and
                    // then GetKeyUp for one frame.
                    Input.Press(words.Skip(1).Select(k => Enum.Parse<KeyCode>(k, true)).ToArray());
                    Engine.Step();
                    Engine.Step();
                    break;
                case "axis":
                    // Axes are not stepped here; they keep their values until the next axis
                    // command.
                    Input.axes["Horizontal"] = Number(words[1]);
                    Input.axes["Vertical"] = Number(words[2]);
                    break;
                case "mouse": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f); break;
                case "click":
                    // The button is down only during this Step; the next frame clears it.
                    Input.Click();
                    Engine.Step();
                    break;
                case "type":
                    MenuData menu = Named("MenuData")?.GetComponent<MenuData>();
                    if (menu != null) menu.name_input.text = rest;
                    break;
                case "button": Button(words); break;
                case "show": Show(rest); break;
                case "list":
                    foreach (GameObject g in Engine.scene.Where(g => g.activeSelf)) Console.WriteLine(g.name + " " + g.transform.position);
                    break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("bad arguments: " + line);
        }
    }

    /// <summary>What a UI button does: calls that public method on the object's components.</summary>
    static void Button(string[] words)
    {
        GameObject target = Named(words[1]);
        if (target == null) return;
        // An optional fourth word becomes one int argument, and its type picks the overload:
        // "button X Foo 2" calls Foo(int) and "button X Foo" calls Foo().
        object[] arguments = words.Length > 3 ? new object[] { int.Parse(words[3]) } : new object[0];
        Type[] types = arguments.Select(a => a.GetType()).ToArray();
        bool called = false;
        foreach (Component c in target.GetComponents<Component>())
        {
            MethodInfo method = c.GetType().GetMethod(words[2], BindingFlags.Public | BindingFlags.Instance, null, types, null);
            if (method == null) continue;
            // Every component with a matching method is called, not only the first one.
            method.Invoke(c, arguments);
            called = true;
        }
        if (!called) Console.WriteLine(words[1] + " has no public method " + words[2] + (arguments.Length > 0 ? "(int)" : "()"));
    }

    static void Show(string name)
    {
        GameObject target = Named(name);
        if (target == null) return;
        Console.WriteLine(target.name + " at " + target.transform.position);
        foreach (Component c in target.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Format(f.GetValue(c)));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields));
        }
    }

    /// <summary>
    /// The string case must come before IEnumerable, or strings would print as lists of characters.
    /// Destroyed engine objects compare equal to null and so print "null". Numbers use the
    /// invariant culture, so 0.5 prints with a dot.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        Object o => o == null ? "null" : o.name,
        string s => "\"" + s + "\"",
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };

    static GameObject Named(string name)
    {
        // Find skips inactive objects and returns the first active one with that name.
        GameObject found = GameObject.Find(name);
        if (found == null) Console.WriteLine("no object named " + name);
        return found;
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
