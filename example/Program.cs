// The host's part, what Unity's player does for this game: it builds the scenes (Scenes.cs), runs the
// frames on the stand-in engine, and turns typed lines into button presses and drags.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
            Command(line);
    }

    /// <summary>Starts the game in scene 0 with nothing saved.</summary>
    public static void Start()
    {
        // Invariant culture makes float.Parse read "0.5" and makes printed numbers use a period,
        // whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.DeleteAll();
        // LoadScene calls this builder to fill the scene, so it must be set before the first load.
        SceneManager.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene(0);
    }

    /// <summary>Runs one typed command.</summary>
    public static void Command(string line)
    {
        // A blank line gives no words and does nothing, and runs of spaces give no empty words.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (words.Length > 0) Command(words);
        }
        catch (Exception e)
        {
            // A missing word, an unparsable number, or a slide or drag with no such script in the
            // scene throws; the message is printed and reading goes on.
            Console.WriteLine($"cannot do '{line}': {e.Message}");
        }
    }

    /// <summary>A press or a drag comes in a frame, as the player's input does in Unity.</summary>
    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "click":
                // Each command first runs one frame, so pending Starts, fixed steps, Update and
                // coroutines come before the press.
                SceneManager.RunFrame();
                Click(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "slide":
                SceneManager.RunFrame();
                var changeScene = UnityEngine.Object.FindObjectOfType<ChangeScene>();
                changeScene.slider.value = float.Parse(words[1]);
                SceneManager.Call(changeScene.Volume);
                break;
            case "drag":
                SceneManager.RunFrame();
                var ball = UnityEngine.Object.FindObjectOfType<BallControl>().gameObject;
                // The pointer is put on the ball for OnMouseDown, then moved to the typed point
                // for OnMouseDrag: "drag 1 4" drags to (1, 4, 0). These handlers don't go through
                // Call, so destroys and scene loads they ask for wait for the next frame.
                Input.mousePosition = Camera.main.WorldToScreenPoint(ball.transform.position);
                ball.SendMessage("OnMouseDown");
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                ball.SendMessage("OnMouseDrag");
                break;
            case "wait":
                // Seconds become frames at 60 a second, rounded: "wait 2" runs 120 frames, and
                // "wait 0.005" rounds 0.3 down to none.
                for (int frames = (int)Math.Round(float.Parse(words[1]) * 60); frames > 0; frames--)
                    SceneManager.RunFrame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>Calls the public method of the scene's component of that type, as its button
    /// does; the argument is an int where it parses, else a string.</summary>
    static void Click(string button, string argument)
    {
        // Button names are written "Type.Method"; without exactly one dot the method stays null.
        var names = button.Split('.');
        // Only scripts on active objects count, disabled scripts included, and the first one in
        // the order the objects were made wins.
        var script = SceneManager.objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(s => s.GetType().Name == names[0]);
        var method = names.Length == 2
            ? script?.GetType().GetMethod(names[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            : null;
        if (method == null)
        {
            Console.WriteLine("no button " + button);
            return;
        }
        // A typed number is passed as an int, a word as a string, and no argument as null; other
        // parameter types or counts make Invoke throw, which Call reports.
        var arguments = method.GetParameters().Length == 0 ? null : new object[] { int.TryParse(argument, out int n) ? n : argument };
        SceneManager.Call(() => method.Invoke(script, arguments));
    }

    /// <summary>
    /// Texts, images, canvases and positions cover active objects only, and only enabled
    /// components; renderers and audio cover every scene object; prefs come out in key order.
    /// </summary>
    static void Show()
    {
        var live = SceneManager.objects.Where(o => o.activeSelf).ToList();
        Console.WriteLine("level " + Application.loadedLevel);
        foreach (var o in live)
            foreach (var text in o.GetComponents<Text>().Where(t => t.enabled))
                Console.WriteLine($"text {o.name}: {text.text}");
        foreach (var o in live)
            foreach (var image in o.GetComponents<Image>().Where(i => i.enabled))
                Console.WriteLine($"image {o.name} {image.color}");
        foreach (var o in live.Where(o => o.GetComponents<Canvas>().Any(c => c.enabled)))
            Console.WriteLine("canvas " + o.name);
        foreach (var o in live)
            Console.WriteLine($"object {o.name} at {o.transform.position}");
        foreach (var o in SceneManager.objects)
            foreach (var renderer in o.GetComponents<Renderer>())
                Console.WriteLine($"renderer {o.name}: {string.Join(" ", renderer.materials.Select(m => m.color))}");
        foreach (var o in SceneManager.objects)
            foreach (var audio in o.GetComponents<AudioSource>())
                Console.WriteLine($"audio {o.name} volume {audio.volume}{(audio.isPlaying ? " played" : "")}");
        foreach (var pref in PlayerPrefs.saved)
            Console.WriteLine($"pref {pref.Key} = {pref.Value}");
    }
}
