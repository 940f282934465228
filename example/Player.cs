using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part, as a console program: it builds the scene, runs frames of 1/30 s, turns
/// commands into touches and keys, and prints what the camera sees.
/// </summary>
public static class Player
{
    public const float FRAME = 1f / 30;

    // Long enough for a line's check, the stars' flight and the dialog's fade.
    private const float SETTLE = 5;

    // A screen point above the tiles, where no key or button is.
    private static readonly Vector2 offKeys = new Vector2(240, 799);

    public static void Main(string[] args)
    {
        int seed = Array.IndexOf(args, "--seed");
        if( seed >= 0 ) {
            UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
        }
        Scene.build();
        Console.WriteLine(command("wait 0"));
        string line;
        while( !Application.quitCalled && (line = Console.ReadLine()) != null ) {
            Console.WriteLine(command(line));
        }
    }

    /// <summary>
    /// Runs one command (tap NAME, type WORD, slide A B, back, wait SECONDS), lets the game settle
    /// and returns the screen; an unknown command or name is said so and changes nothing.
    /// </summary>
    public static string command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "", argument = words.Length > 1 ? words[1] : "";
        IEnumerable<string> names = verb == "tap" ? new[] { argument } : verb == "type" ? argument.Select(c => c.ToString())
            : verb == "slide" ? words.Skip(1).Where((name, i) => i == 0 || name != "-") : new string[0];
        string missing = names.FirstOrDefault(name => find(name) == null);
        if( missing != null ) {
            return "nothing visible is called " + missing;
        }
        float seconds = 0;
        if( verb == "tap" ) {
            tap(argument);
        }
        else if( verb == "type" ) {
            foreach( char letter in argument ) {
                tap(letter.ToString());
            }
        }
        else if( verb == "slide" && words.Length == 3 ) {
            Vector2 to = words[2] == "-" ? offKeys : find(words[2]).Value;
            touch(TouchPhase.Began, find(argument).Value);
            touch(TouchPhase.Moved, to);
            touch(TouchPhase.Ended, to);
        }
        else if( verb == "back" ) {
            Input.keysDown.Add(KeyCode.Escape);
            Host.runFrame(FRAME);
        }
        else if( verb != "wait" || !float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) ) {
            return "unknown command: " + line + " (tap NAME, type WORD, slide A B, back, wait SECONDS)";
        }
        run(seconds + SETTLE);
        return Application.quitCalled ? "the game quit" : screen();
    }

    public static void run(float seconds)
    {
        for( float time = 0; time < seconds && !Application.quitCalled; time += FRAME ) {
            Host.runFrame(FRAME);
        }
    }

    /// <summary>
    /// A touch pressed and then released on a key, named by its letter, or on a button, named by
    /// its object's name.
    /// </summary>
    public static void tap(string name)
    {
        Vector2 point = find(name).Value;
        touch(TouchPhase.Began, point);
        touch(TouchPhase.Ended, point);
    }

    public static void touch(TouchPhase phase, Vector2 position)
    {
        Input.touches = new[] { new Touch { fingerId = 0, position = position, phase = phase } };
        Host.runFrame(FRAME);
    }

    // The screen point of the visible key or button of that name.
    public static Vector2? find(string name)
    {
        Camera camera = Camera.main;
        foreach( GameObject gameObject in Host.scene ) {
            Key key = gameObject.GetComponent<Key>();
            Vector3 point = camera.WorldToScreenPoint(gameObject.transform.position);
            if( (key != null ? key.key.ToString() == name : gameObject.name == name && gameObject.GetComponent<BoxCollider>() != null) && inView(point) ) {
                return point;
            }
        }
        return null;
    }

    private static bool inView(Vector3 point) => point.x >= 0 && point.x <= 480 && point.y >= 0 && point.y <= 800;

    /// <summary>
    /// What the camera sees: rows from top to bottom, each the frames shown from left to right
    /// (objects at one spot joined back to front, such as green/a); what lies behind a fader is
    /// hidden. Then the sounds played since the last screen and the banner's state.
    /// </summary>
    public static string screen()
    {
        Camera camera = Camera.main;
        float cover = Host.scene.Select(o => o.GetComponent<Renderer>()).Where(r => r != null && r.sharedMaterial.color.a >= 0.5f)
            .Select(r => r.transform.position.z).DefaultIfEmpty(float.MaxValue).Min();
        var shown = Host.scene.Select(o => (frame: o.GetComponent<MeshFilter>()?.sharedMesh?.name, at: o.transform.position))
            .Where(s => s.frame != null && s.at.z < cover && inView(camera.WorldToScreenPoint(s.at))).OrderByDescending(s => s.at.y);
        List<string> lines = new List<string>();
        foreach( var row in group(shown, s => s.at.y, 3) ) {
            lines.Add(string.Join(" ", group(row.OrderBy(s => s.at.x), s => -s.at.x, 1.5f)
                .Select(spot => string.Join("/", spot.OrderByDescending(s => s.at.z).Select(s => s.frame)))));
        }
        List<string> played = camera.GetComponent<AudioSource>().played;
        lines.Add("sounds: " + string.Join(", ", played));
        played.Clear();
        lines.Add("banner: " + AdMobAndroid.banner);
        return string.Join("\n", lines) + "\n";
    }

    // Runs of items whose key lies within distance below the run's first.
    private static List<List<T>> group<T>(IEnumerable<T> items, Func<T, float> key, float distance)
    {
        List<List<T>> runs = new List<List<T>>();
        foreach( T item in items ) {
            if( runs.Count > 0 && key(runs[^1][0]) - key(item) < distance ) {
                runs[^1].Add(item);
            }
            else {
                runs.Add(new List<T> { item });
            }
        }
        return runs;
    }
}
