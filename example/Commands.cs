/*
 * Turns one typed line into an action on the running game. The line is split into at most three
 * words and dispatched on its first word, and each case has a guard that checks the word count and
 * parses its value; any line that no case accepts prints the usage text. For press, the type is
 * found by name in the assembly that holds GameManager, and the active instance is found in the
 * scene. The public instance method with the fewest parameters that fits is called with the
 * converted argument, and then one frame runs. For show, the scene name, the text of each Text on
 * active objects and every stored preference are printed.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's commands: wait S, press Type.Method [argument], key K, show.
/// </summary>
public static class Commands
{
    const string Usage = "usage: wait S | press Type.Method [argument] | key K | show";

    public static void Execute(string line)
    {
        // The argument of press is the rest of the line, so it may hold spaces.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            // Parsing uses the invariant culture, so "wait 1.5" works whatever the machine's
            // locale is, while "wait 1,5" or "wait" on its own falls through to the usage line.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                return;
            // The dot must come after at least one character, so the type name is never empty.
            // Press splits at the last dot, so "A.B.Fire" means type "A.B" and method "Fire".
            case "press" when words.Length >= 2 && words[1].IndexOf('.') > 0:
                Press(words[1], words.Length == 3 ? words[2] : null);
                return;
            // Enum.TryParse also accepts plain numbers, so IsDefined turns away a number that
            // names no KeyCode, such as "key 99999".
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key):
                Engine.PressKey(key);
                // The key is pressed before the frame runs, so that frame is the one that sees it.
                Engine.Frame();
                return;
            case "show" when words.Length == 1:
                Show();
                return;
        }
        Console.WriteLine(Usage);
    }

    // Calls the public method of the active script of that type, as its button would, then runs a frame.
    static void Press(string target, string argument)
    {
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        Type type = typeof(GameManager).Assembly.GetType(typeName);
        UnityEngine.Object script = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        if (script == null)
        {
            Console.WriteLine("no active " + typeName + " in scene " + Engine.ActiveSceneName);
            return;
        }
        // With an argument: the first parameter takes it; any other parameter must be optional.
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.Name == methodName && m.GetParameters().Length >= (argument == null ? 0 : 1)
                        && m.GetParameters().Skip(argument == null ? 0 : 1).All(p => p.IsOptional))
            .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
        if (method == null)
        {
            Console.WriteLine("no public method " + target + (argument == null ? " without an argument" : " with one argument"));
            return;
        }
        object[] args;
        try
        {
            // The argument goes only to parameter 0, and every later parameter is passed its
            // declared default value.
            args = method.GetParameters().Select((p, i) => i == 0 && argument != null ? Parse(argument, p.ParameterType) : p.DefaultValue).ToArray();
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
        {
            Console.WriteLine("cannot read '" + argument + "' as " + method.GetParameters()[0].ParameterType.Name);
            return;
        }
        try
        {
            object result = method.Invoke(script, args);
            // A method returning void prints nothing, and a null result prints as an empty string
            // after "returned ".
            if (method.ReturnType != typeof(void))
            {
                Console.WriteLine(target + " returned " + result);
            }
        }
        catch (TargetInvocationException e)
        {
            // Printed and kept as the engine does with a script's exception; the game goes on.
            Engine.Report(e.InnerException ?? e);
        }
        // The frame runs whether the method returned or threw. It does not run when no script, no
        // method or no readable argument was found.
        Engine.Frame();
    }

    static object Parse(string text, Type type)
    {
        if (type == typeof(string))
        {
            return text;
        }
        // Enum names match without regard to case, so "hard" reads as Hard. Other types go through
        // Convert.ChangeType with the invariant culture, so "2.5" reads as a float, and a type it
        // cannot convert throws InvalidCastException, which Press catches.
        return type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Engine.ActiveSceneName);
        // Only objects active in the hierarchy are listed, so a Text under an inactive page, such
        // as a hidden popup, is not printed.
        foreach (GameObject go in Engine.AllObjects.Where(go => go.activeInHierarchy))
        {
            foreach (Text text in go.GetComponents<Text>())
            {
                Console.WriteLine(go.name + ": " + text.text);
            }
        }
        foreach (string key in PlayerPrefs.AllKeys())
        {
            Console.WriteLine("pref " + key + " = " + PlayerPrefs.Describe(key));
        }
    }
}
