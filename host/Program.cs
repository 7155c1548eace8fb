// The start: does the engine's part. It loads the scene, then reads one command a line from
// standard input, runs one frame after each, and prints the new event-log lines and the dialogs
// shown. The command language is in the README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UIWidgets;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The event log last printed and how many of its lines have been printed. Report restarts the
    /// count at zero whenever EventHandler's instance holds a different list, so a fresh log prints
    /// from its first line.
    /// </summary>
    static List<string> shownLog;
    static int shownLines;

    /// <summary>
    /// Start must run before any command. Each line of standard input then goes through Run until
    /// the input ends, and only then is Engine.Quit called.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
        Engine.Quit();
    }

    /// <summary>Loads the scene and runs its first frame, as the engine does at launch.</summary>
    public static void Start()
    {
        // With the invariant culture set for this thread and as the default for new ones, text
        // such as "2.5" parses and prints the same on every machine.
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Engine.BuildScene = Scene.Build;
        Engine.LoadScene();
        // The first frame runs before any command is read, and its log lines and dialogs are
        // printed at once.
        Engine.Frame();
        Report();
    }

    /// <summary>Runs one command line, then one frame, and prints what it brought.</summary>
    public static void Run(string line)
    {
        // Everything after a '#' is a remark. A line that is empty after trimming prints nothing
        // and runs no frame.
        var hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        line = line.Trim();
        if (line.Length == 0) return;
        Console.WriteLine("> " + line);
        // A Refused press is only reported. Any other exception is unwrapped from the
        // TargetInvocationException that reflection calls wrap it in, so Engine.Errors and the
        // printout get the script's own exception.
        try { Execute(line); }
        catch (Refused e) { Console.WriteLine("  (refused: " + e.Message + ")"); }
        catch (Exception e)
        {
            if (e is TargetInvocationException) e = e.InnerException;
            Engine.Errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }
        // The frame runs even after a refused or failed command, so its effects are still
        // reported.
        Engine.Frame();
        Report();
    }

    static void Report()
    {
        // When no EventHandler instance exists yet, the log is null and no log lines print.
        var log = EventHandler.instance == null ? null : EventHandler.instance.eventLog;
        if (log != shownLog)
        {
            shownLog = log;
            shownLines = 0;
        }
        // Embedded newlines are indented too, so a multi-line entry stays under its command.
        for (; log != null && shownLines < log.Count; shownLines++) Console.WriteLine("  " + log[shownLines].Replace("\n", "\n  "));
        foreach (var dialog in Dialog.Shown) Print(dialog);
        // Clearing after printing means each shown dialog is reported once.
        Dialog.Shown.Clear();
    }

    static void Print(Dialog dialog)
    {
        // Prints, for example, "  [Title] line one line two [Yes][No]": newlines in the message
        // become spaces and each button key is bracketed.
        Console.WriteLine("  [" + dialog.Title + "] " + dialog.Message.Replace("\n", " ") + " " + string.Concat(dialog.Buttons.Select(b => "[" + b.Key + "]")));
    }

    static void Execute(string line)
    {
        // A limit of two keeps the rest of the line, spaces included, as the second word.
        var words = line.Split(' ', 2);
        switch (words[0])
        {
            case "open":
            case "close":
                var page = Live(words[1]);
                // Opening a page goes through its navigation button on AgeHandler, so Check
                // refuses it when that button is hidden or disabled. Closing, or opening a page
                // with no navigation button, is never checked.
                if (words[0] == "open" && Scene.NavButtons.TryGetValue(words[1], out var nav))
                    Check((UnityEngine.UI.Button)typeof(AgeHandler).GetField(nav).GetValue(Scene.Placed(typeof(AgeHandler))));
                page.gameObject.SetActive(words[0] == "open");
                return;
            case "press":
                // "press Yes [Confirm]" gives label "Yes" and title "Confirm". Without a bracket,
                // any open dialog with a "Yes" button may match, and the last matching one in
                // Dialog.Open is pressed.
                var label = words[1].Split(" [")[0];
                var title = words[1].Contains(" [") ? words[1].Split(" [")[1].TrimEnd(']') : null;
                var dialog = Dialog.Open.LastOrDefault(d => d.Buttons.Any(b => b.Key == label) && (title == null || d.Title == title))
                    ?? throw new InvalidOperationException("no open dialog has a button " + words[1]);
                if (!dialog.Press(label)) Console.WriteLine("  (the dialog stays open)");
                return;
            case "dialogs":
                foreach (var open in Dialog.Open) Print(open);
                return;
        }

        // Any other line is a member command: "Type.a.b = text" assigns, "Type.a.b" reads, and
        // "Type.Method arguments" calls.
        var assign = line.IndexOf(" = ", StringComparison.Ordinal);
        var path = (assign >= 0 ? line.Substring(0, assign) : words[0]).Split('.');
        var rest = assign >= 0 ? line.Substring(assign + 3) : (words.Length > 1 ? words[1] : "");
        if (assign >= 0)
        {
            Assign(Live(path[0]), path, 1, rest);
            return;
        }
        object target = Live(path[0]);
        // Every path part but the last is read through in turn, so the last part is looked up on
        // the object reached.
        for (int i = 1; i < path.Length - 1; i++) target = Get(target, path[i]);
        var name = path[path.Length - 1];
        var methods = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.Name == name).ToList();
        // With no public instance method of that name, the last part is read as a field or
        // property and its value printed.
        if (methods.Count == 0)
        {
            Console.WriteLine("  " + Show(Get(target, name)));
            return;
        }
        // A direct call on the placed component that has a registered button, such as
        // "AgeHandler.Age", is done as a click, so a hidden or disabled button refuses it as on
        // screen. A call on another instance, or one with no button, invokes the method itself.
        if (path.Length == 2 && Scene.Buttons.TryGetValue(path[0] + "." + name + (rest.Length > 0 ? " " + rest : ""), out var button)
            && ReferenceEquals(Scene.Placed(target.GetType()), target))
        {
            Check(button);
            button.onClick.Invoke();
            return;
        }
        // The whole rest is first tried as one argument, so "Name Surname" stays whole for a
        // one-parameter method. Only if no overload takes that many is it split on spaces, and
        // First throws when none matches that count either.
        var args = rest.Length == 0 ? new string[0] : new[] { rest };
        var method = methods.FirstOrDefault(m => m.GetParameters().Length == args.Length);
        if (method == null)
        {
            args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            method = methods.First(m => m.GetParameters().Length == args.Length);
        }
        var parameters = method.GetParameters();
        var result = method.Invoke(target, args.Select((a, i) => Convert(a, parameters[i].ParameterType)).ToArray());
        // Void methods print nothing; others print "  = " and the shown result.
        if (method.ReturnType != typeof(void)) Console.WriteLine("  = " + Show(result));
    }

    // A press is refused, as on screen, when the button is hidden or disabled.
    static void Check(UnityEngine.UI.Button button)
    {
        if (!button.gameObject.activeInHierarchy) throw new Refused("the button " + button.name + " is not on screen");
        if (!button.interactable) throw new Refused("the button " + button.name + " is disabled");
    }

    /// <summary>The live component of that class, the newest when there are several.</summary>
    public static Component Live(string typeName)
    {
        // The class is looked up by name in the game scripts' assembly, the one AgeHandler belongs
        // to.
        var type = typeof(AgeHandler).Assembly.GetType(typeName) ?? throw new InvalidOperationException("no class " + typeName);
        var all = Engine.Objects.SelectMany(Engine.ComponentsOf).Where(type.IsInstanceOfType).ToList();
        // An active component wins over an inactive one. Among several, the last in Engine.Objects
        // order is taken.
        return all.LastOrDefault(c => c.gameObject.activeInHierarchy) ?? all.LastOrDefault()
            ?? throw new InvalidOperationException("no " + typeName + " in the scene");
    }

    static object Get(object target, string name)
    {
        var type = target.GetType();
        // A field of that name, public or not, hides a property of the same name. Properties are
        // only searched among public ones.
        var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (field != null) return field.GetValue(target);
        var property = type.GetProperty(name) ?? throw new InvalidOperationException(type.Name + " has no member " + name);
        return property.GetValue(target);
    }

    // Sets the member at the end of the path; a struct on the way is written back to its owner,
    // as assigning through it in code would.
    static void Assign(object target, string[] path, int index, string text)
    {
        var type = target.GetType();
        var field = type.GetField(path[index], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        var property = field == null ? type.GetProperty(path[index]) ?? throw new InvalidOperationException(type.Name + " has no member " + path[index]) : null;
        var memberType = field != null ? field.FieldType : property.PropertyType;
        object value;
        // At the last part the text is converted and stored. Otherwise the current value is
        // descended into; a reference type is changed in place with nothing written back. A value
        // type comes back as a changed boxed copy, so it is set on its owner: for "X.pos.x = 3"
        // with a struct pos, x is set on the copy and the copy is then written to X.pos.
        if (index == path.Length - 1) value = Convert(text, memberType);
        else
        {
            value = field != null ? field.GetValue(target) : property.GetValue(target);
            Assign(value, path, index + 1, text);
            if (!memberType.IsValueType) return;
        }
        if (field != null) field.SetValue(target, value);
        else property.SetValue(target, value);
    }

    static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        // Enum values are parsed by member name. Every other type goes through ChangeType with the
        // invariant culture, so "3" becomes the int 3 for an int parameter, and non-numeric text
        // throws.
        if (type.IsEnum) return Enum.Parse(type, text);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static string Show(object value)
    {
        if (value == null) return "null";
        // Strings are matched before IEnumerable so they print whole rather than as characters.
        // Lists print as "[a, b]" with each item shown the same way, and dropdown options print by
        // their text.
        if (value is string s) return s;
        if (value is UnityEngine.UI.Dropdown.OptionData option) return option.text;
        if (value is IEnumerable items) return "[" + string.Join(", ", items.Cast<object>().Select(Show)) + "]";
        return System.Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>A press the screen would not allow.</summary>
    public class Refused : Exception
    {
        public Refused(string message) : base(message) { }
    }
}
