/*
 * Runs the level as a text console. Main registers and loads the scene, steps once so that
 * components start, then reads command lines until input ends. Run checks each command's arguments
 * and sends the matching input action, waits a number of frames or prints status. A false result
 * prints the usage line. Status reads the scene back through the object names that Level gives.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class Program
{
    const string Usage = "usage: move X Y | action | release | left | right | navigate X Y | proceed | skip | wait S | status";

    public static void Main(string[] args)
    {
        bool unlockAll = args.Contains("--unlock-all");
        // The builder is registered as a lambda, so Level.Build runs with the flag only when the
        // scene loads.
        Engine.AddScene("PolishScene", () => Level.Build(unlockAll));
        Engine.LoadScene("PolishScene");
        // This first frame runs Start on everything built, before any command arrives.
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines are skipped silently; only a rejected command prints the usage line.
            if (words.Length > 0 && !Run(words))
            {
                Console.WriteLine(Usage);
            }
        }
    }

    static bool Run(string[] words)
    {
        PlayerInput input = GameObject.Find("InputManager").GetComponent<PlayerInput>();
        // Arguments are parsed with the invariant culture, and a word that fails to parse becomes
        // NaN. Move and navigate need exactly two numbers, wait needs one and every other command
        // none, so "left 1" fails here, and an unknown bare word falls through to default.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        if (numbers.Any(float.IsNaN) || numbers.Length != (words[0] == "move" || words[0] == "navigate" ? 2 : words[0] == "wait" ? 1 : 0))
        {
            return false;
        }
        switch (words[0])
        {
            case "move": input.Send("Move", new Vector2(numbers[0], numbers[1])); break;
            case "navigate": input.Send("Navigate", new Vector2(numbers[0], numbers[1])); break;
            case "action": input.Send("Action", 1f); break;
            case "release": input.Send("Action", 0f); break;
            case "left": input.Send("ChangeFormLeft", 1f); break;
            case "right": input.Send("ChangeFormRight", 1f); break;
            case "proceed": input.Send("Proceed", null); break;
            case "skip": input.Send("SkipCutscene", null); break;
            case "wait":
                // The seconds become frames of FrameTime, rounded, with at least one: "wait 1"
                // runs 50 frames, and "wait 0.001" runs one.
                for (int frame = 0; frame < Math.Max(1, Math.Round(numbers[0] / Engine.FrameTime)); frame++)
                {
                    Engine.Step();
                }
                return true;
            case "status": Status(); return true;
            default: return false;
        }
        // Each sent input gets one frame to take effect, while wait and status return before
        // reaching this step.
        Engine.Step();
        return true;
    }

    static void Status()
    {
        Animator guidance = GameObject.Find("Guidance").GetComponent<Animator>();
        Animator decision = GameObject.Find("Decision").GetComponent<Animator>();
        Console.WriteLine("form " + PlayerStatus.CurrentForm + " at " + PlayerStatus.Position.ToString("F2")
            + ", health " + Bar("HealthBar") + ", sanity " + Bar("SanityBar") + ", keys " + PlayerStatus.Keys
            + (GameObject.Find("KeyIcon") ? " (key icon " + GameObject.Find("KeyText").GetComponent<Text>().text + ")" : ""));
        Console.WriteLine("guidance: " + (guidance.GetBool("Guidance") ? GameObject.Find("GuidanceImage").GetComponent<Image>().sprite.name : "none"));
        Console.WriteLine("dialogue: " + GameObject.Find("DialogueName").GetComponent<Text>().text + ": " + GameObject.Find("DialogueText").GetComponent<Text>().text);
        Console.WriteLine("decision: " + (decision.GetBool("isOpen") ? (GameObject.Find("Yes").GetComponent<Animator>().GetBool("Selected") ? "[Yes] No" : "Yes [No]") : "closed"));
        GameObject demon = GameObject.Find("RadioDemonEnemy");
        // The demon root has no Animator, so GetComponentInChildren finds the one on its sprite
        // child.
        Console.WriteLine("demon at " + ((Vector2)demon.transform.position).ToString("F2") + ", " + demon.GetComponentInChildren<Animator>().state
            + ", radio " + GameObject.Find("Radio").GetComponent<SpriteRenderer>().sprite.name);
        PostProcessProfile profile = GameObject.Find("Camera").GetComponent<PostProcessVolume>().profile;
        // Both succeed only because Level added Grain and Bloom to this profile.
        profile.TryGetSettings(out Grain grain);
        profile.TryGetSettings(out Bloom bloom);
        Transform hallucinations = GameObject.Find("Hallucinations").transform;
        // Level gives Hallucinations no children, so any entry here is an object parented to it
        // later; with none, the join is empty and the line reads "none".
        string seen = string.Join(", ", Enumerable.Range(0, hallucinations.childCount).Select(hallucinations.GetChild)
            .Select(h => ((Vector2)h.position).ToString("F2") + " alpha " + Number(h.GetComponentInChildren<SpriteRenderer>().color.a)));
        Console.WriteLine("light " + Number(GameObject.Find("Player").GetComponent<Light>().intensity) + ", grain " + Number(grain.intensity.value)
            + ", bloom " + Number(bloom.intensity.value) + ", hallucinations: " + (seen == "" ? "none" : seen));
        // Only root objects are listed, so children such as the player forms do not appear.
        Console.WriteLine("active: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<GameObject>().Where(o => o.transform.parent == null).Select(o => o.name)));
    }

    static string Bar(string slider)
    {
        return Number(GameObject.Find(slider).GetComponent<Slider>().value);
    }

    static string Number(float value)
    {
        return value.ToString("F2", CultureInfo.InvariantCulture);
    }
}
