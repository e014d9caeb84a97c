// The start: it plays the host, building the scene and turning typed commands into the player's input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static GameObject menu, lose;
    static Control player;
    static bool built;

    /// <summary>
    /// The position is set after the parent, so x and y are local to the parent: Make("Idle", 1, p)
    /// sits one unit above the player.
    /// </summary>
    static GameObject Make(string name, float y = 0, GameObject parent = null, string tag = "Untagged", float x = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    /// <summary>
    /// The box is centred on the object; in the stub's physics a trigger only sends
    /// OnTriggerEnter2D, while two solid boxes also push the moving body up out of the other.
    /// </summary>
    static GameObject Box(GameObject o, float width, float height, bool trigger = true)
    {
        var c = o.AddComponent<Collider2D>();
        (c.size, c.isTrigger) = (new Vector2(width, height), trigger);
        return o;
    }

    static Text Label(GameObject panel) => Make("label", 0, panel).AddComponent<Text>();

    // A prefab is kept out of the scene, so that only its clones run.
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        var o = Make(name, 0, null, tag);
        GameObject.all.Remove(o);
        // Clones copy this gravityScale of 0, so they are not pulled down by the frame's gravity.
        o.AddComponent<Rigidbody2D>().gravityScale = 0;
        return o;
    }

    /// <summary>
    /// Both prefabs get the Hit tag and a 0.4 trigger box, and differ only in name and kierunek.
    /// </summary>
    static GameObject Shuriken(string name, int kierunek)
    {
        var s = Box(Prefab(name, "Hit"), 0.4f, 0.4f).AddComponent<shuriken>();
        (s.kierunek, s.lose_audio, s.point_audio) = (kierunek, new AudioClip { name = "lose" }, new AudioClip { name = "point" });
        return s.gameObject;
    }

    static GameObject Star() => Prefab("gwiazda").AddComponent<gwiazda>().gameObject;

    /// <summary>
    /// Build is also Application.levelLoader, so each LoadLevel rebuilds the whole scene from
    /// scratch; it sets built so that Frames can tell a rebuild happened.
    /// </summary>
    static void Build()
    {
        built = true;
        Make("Main Camera").AddComponent<AudioSource>();
        menu = Make("menu");
        lose = Make("lose window");
        // The lose window starts hidden, and Run accepts "tap" only while it is shown.
        lose.SetActive(false);
        // Points_txt has no parent, so it shows in every state, while the other labels hide along
        // with their panel.
        var game = Make("GameMenager").AddComponent<GameMenager>();
        (game.Pause_win, game.lose_window, game.Points_txt) = (menu, lose, Label(null));
        (game.Points_txt2, game.BestLose, game.BestMenu) = (Label(lose), Label(lose), Label(menu));
        var best = Make("BestScore").AddComponent<BestScore>();
        (best.BestLose, best.BestMenu) = (Label(lose), Label(menu));
        menu.AddComponent<Buttons>();
        lose.AddComponent<Lose_win>();
        Make("ShowAD").AddComponent<ShowAD>();
        var hint = Make("swipe").AddComponent<swipe>();
        (hint.Swipe = Make("label")).AddComponent<Text>().text = "Swipe up to jump, down to crouch";
        hint.Swipe.SetActive(false);
        var spawner = Make("ShurikenSpawner").AddComponent<ShurikenSpawner>();
        (spawner.ShurikenL, spawner.ShurikenR) = (Shuriken("ShurikenL", -1), Shuriken("ShurikenR", 1));
        var stars = Make("star").AddComponent<star>();
        (stars.star1, stars.star2, stars.star3) = (Star(), Star(), Star());

        // This is a solid box with a body, so it falls onto the solid Floor and is pushed back up
        // to -2.5 + (1 + 0.1) / 2 = -1.95, its resting height.
        var p = Box(Make("Player", -1.95f, null, "Player"), 0.4f, 0.1f, false);
        player = p.AddComponent<Control>();
        (player.Player, player.Gracz, player.moc_skoku) = (p.AddComponent<Rigidbody2D>(), p, 300);
        player.Idle = Box(Make("Idle", 1, p, "Player"), 0.6f, 1.8f);
        player.Fly = Box(Make("Fly", 1, p, "Player"), 0.6f, 1.8f);
        // The Crouch box spans 0.1 to 0.9 above the player's origin, the lower part of the 0.1 to
        // 1.9 span of Idle and Fly.
        player.Crouch = Box(Make("Crouch", 0.5f, p, "Player"), 0.6f, 0.8f);
        Box(Make("Floor", -2.5f, null, "Floor"), 20, 1, false);
        foreach (var x in new[] { -6f, 6f }) Box(Make("Point", -0.5f, null, "Point", x), 2, 3).AddComponent<Points>();
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Application.quit; i++)
        {
            // Cleared before each frame, so it is true afterwards only if that frame's pending
            // LoadLevel called Build.
            built = false;
            Application.Frame();
            // GameMenager.Start must run before the next click, or it undoes Play.
            if (built) Application.Frame();
        }
    }

    /// <summary>
    /// Clearing quit and the object list lets a second call, as in the tests, start over from the
    /// menu; the prefs file is kept.
    /// </summary>
    public static void Start()
    {
        Application.quit = false;
        Application.levelLoader = Build;
        GameObject.all.Clear();
        Build();
        Frames(1);
    }

    public static string Run(string command)
    {
        var word = command.Split(' ');
        // Read before any action, so a command is judged by the panel that was shown when it was
        // typed.
        bool onMenu = menu.activeInHierarchy;
        switch (word[0])
        {
            case "play" when onMenu:
                menu.GetComponent<Buttons>().Play();
                GameObject.Find("ShurikenSpawner").GetComponent<ShurikenSpawner>().Spawner();
                GameObject.Find("swipe").GetComponent<swipe>().show_swipe();
                break;
            case "exit" when onMenu:
                menu.GetComponent<Buttons>().Exit();
                break;
            case "tap" when lose.activeInHierarchy:
                lose.GetComponent<Lose_win>().Tap();
                break;
            // A press, one frame so SimpleGesture records its position, then a release 100 units
            // up or down that the frame after the switch handles; mousePosition accumulates
            // between swipes.
            case "up" or "down":
                Input.mouseDown = true;
                Frames(1);
                Input.mouseUp = true;
                Input.mousePosition += new Vector3(0, word[0] == "up" ? 100 : -100);
                break;
            case "esc":
                Input.key = KeyCode.Escape;
                break;
            // For "wait 1.5" this runs round(90) - 1 = 89 frames, and the frame after the switch
            // makes 90, i.e. 1.5 s.
            case "wait" when word.Length == 2 && float.TryParse(word[1], out var seconds):
                Frames((int)Math.Round(seconds * 60) - 1);
                break;
            // Play, exit or tap while their panel is hidden match no case and only advance one
            // frame; unknown words and malformed waits come here.
            case not ("play" or "exit" or "tap"): return "unknown command: " + command;
        }
        Frames(1);
        return Screen();
    }

    // The shown labels and panels, the player's pose and height, and where each shuriken and star is.
    static string Screen()
    {
        var shown = GameObject.all.Where(o => o.activeInHierarchy);
        var pose = new[] { player.Idle, player.Fly, player.Crouch }.First(o => o.activeSelf).name;
        // Order: non-empty label texts with newlines flattened, then the shown panel names, then
        // the player, then other objects with a Rigidbody2D; prefabs are not in all, so they are
        // not listed.
        return string.Join(" | ", shown.Select(o => o.GetComponent<Text>()?.text).Where(t => t is not (null or ""))
            .Select(t => $"\"{t.Replace('\n', ' ')}\"")
            .Concat(shown.Where(o => o == menu || o == lose).Select(o => o.name))
            .Append($"player {pose} y={player.transform.position.y:0.00}")
            .Concat(shown.Where(o => o.GetComponent<Rigidbody2D>() != null && o != player.gameObject)
                .Select(o => $"{o.name} ({o.transform.position.x:0.0}, {o.transform.position.y:0.00})")));
    }

    /// <summary>
    /// Prints the first screen, then one screen per typed line until the game quits or input ends.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        while (!Application.quit && Console.ReadLine() is string line) Console.WriteLine(Run(line));
    }
}
