using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine player's part: loads scene 0, then reads one command a line from standard
/// input and runs a frame after each, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // This runs before any scene is built, so scripts see the saved ints from their first
        // OnEnable or Start.
        PlayerPrefs.KeepIn("playerprefs.txt");
        // Register must come first, because Load indexes the build list that Register sets.
        Scenes.Register();
        Engine.Load(0);
        string line;
        // The loop ends at the end of input, or once Application.Quit has set Engine.quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}

public static class Commands
{
    public const float Frame = 0.02f;

    public static GameObject Find(string name)
    {
        // Only the loaded scene is searched, inactive objects included; when two objects share a
        // name, the one built first wins.
        GameObject found = Engine.objects.Find(go => go.name == name);
        if (found == null) Console.WriteLine("No object " + name + " in this scene");
        return found;
    }

    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs no frame at all.
        if (w.Length == 0) return;
        // Each word after the command is parsed as a number, giving NaN where it does not parse,
        // so touch and wait can refuse words that are not numbers.
        float[] numbers = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        // Each command also checks its word count, and a line failing any check prints Unknown
        // command. "touch x y" holds one finger, "touch x1 y1 x2 y2" holds two, and a bare "touch"
        // lifts all of them; fingers stay down across later lines.
        if (w[0] == "tap" && (w.Length == 3 || w.Length == 4))
            Tap(Find(w[1]), w[2], w.Length == 4 ? w[3] : null);
        else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], out KeyCode key))
            Engine.Press(key, Frame);
        else if (w[0] == "touch" && (w.Length == 1 || w.Length == 3 || w.Length == 5) && !numbers.Any(float.IsNaN))
            Engine.Hold(Enumerable.Range(0, numbers.Length / 2).Select(i => new Vector2(numbers[2 * i], numbers[2 * i + 1])).ToArray());
        else if (w[0] == "wait" && w.Length == 2 && numbers[0] >= 0)
            for (int i = (int)Math.Round(numbers[0] / Frame); i > 1; i--) Engine.Frame(Frame); // the frame below is the last
        else if ((w[0] == "trigger" || w[0] == "collide") && w.Length == 3)
            Contact(w[0] == "trigger", Find(w[1]), Find(w[2]));
        else if (w[0] == "show" && w.Length == 1)
            Show();
        else
            Console.WriteLine("Unknown command: " + line);
        // Every non-blank line ends with this frame. For "wait 1", Round(1 / 0.02) = 50, so the
        // loop runs 49 frames and this one makes 50. "wait 0" still gets this frame, and "key"
        // gets it after the two frames Press runs.
        Engine.Frame(Frame);
    }

    // A UI button's or an animation event's call, as the editor wires it.
    static void Tap(GameObject target, string method, string argument)
    {
        // Find has already printed why the target is missing.
        if (target == null) return;
        // With no fourth word the argument is null, so SendMessage looks for a method with no
        // parameters. An argument of "3" goes as the int 3, and any other word goes as a string.
        if (method == "InappReward")
            Console.WriteLine("InappReward is the store's purchase-complete call; there is no store here");
        else if (int.TryParse(argument, out int number))
            target.SendMessage(method, number);
        else
            target.SendMessage(method, argument);
    }

    // The physics engine's OnTriggerEnter / OnCollisionEnter on target, with other's collider.
    static void Contact(bool trigger, GameObject target, GameObject other)
    {
        // Both objects must be active in the hierarchy. A trigger passes other's Collider, so
        // other needs one; a collision passes a Collision naming other instead.
        if (target == null || other == null) return;
        if (!target.activeInHierarchy || !other.activeInHierarchy)
            Console.WriteLine(target.name + " and " + other.name + " are not both active");
        else if (trigger && other.GetComponent<Collider>() == null)
            Console.WriteLine(other.name + " has no collider");
        else if (trigger)
            target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        else
            target.SendMessage("OnCollisionEnter", new Collision(other));
    }

    static void Show()
    {
        // Lists every object of the loaded scene in build order, inactive ones included.
        foreach (GameObject go in Engine.objects)
        {
            string line = go.name + (go.activeInHierarchy ? " active" : " inactive");
            if (go.GetComponent<Text>() != null) line += " text \"" + go.GetComponent<Text>().text + "\"";
            if (go.GetComponent<Button>() != null) line += go.GetComponent<Button>().interactable ? " interactable" : " not interactable";
            Camera camera = go.GetComponent<Camera>();
            // Position and rotation are printed only for cameras and car controllers.
            if (camera != null || go.GetComponent<RCCCarControllerV2>() != null)
                line += " at " + go.transform.position + " rotation " + go.transform.rotation;
            if (camera != null) line += " size " + camera.orthographicSize.ToString("F2");
            Console.WriteLine(line);
        }
    }
}
