// The example: builds the level given as the first argument (default 1), then reads a command a
// line from standard input and runs one frame after each (but wait and show). See README.md.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Only the first argument is read, and int.Parse throws on a non-number there before the
        // loop starts, which ends the program.
        Level.Build(args.Length > 0 ? int.Parse(args[0]) : 1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // Empty entries are dropped, so repeated spaces do not matter; a blank line gives
                // an empty array, whose key "/0" falls to the default and prints the error.
                if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                    Console.WriteLine("error: unknown command or name: " + line);
            }
            catch (Exception e)
            {
                // Whatever a command or its frame throws is printed and the loop goes on with the
                // scene as the failing step left it.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    static bool Run(string[] w)
    {
        GameObject named = w.Length == 2 ? Level.Find(w[1]) : null;
        // Commands are chosen by first word and word count together, so "axis Vertical 1" becomes
        // "axis/3" and a wrong count is an unknown command.
        switch (w.FirstOrDefault() + "/" + w.Length)
        {
            case "key/2" when Enum.GetNames<KeyCode>().Contains(w[1]):
            case "button/2" when w[1] == "Fire1" || w[1] == "Fire2":
                Input.Press(w[1]);
                break;
            case "axis/3" when (w[1] == "Vertical" || w[1] == "Horizontal") && float.TryParse(w[2], out float value):
                Input.Hold(w[1], value);
                break;
            case "tap/3":
                // Takes the first MonoBehaviour on a shown object whose type name matches and
                // calls its public method of that name with no parameters, as in "tap
                // transformation switchCharacter".
                var button = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == w[1]);
                var method = button?.GetType().GetMethod(w[2], Type.EmptyTypes);
                if (method == null)
                    return false;
                // DoNotWrapExceptions lets the called method's own exception reach Main's catch
                // with its own message.
                method.Invoke(button, BindingFlags.DoNotWrapExceptions, null, null, null);
                break;
            case "hit/2" when named != null:
                named.SendMessage("ApplyDamage", 50);
                break;
            // Wait and show return before the frame below: wait runs its own frames and show only
            // reads.
            case "wait/2" when float.TryParse(w[1], out float seconds):
                Level.Wait(seconds);
                return true;
            case "show/2" when named != null:
                Show(named);
                return true;
            default:
                return false;
        }
        // Each other accepted command gets one frame, so a pressed key or button is seen by Update
        // and then cleared by that frame.
        Engine.Frame(Level.FrameTime);
        return true;
    }

    static void Show(GameObject g)
    {
        Console.WriteLine(g.name + (g.activeSelf ? " shown" : " hidden") + " at " + g.transform.position);
        foreach (var c in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Fields include inherited public ones such as enabled; properties are only those the
            // component's type declares, leaving out gameObject, transform and name.
            var fields = c.GetType().GetFields().Select(f => f.Name + "=" + Text(f.GetValue(c)));
            var properties = c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Select(p => p.Name + "=" + Text(p.GetValue(c)));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(" ", fields.Concat(properties)));
        }
    }

    /// <summary>
    /// Arrays print their elements in brackets, and null prints as "null".
    /// </summary>
    static string Text(object value) =>
        value is Array a ? "[" + string.Join(", ", a.Cast<object>()) + "]" : value?.ToString() ?? "null";
}
