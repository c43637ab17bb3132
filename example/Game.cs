/*
 * Drives the game from text: each input line is one command, run either as a number of engine
 * frames or as a single message, and everything the game writes meanwhile is gathered and
 * returned. Start asks for scene 0, but the load only happens in the end-of-frame step of its
 * empty Run, where the sceneLoaded handler lays the level out. Do and the parsing helpers turn
 * words into keys, frame counts and objects, and throw ArgumentException on bad input, which Run
 * turns into an output line. The quit flag is set by the quitting handler and ends both the frame
 * loop in Play and the read loop in Main.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

// Does what the Unity player does for this game: lays the level out when a scene loads, runs frames,
// passes typed keys and contacts on, and shows objects.
public static class Game
{
    /// <summary>
    /// Collects the lines written by the commands and by both event handlers; Run hands the text
    /// back and empties it once per input line.
    /// </summary>
    static readonly StringBuilder output = new StringBuilder();

    public static bool quit;

    /// <summary>
    /// Runs before the first use of Game, so both handlers are subscribed before Start requests the
    /// first scene.
    /// </summary>
    static Game()
    {
        SceneManager.sceneLoaded += scene =>
        {
            Level.Lay();
            output.AppendLine("scene " + scene.buildIndex);
        };
        Application.quitting += () =>
        {
            quit = true;
            output.AppendLine("quit");
        };
    }

    public static void Main()
    {
        Console.Write(Start());
        string line;
        // Stops once a command has ended the game, or when standard input ends and ReadLine gives
        // null.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    public static string Start()
    {
        quit = false;
        SceneManager.LoadScene(0);
        // Run with no words still calls EndOfFrame, which carries out the load, so the text
        // returned here is the line "scene 0".
        return Run("");
    }

    public static string Run(string line)
    {
        // Runs of spaces count as one separator, so "wait   3" works and a blank line runs no
        // command.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (words.Length > 0)
            {
                Do(words);
            }
        }
        catch (ArgumentException mistake)
        {
            output.AppendLine(mistake.Message);
        }
        // Called even when no frame ran (a click, a show or an error), so destroyed objects leave
        // and a requested scene loads before the output is taken.
        Engine.EndOfFrame();
        string printed = output.ToString();
        output.Clear();
        return printed;
    }

    static void Do(string[] words)
    {
        switch (words[0])
        {
            case "hold":
                // For "hold A+Space 10", the keys are split on '+', each is parsed to a KeyCode,
                // and they are held together for 10 frames.
                Play(Word(words, 1).Split('+').Select(Key).ToArray(), Frames(Word(words, 2)));
                break;
            case "wait":
                Play(new KeyCode[0], Frames(Word(words, 1)));
                break;
            case "trigger":
                Contact("OnTrigger", words, go => go.GetComponent<Collider2D>());
                break;
            case "collision":
                Contact("OnCollision", words, go => new Collision2D { gameObject = go });
                break;
            case "click":
                var button = Find(Word(words, 1)).GetComponent<exitgame>() ?? throw new ArgumentException("not a button: " + words[1]);
                button.exitGame();
                break;
            case "show":
                Show(Word(words, 1));
                break;
            default:
                throw new ArgumentException("unknown command: " + words[0]);
        }
    }

    static string Word(string[] words, int index)
    {
        return index < words.Length ? words[index] : throw new ArgumentException(words[0] + ": missing word " + index);
    }

    static KeyCode Key(string name)
    {
        // TryParse also accepts numbers, so "99" parses but then fails IsDefined; key names are
        // case-sensitive.
        return Enum.TryParse(name, out KeyCode key) && Enum.IsDefined(key) ? key : throw new ArgumentException("unknown key: " + name);
    }

    static int Frames(string word)
    {
        // Zero is allowed and runs no frame.
        return int.TryParse(word, out int frames) && frames >= 0 ? frames : throw new ArgumentException("not a number of frames: " + word);
    }

    static GameObject Find(string name)
    {
        // Searches only objects still in the scene, so prefabs and destroyed objects are not
        // found; when names repeat, the first one wins.
        return Engine.objects.FirstOrDefault(go => go.name == name) ?? throw new ArgumentException("unknown object: " + name);
    }

    static void Play(KeyCode[] keys, int frames)
    {
        // Ends early once a script has raised Application.quitting during a frame.
        for (int i = 0; i < frames && !quit; i++)
        {
            Engine.Frame(keys);
        }
    }

    static void Contact(string message, string[] words, Func<GameObject, object> contact)
    {
        string phase = Word(words, 1) switch
        {
            "enter" => "Enter",
            "stay" => "Stay",
            "exit" => "Exit",
            _ => throw new ArgumentException("not enter, stay or exit: " + words[1]),
        };
        // For example, "trigger enter guts" becomes OnTriggerEnter2D.
        string method = message + phase + "2D";
        var target = Find(Word(words, 2));
        // Without a fourth word the other side is playerSim, and the player object also gets the
        // message about the target, because the level splits the player into two objects.
        var other = Find(words.Length > 3 ? words[3] : "playerSim");
        var body = other.GetComponent<Rigidbody2D>();
        // Only on collision enter, zeroes the vertical velocity of the other side's body before
        // any script sees the message and keeps x; for example, (30, -50) becomes (30, 0).
        if (method == "OnCollisionEnter2D" && body != null)
        {
            body.velocity = new Vector2(body.velocity.x, 0);
        }
        // Each side receives the other: a trigger passes the other object's Collider2D, and a
        // collision passes a new Collision2D naming it.
        target.SendMessage(method, contact(other));
        other.SendMessage(method, contact(target));
        if (words.Length <= 3)
        {
            Find("player").SendMessage(method, contact(target));
        }
    }

    static void Show(string name)
    {
        // Called only to throw for an unknown name; the loop then prints every object that has
        // this name.
        Find(name);
        foreach (var go in Engine.objects.Where(go => go.name == name).ToList())
        {
            output.AppendLine(go.name);
            output.AppendLine("  position = " + go.transform.position);
            output.AppendLine("  scale = " + go.transform.localScale);
            output.AppendLine("  active = " + go.activeSelf);
            // Skip(1) leaves out the Transform, which GameObject adds first; DeclaredOnly prints
            // only members that the component's own type declares, not inherited ones such as
            // name.
            foreach (var component in go.GetComponents<Component>().Skip(1))
            {
                var type = component.GetType();
                const BindingFlags members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
                output.AppendLine("  " + type.Name);
                foreach (var field in type.GetFields(members))
                {
                    output.AppendLine($"  {type.Name}.{field.Name} = {Format(field.GetValue(component))}");
                }
                foreach (var property in type.GetProperties(members))
                {
                    output.AppendLine($"  {type.Name}.{property.Name} = {Format(property.GetValue(component))}");
                }
            }
        }
    }

    static string Format(object value)
    {
        // Collections print as bracketed lists and recurse into their elements, so a dictionary
        // holding jump = true shows as [[jump, True]].
        if (value is IEnumerable items && !(value is string))
        {
            return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
        }
        // Values are compared as object here, so a destroyed Unity object still prints its name;
        // InvariantCulture keeps '.' as the decimal point, as in 0.5.
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
