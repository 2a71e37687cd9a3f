// The host's part: starts the game in the Intro scene and plays it from commands, one a line, as the
// engine would feed it frames and input. See README.md for the commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Run(Console.In);
    }

    /// <summary>
    /// Plays the commands until the input ends or says quit; the application then quits.
    /// </summary>
    public static void Run(TextReader input)
    {
        // Registers every scene builder by name before the first scene, Intro, is started.
        Scenes.Register();
        Engine.Start("Intro");
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // Everything from the first # on is dropped and the rest trimmed, so "frames 10 #
            // wait" runs "frames 10"; empty lines are skipped unechoed.
            line = line.Split('#')[0].Trim();
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            try
            {
                // At most three words, so the third keeps its spaces: "type NameField Ann Lee"
                // gives type, NameField and "Ann Lee".
                Execute(line.Split(' ', 3));
            }
            catch (Exception e)
            {
                // A failing command only prints its message, and the loop goes on with the next
                // line.
                Console.WriteLine("Error: " + e.Message);
            }
        }
        Engine.Broadcast("OnApplicationQuit");
    }

    static void Execute(string[] words)
    {
        // Missing words become empty strings, so a command that parses them, such as "frames"
        // alone, throws and is reported as an error.
        var argument = words.Length > 1 ? words[1] : "";
        var rest = words.Length > 2 ? words[2] : "";
        switch (words[0])
        {
            case "frames":
                // Runs the given number of frames one after another; zero or a negative count runs
                // none.
                for (var i = int.Parse(argument); i > 0; i--) Engine.Frame();
                break;
            case "hold":
                Input.Hold(Enum.Parse<KeyCode>(argument));
                break;
            case "release":
                Input.Release(Enum.Parse<KeyCode>(argument));
                break;
            case "press":
                Input.Press(Enum.Parse<KeyCode>(argument));
                break;
            case "down":
                Input.Touch();
                // The pointer event goes straight to the object's EventTrigger, so the object
                // needs one or the call throws.
                Find(argument).GetComponent<EventTrigger>().OnPointerDown(new BaseEventData());
                break;
            case "up":
                Find(argument).GetComponent<EventTrigger>().OnPointerUp(new BaseEventData());
                break;
            case "click":
                Find(argument).GetComponent<Button>().onClick.Invoke();
                break;
            case "type":
                Find(argument).GetComponent<TMP_InputField>().text = rest;
                break;
            case "mouse":
                // Takes x and y; the rest must be a single number, so "mouse 10 20 30" fails to
                // parse.
                Input.mousePosition = new Vector3(float.Parse(argument), float.Parse(rest), 0);
                break;
            case "load":
                Engine.LoadScene(argument);
                break;
            case "menu":
                // Searches every MonoBehaviour on the object and its children for a method, public
                // or not, whose ContextMenu item equals the rest; the first found wins.
                var item = Find(argument).GetComponentsInChildren<MonoBehaviour>()
                    .SelectMany(b => b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .Where(m => m.GetCustomAttribute<ContextMenu>()?.menuItem == rest).Select(m => (b, m)))
                    .FirstOrDefault();
                if (item.m == null) throw new ArgumentException($"No menu item '{rest}' on {argument}");
                item.m.Invoke(item.b, null);
                break;
            case "gizmos":
                Engine.Broadcast("OnDrawGizmos");
                break;
            case "focus":
                // "focus off" sends false; any other argument, or none, sends true.
                Engine.Broadcast("OnApplicationFocus", argument != "off");
                break;
            case "show":
                Console.WriteLine("Scene " + Engine.ActiveScene);
                // Only root objects start a listing; Show walks down to their children.
                foreach (var go in Engine.Objects.Where(o => o.transform.parent == null).ToList()) Show(go, "  ");
                break;
            default:
                throw new ArgumentException("Unknown command " + words[0]);
        }
    }

    /// <summary>
    /// Turns a null result into an ArgumentException, so the command fails with the name it could
    /// not find.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("No active object " + name);

    /// <summary>
    /// One line an object: what a player would see of it.
    /// </summary>
    static void Show(GameObject go, string indent)
    {
        var line = indent + go.name + (go.activeInHierarchy ? "" : " (inactive)") + " at " + go.transform.position;
        foreach (var component in go.GetComponents<Component>())
        {
            switch (component)
            {
                case Canvas canvas: line += " canvas " + (canvas.enabled ? "on" : "off"); break;
                case TMP_InputField field: line += $" field \"{field.text}\""; break;
                case TextMeshProUGUI text: line += $" text \"{text.text}\""; break;
                case Image image: line += $" alpha {image.color.a:0.00} colour {image.color}"; break;
                case MeshRenderer renderer: line += " colour " + renderer.material.color; break;
                // The when clause skips a filter without a mesh instead of reading its vertices.
                case MeshFilter filter when filter.mesh != null: line += $" mesh {filter.mesh.vertices.Length} vertices area {Area(filter.mesh):0}"; break;
                case Animator animator: line += " animator " + string.Join(" ", animator.flags.Select(f => f.Key + "=" + f.Value)); break;
            }
        }
        Console.WriteLine(line);
        foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
    }

    /// <summary>
    /// Sums triangle areas in the x-z plane, ignoring y, as half the absolute cross product of two
    /// edges: (0,0), (10,0), (0,10) gives |10·10 − 0·0| / 2 = 50.
    /// </summary>
    static float Area(Mesh mesh)
    {
        float area = 0;
        // The i + 2 bound leaves out trailing indices that make no full triangle.
        for (var i = 0; i + 2 < mesh.triangles.Length; i += 3)
        {
            var a = mesh.vertices[mesh.triangles[i]];
            var b = mesh.vertices[mesh.triangles[i + 1]];
            var c = mesh.vertices[mesh.triangles[i + 2]];
            area += Math.Abs((b.x - a.x) * (c.z - a.z) - (c.x - a.x) * (b.z - a.z)) / 2;
        }
        return area;
    }
}
