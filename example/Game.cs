/*
 * Runs a scene from text: Main loads the scene named on the command line, then passes each input
 * line to Do, which turns the gesture into Touch frames through Frame and Host.Frame and returns a
 * report. The report draws on two comparisons. Frame compares Host's objects after each frame with
 * the previous set to log made and destroyed objects, and acts on quit and scene-load requests.
 * Tell compares a Look snapshot taken when the command began with one taken at its end. The static
 * fields events, before and alive carry this state between calls, and Load resets the latter two
 * whenever a scene starts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads a scene, turns each touch line into frames of 1/60 s and tells what a
/// player would see change.
///   tap NAME | tapat X Y | swipe DX | drag DX DY N | pinch D N | fingers K N | press NAME | wait N
/// </summary>
public static class Game
{
    /// <summary>
    /// Read once, when the class is first used, from the screen size at that moment; Move places
    /// every finger relative to it.
    /// </summary>
    static readonly Vector2 Centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
    public static string Scene { get; private set; }
    public static bool Quit { get; private set; }
    /// <summary>
    /// Messages gathered during one command by Frame, Load and Do's error handler; Tell returns
    /// them and empties the list.
    /// </summary>
    static readonly List<string> events = new List<string>();
    /// <summary>
    /// The snapshot Tell compares against: taken at the start of each Do, and taken again by Load
    /// when a scene starts mid-command.
    /// </summary>
    static Seen before;
    /// <summary>
    /// Objects present after the last frame; Frame compares each new frame against this set.
    /// </summary>
    static HashSet<GameObject> alive = new HashSet<GameObject>();

    public static void Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("usage: dotnet run --project example -- SCENE < touches.txt");
            return;
        }
        try
        {
            Load(args[0]);
        }
        catch (ArgumentException e)
        {
            Console.WriteLine(e.Message);
            Environment.Exit(1);
        }
        // One plain frame before any input, so the "scene" event that Load logged and the first
        // frame's changes are printed as an opening report.
        Console.WriteLine(Do("wait 1"));
        string line;
        while (!Quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without being echoed.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Console.WriteLine(Do(line));
        }
    }

    public static void Load(string scene)
    {
        Scenes.Load(scene);
        Scene = scene;
        Quit = false;
        alive = new HashSet<GameObject>(Host.Objects);
        events.Add("scene " + scene);
        before = Look();
    }

    /// <summary>Runs one touch line and returns what changed on screen.</summary>
    public static string Do(string line)
    {
        before = Look();
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w[0])
            {
                case "tap": Tap(Point(w[1])); break;
                case "tapat": Tap(new Vector2(F(w[1]), F(w[2]))); break;
                case "swipe": Move(1, new Vector2(F(w[1]), 0), 1); break;
                case "drag": Move(1, new Vector2(F(w[1]), F(w[2])), (int)F(w[3])); break;
                case "pinch": Move(2, new Vector2(F(w[1]), 0), (int)F(w[2])); break;
                case "fingers": Move((int)F(w[1]), new Vector2(0, 0), (int)F(w[2])); break;
                case "press": Press(w[1]); break;
                // The count is truncated toward zero, so "wait 2.9" runs two frames and "wait 0"
                // or a negative count runs none.
                case "wait": for (int i = 0; i < (int)F(w[1]); i++) Frame(); break;
                default: throw new FormatException("unknown gesture " + w[0]);
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // A bad number, an unknown gesture or a name that Point or Press cannot find becomes a
            // report line instead of stopping the run; a line too short for its gesture, such as
            // "drag 5", surfaces as IndexOutOfRangeException.
            events.Add(e is IndexOutOfRangeException ? "missing a number or name" : e.Message);
        }
        return Tell();
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under every locale; any other text throws
    /// FormatException, which Do catches.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static Touch T(int finger, TouchPhase phase, Vector2 position, Vector2 delta)
    {
        return new Touch { fingerId = finger, phase = phase, position = position, deltaPosition = delta };
    }

    /// <summary>
    /// Three frames: the finger goes down, lifts at the same point, and one frame follows with no
    /// touches, so a lift handled on the next frame still runs.
    /// </summary>
    static void Tap(Vector2 at)
    {
        Frame(T(0, TouchPhase.Began, at, new Vector2(0, 0)));
        Frame(T(0, TouchPhase.Ended, at, new Vector2(0, 0)));
        Frame();
    }

    /// <summary>
    /// K fingers down, N frames of moving each by delta (a pinch spreads two fingers by delta.x
    /// a frame; zero delta holds them still), lifted, then a frame without touches.
    /// </summary>
    static void Move(int fingers, Vector2 delta, int frames)
    {
        var at = new Vector2[fingers];
        var step = new Vector2[fingers];
        for (int i = 0; i < fingers; i++)
        {
            // Two fingers start 600 px apart on either side of the centre, and any other count
            // sits in a row 40 px apart from the centre rightward. For example, "pinch 20 3" moves
            // the left finger by -10 and the right by +10 each frame, so they end 660 px apart.
            at[i] = Centre + new Vector2(fingers == 2 ? (i == 0 ? -300 : 300) : 40 * i, 0);
            step[i] = fingers == 2 ? new Vector2(i == 0 ? -delta.x / 2 : delta.x / 2, 0) : delta;
        }
        // With zero delta, every middle frame reports Stationary with zero deltas instead of
        // Moved.
        bool still = delta.x == 0 && delta.y == 0;
        Frame(Fingers(at, TouchPhase.Began, null));
        // Stops early once a frame has requested quit; Frame would ignore later frames anyway.
        for (int f = 0; f < frames && !Quit; f++)
        {
            for (int i = 0; i < fingers; i++) at[i] += step[i];
            Frame(Fingers(at, still ? TouchPhase.Stationary : TouchPhase.Moved, still ? null : step));
        }
        Frame(Fingers(at, TouchPhase.Ended, null));
        Frame();
    }

    static Touch[] Fingers(Vector2[] at, TouchPhase phase, Vector2[] delta)
    {
        return at.Select((p, i) => T(i, phase, p, delta == null ? new Vector2(0, 0) : delta[i])).ToArray();
    }

    /// <summary>
    /// Where NAME shows on screen; of several active objects so named, the one a tap there meets,
    /// then one that is drawn.
    /// </summary>
    static Vector2 Point(string name)
    {
        var cam = Camera.main;
        // A screen z of 0 or less means the object is behind the camera, so it is never chosen.
        var best = Host.Objects.Where(o => o.name == name && o.activeInHierarchy && cam.WorldToScreenPoint(o.transform.position).z > 0)
            .OrderByDescending(o => Meets(cam, o))
            .ThenByDescending(o => Drawn(o))
            .FirstOrDefault();
        if (best == null) throw new ArgumentException("no " + name + " on screen");
        // The screen point's depth is dropped when it is returned as a Vector2.
        return cam.WorldToScreenPoint(best.transform.position);
    }

    static bool Meets(Camera cam, GameObject o)
    {
        RaycastHit hit;
        // True only when the first collider along the ray through the object's own screen point
        // belongs to it. An object with no collider, or on the Ignore Raycast layer, never meets.
        return Physics.Raycast(cam.ScreenPointToRay(cam.WorldToScreenPoint(o.transform.position)), out hit) && hit.transform.gameObject == o;
    }

    static bool Drawn(GameObject o)
    {
        var r = o.GetComponent<MeshRenderer>();
        return o.activeInHierarchy && (r == null || r.enabled);
    }

    static void Press(string name)
    {
        // Inactive objects are never searched, so a button a script has not yet shown cannot be
        // pressed.
        var button = Host.Objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null) throw new ArgumentException("no button " + name + " shown");
        button.Press();
        // One frame after the press, so the scripts run and react to the click before Tell looks.
        Frame();
    }

    /// <summary>One frame; a quit stops the game and a level load starts that scene.</summary>
    static void Frame(params Touch[] touches)
    {
        if (Quit) return;
        Host.Frame(touches);
        var now = new HashSet<GameObject>(Host.Objects);
        // An appearing object is reported only when its parent is not among this frame's objects,
        // so the children of a newly made object add no lines of their own.
        foreach (var o in now.Where(o => !alive.Contains(o) && !now.Contains(o.transform.parent?.gameObject)))
            events.Add("made " + o.name + " at " + o.transform.position);
        // A vanished object is reported only when its parent was not among last frame's objects.
        foreach (var o in alive.Where(o => !now.Contains(o) && !alive.Contains(((object)o.transform.parent == null ? null : o.transform.parent.gameObject))))
            events.Add("destroyed " + o.name);
        alive = now;
        // A quit request wins over a scene request made in the same frame.
        if (Host.QuitRequested)
        {
            Quit = true;
            events.Add("quit");
        }
        else if (Host.SceneRequested != null)
        {
            events.Add("load " + Host.SceneRequested);
            // Load replaces alive and before, so the rest of this command is compared against the
            // new scene, not the old one.
            Load(Host.SceneRequested);
        }
    }

    class Seen
    {
        public string menu, camera, time;
        public Dictionary<GameObject, (bool drawn, Vector3 local, Vector3 world)> objects;
    }

    static string Menu()
    {
        switch (Scene)
        {
            case "ui": return MenuCamUI.value.ToString();
            case "3d": return MenuCam.value.ToString();
            case "backup": return MenuCamBackUp.value + " / " + MenuCam.value;
            default: return "";
        }
    }

    static Seen Look()
    {
        var cam = Camera.main;
        return new Seen
        {
            menu = Menu(),
            camera = cam == null ? "none" : cam.transform.position + " angles " + Angles(cam.transform.eulerAngles),
            time = Time.timeScale.ToString("0.####", CultureInfo.InvariantCulture),
            objects = Host.Objects.ToDictionary(o => o, o => (Drawn(o), o.transform.localPosition, o.transform.position)),
        };
    }

    static string Angles(Vector3 e)
    {
        // Unity gives angles in [0, 360); without this, 359.996 would print as "360.0" and show a
        // camera change against "0.0".
        Func<float, string> a = x => (x >= 359.995f ? 0f : x).ToString("0.0", CultureInfo.InvariantCulture);
        return "(" + a(e.x) + ", " + a(e.y) + ", " + a(e.z) + ")";
    }

    static string Tell()
    {
        var now = Look();
        var lines = new List<string>(events);
        events.Clear();
        // Scenes without a menu value give an empty string, which is never reported.
        if (now.menu != before.menu && now.menu != "") lines.Add("menu: " + now.menu);
        if (now.camera != before.camera) lines.Add("camera: " + now.camera);
        if (now.time != before.time) lines.Add("timeScale: " + now.time);
        var cam = Camera.main;
        foreach (var pair in now.objects)
        {
            var o = pair.Key;
            // Objects made during the command are skipped here, since Frame has already logged
            // them.
            if (!before.objects.TryGetValue(o, out var was)) continue;
            var parent = o.transform.parent == null ? null : o.transform.parent.gameObject;
            // When a parent becomes shown or hidden, its children flip with it through
            // activeInHierarchy; only the parent's line is written.
            bool parentFlipped = parent != null && before.objects.TryGetValue(parent, out var p) && now.objects.TryGetValue(parent, out var q) && p.drawn != q.drawn;
            if (was.drawn != pair.Value.drawn && !parentFlipped)
                lines.Add((pair.Value.drawn ? "shown " : "hidden ") + o.name);
            else if (pair.Value.drawn && cam != null && o != cam.gameObject && Vector3.Distance(was.local, pair.Value.local) > 0.05f)
                lines.Add("moved " + o.name + " to " + pair.Value.world);
        }
        // Each line is indented by two spaces under the echoed command.
        return lines.Count == 0 ? "  (nothing changed)" : "  " + string.Join("\n  ", lines);
    }
}
