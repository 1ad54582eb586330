// The host's part: plays the engine's role for a person at a terminal. It builds the scene, runs
// the player loop, and reads typed commands from standard input between frames.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Printed once at start and again for any command word that is not known.
    /// </summary>
    const string HELP = "commands: tap PATH | show [PATH] | wait SECONDS | back | pause | resume | quit";

    public static void Main()
    {
        // A development build of the game.
        UnityEngine.Debug.isDebugBuild = true;

        // Holds lines typed at the terminal until the main loop takes them.
        var commands = new BlockingCollection<string>();
        // Console.ReadLine blocks, so reading runs on its own thread and frames keep running
        // between commands. When input ends, CompleteAdding lets the main loop stop once the queue
        // is empty.
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                commands.Add(line);
            commands.CompleteAdding();
        });
        // A background thread does not keep the process alive while it waits in ReadLine after the
        // main loop has ended.
        reader.IsBackground = true;
        reader.Start();

        Scene.Build();
        Scene.AddTestObjects();
        // One frame runs before the first listing, so the listing shows the scene as it stands
        // after that frame.
        PlayerLoop.Frame();
        Console.WriteLine(HELP);
        Show("UI");

        while (!commands.IsCompleted)
        {
            string command;
            // TryTake waits up to 10 ms. When no line arrives in that time, a frame runs, so the
            // game advances while nobody types.
            if (!commands.TryTake(out command, 10))
            {
                PlayerLoop.Frame();
                continue;
            }
            // Run returns false only for "quit". The loop also ends when input closes and no lines
            // are left.
            if (!Run(command.Trim()))
                break;
        }
        // Runs after either way of leaving the loop.
        PlayerLoop.Reset();
    }

    /// <summary>Runs one command; false to quit.</summary>
    static bool Run(string command)
    {
        // Splits into at most two words, the command and everything after it. "show
        // UI/GaragePage/InfoPanel" gives "show" and the whole path. A blank line gives no words
        // and returns at once, without a frame.
        string[] words = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        // A command with no argument gets null here. Find turns null into no object, and "show"
        // falls back to "UI".
        string argument = words.Length > 1 ? words[1].Trim() : null;
        switch (words[0])
        {
            case "tap":
                GameObject target = Find(argument);
                UIButton button = target != null ? target.GetComponent<UIButton>() : null;
                // A tap needs a UIButton on the object and the object active in the hierarchy. An
                // object that exists but whose parent page is hidden is refused.
                if (button == null || !target.activeInHierarchy)
                    Console.WriteLine("no active button at " + argument);
                else
                    button.Press();
                break;
            case "show":
                Show(argument ?? "UI");
                break;
            case "wait":
                float seconds;
                // The invariant culture makes "0.5" parse the same on any locale. A missing
                // argument fails to parse and prints the usage.
                if (float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                    PlayerLoop.Run(seconds);
                else
                    Console.WriteLine("wait SECONDS");
                break;
            case "back":
                Manager<UIManager>.Get().OnBackButton();
                break;
            case "pause":
                PlayerLoop.Pause(true);
                break;
            case "resume":
                PlayerLoop.Pause(false);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine(HELP);
                break;
        }
        // Every command except "quit" and a blank line is followed by one frame, so its effects
        // appear in the next listing.
        PlayerLoop.Frame();
        return true;
    }

    /// <summary>A path such as UI/StartPage/location1: a scene object, then the children under it.</summary>
    static GameObject Find(string path)
    {
        if (string.IsNullOrEmpty(path))
            return null;
        // Only the first '/' splits: "UI/StartPage/location1" finds "UI" in the scene and passes
        // "StartPage/location1" whole to FindChild, which looks beneath it.
        string[] parts = path.Split('/', 2);
        GameObject root = GameObject.Find(parts[0]);
        if (root == null || parts.Length == 1)
            return root;
        Transform child = root.transform.FindChild(parts[1]);
        return child != null ? child.gameObject : null;
    }

    static void Show(string path)
    {
        GameObject go = Find(path);
        // An inactive object is reported the same way as one that is not found.
        if (go == null || !go.activeInHierarchy)
            Console.WriteLine("nothing active at " + path);
        else
            Show(go.transform, 0);
    }

    /// <summary>Prints the active objects under the transform with their texts, button states and public fields.</summary>
    static void Show(Transform t, int depth)
    {
        string line = new string(' ', depth * 2) + t.name;
        // Each component adds to the same line: a text field adds its text in quotes, a button
        // adds its state in brackets, and any other component adds its simple public fields.
        foreach (var component in t.gameObject.GetComponents<Component>())
        {
            var text = component as UITextField;
            var button = component as UIButton;
            if (text != null)
                line += " \"" + text.text + "\"";
            else if (button != null)
                line += " [" + button.State + "]";
            else
                line += Fields(component);
        }
        Console.WriteLine(line);
        foreach (Transform child in t)
        {
            // The root was checked with activeInHierarchy. Descending only into children with
            // activeSelf means every printed object is active in the hierarchy.
            if (child.gameObject.activeSelf)
                Show(child, depth + 1);
        }
    }

    static string Fields(Component component)
    {
        // Keeps public instance fields declared outside the engine's own assembly, and only those
        // of primitive, enum or string type. A component with no such field adds nothing to the
        // line.
        var values = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Where(f => f.DeclaringType.Assembly != typeof(Component).Assembly)
            .Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string))
            .Select(f => f.Name + "=" + f.GetValue(component))
            .ToArray();
        return values.Length == 0 ? string.Empty : " {" + component.GetType().Name + ": " + string.Join(", ", values) + "}";
    }
}
