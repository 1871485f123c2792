// The start: does the engine's part for the game's scripts and no more. It registers the prefabs
// that the scripts load, builds the scenes in code, runs the frame loop and reads typed commands.
using System;
using System.Globalization;
using System.Linq;
using Assets.Scripts.Click_actions;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// Seconds each host frame advances the clock, so "wait 1" runs 1 / 0.02 = 50 frames.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>Set when a scene that the host doesn't build is loaded.</summary>
    public static bool Ended { get; private set; }

    /// <summary>
    /// Prefabs are built once per process; a later Start reloads the scene but keeps the first set
    /// rather than making new prefab objects.
    /// </summary>
    private static bool prefabsRegistered;

    /// <summary>
    /// The first argument names the opening scene, else Intro; commands are then read from standard
    /// input, one per line.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Intro");
        string line;
        // Stops when input ends or when a scene the host doesn't build has been loaded.
        while (!Ended && (line = Console.ReadLine()) != null)
            Command(line);
    }

    public static void Start(string scene)
    {
        if (!prefabsRegistered) RegisterPrefabs();
        prefabsRegistered = true;
        Ended = false;
        // Load calls sceneBuilder after clearing the old scene, so it has to be set first.
        Engine.sceneBuilder = Build;
        Engine.Load(scene);
    }

    /// <summary>
    /// Stops early once Ended is set, so a scene change in the middle of a wait cuts the wait
    /// short.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Ended; i++)
            Engine.Frame(FrameTime);
    }

    /// <summary>Runs one typed command.</summary>
    public static void Command(string line)
    {
        // Runs of spaces give no empty words, so "click  10 20" still has three words.
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // n(i) reads argument i, the word at i + 1, in the invariant culture, so "0.5" parses the
        // same in every locale; a missing argument or a bad number throws out of Command.
        Func<int, float> n = i => float.Parse(words[i + 1], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames: "wait 0.5" gives 0.5 / 0.02 = 25 frames.
                Frames((int)Math.Round(n(0) / FrameTime));
                break;
            case "key":
                // Key names match case-insensitively ("key escape" gives KeyCode.Escape), and an
                // unknown name throws; the key is down only for the one frame run here, since
                // Frame clears keysDown.
                Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                Frames(1);
                break;
            case "click":
                // A click is a press and a release at the same point, over two frames.
                Press(0, n(0), n(1), n(0), n(1));
                break;
            case "drag":
                // SelectingBots takes a rectangle rather than a click when the two points are 5
                // pixels or more apart.
                Press(0, n(0), n(1), n(2), n(3));
                break;
            case "rclick":
                // Button 1 is the right button, which SelectingBots uses to send the selected
                // bots.
                Press(1, n(0), n(1), n(0), n(1));
                break;
            case "mouse":
                // Moves the pointer with no button held and runs a frame so scripts see the new
                // position.
                Input.mousePosition = new Vector3(n(0), n(1));
                Frames(1);
                break;
            case "scroll":
                // Frame resets scrollDelta afterwards, so the scroll lasts one frame.
                Input.scrollDelta = n(0);
                Frames(1);
                break;
            case "look":
                // Prints the current state without running a frame.
                Look();
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    /// <summary>The button goes down at the first point and up at the second, a frame each.</summary>
    private static void Press(int button, float x1, float y1, float x2, float y2)
    {
        // Frame clears the down and up flags after every frame, so the press needs two frames:
        // down at the first point, then up at the second.
        Input.mousePosition = new Vector3(x1, y1);
        Input.buttonsDown[button] = true;
        Frames(1);
        Input.mousePosition = new Vector3(x2, y2);
        Input.buttonsUp[button] = true;
        Frames(1);
    }

    /// <summary>A line for each active object, then the texts drawn on the last frame.</summary>
    private static void Look()
    {
        // The movie scenes build no camera, so this can be null.
        var camera = Camera.main;
        foreach (var t in Object.FindObjectsOfType<Transform>())
        {
            var p = t.position;
            // GUITexture positions are screen fractions, so (0.5, 0.1) gives (640, 72) on the
            // 1280×720 screen; other objects are projected by the camera, or printed at their
            // world position when there is none.
            var pixel = t.GetComponent<GUITexture>() != null ? new Vector3(p.x * Screen.width, p.y * Screen.height)
                : camera != null ? camera.WorldToScreenPoint(p) : p;
            // F0 rounds the pixel to a whole number; the invariant culture keeps decimal points in
            // the output.
            var line = string.Format(CultureInfo.InvariantCulture, "{0} {1} px ({2:F0}, {3:F0})", t.name, p, pixel.x, pixel.y);
            var unit = t.GetComponent<Unit>();
            if (unit != null)
                line += string.Format(" {0} health {1} {2}", unit.player, unit.health, unit.isOn ? "on" : "off");
            Console.WriteLine(line);
        }
        // Frame clears the labels before each OnGUI pass, so these are the last frame's only.
        foreach (var text in Engine.Labels)
            Console.WriteLine("label: " + text);
    }

    /// <summary>
    /// Engine.Load calls this with the scene name; Tutorial and CameraTests get the same scene, and
    /// any other name sets Ended, which stops Main's loop and Frames.
    /// </summary>
    private static void Build(string scene)
    {
        switch (scene)
        {
            case "Intro":
                Movie("Intro").AddComponent<MoviePlay>();
                break;
            case "Ending":
                Movie("Ending").AddComponent<EndingPlay>();
                break;
            case "Tutorial":
            case "CameraTests":
                BuildGame();
                break;
            default:
                Ended = true;
                break;
        }
    }

    private static GameObject Movie(string name)
    {
        var movie = new GameObject(name);
        movie.AddComponent<Renderer>().material = new Material { mainTexture = new MovieTexture() };
        movie.AddComponent<AudioSource>();
        return movie;
    }

    /// <summary>
    /// The position is local to the parent, or a world position when there is no parent.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject(name);
        if (parent != null) made.transform.parent = parent.transform;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// Every bot the host makes starts at 100 health for the given player.
    /// </summary>
    private static T MakeBot<T>(GameObject made, Player player) where T : Bot
    {
        var bot = made.AddComponent<T>();
        bot.player = player;
        bot.health = 100;
        return bot;
    }

    /// <summary>A place on the map whose first child is a marker sprite, disabled.</summary>
    private static GameObject Marked(string name, GameObject parent, float x, float z)
    {
        // Places sit at y 0; the marker is made first so that it is the first child.
        var place = Make(name, parent, x, 0, z);
        Make("marker", place).AddComponent<SpriteRenderer>().enabled = false;
        return place;
    }

    private static GameObject Prefab(string path)
    {
        // The object is named after the last path part, so "Prefabs/Bots/Generic" gives "Generic";
        // registering keeps it out of the scene.
        var prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        Resources.Register(path, prefab);
        return prefab;
    }

    private static void RegisterPrefabs()
    {
        MakeBot<Generic>(Prefab("Prefabs/Bots/Generic"), Player.PLAYER1);
        // The Child prefab carries a plain Generic bot.
        MakeBot<Generic>(Prefab("Prefabs/BotsComplete/Child"), Player.PLAYER1);
        MakeBot<Miner>(Prefab("Prefabs/BotsComplete/Miner"), Player.PLAYER1);
        MakeBot<Tracker>(Prefab("Prefabs/BotsComplete/Tracker"), Player.PLAYER1);
        var tank = Prefab("Prefabs/BotsComplete/Tank");
        // The tank gets two child animators, Front and Side, beside its Warrior.
        Make("Front", tank).AddComponent<Animator>();
        Make("Side", tank).AddComponent<Animator>();
        MakeBot<Warrior>(tank, Player.PLAYER1).range = 3;
        Prefab("Prefabs/Props/DeathParticles").AddComponent<ParticleSystem>();
        Prefab("Prefabs/Props/OrderIndicator").AddComponent<OrderIndicator>();
        // Each button prefab is registered as "Prefabs/Buttons/icon_" plus the name; its
        // GUITexture is what Engine hit-tests to send OnMouseDown.
        foreach (var icon in new[] { "NewBot", "CancelAll", "Miner", "Tracker", "Warrior", "Follow", "StopFollow", "TurnOnOff" })
        {
            var button = Prefab("Prefabs/Buttons/icon_" + icon);
            button.AddComponent<GUITexture>();
            button.AddComponent<ClickButton>();
        }
    }

    private static void BuildGame()
    {
        var rig = Make("CameraRig");
        // The camera sits 30 units above the rig and turns 90° about x to look straight down, the
        // view the Camera's screen mapping works with.
        Make("Camera", rig, 0, 30, 0).AddComponent<Camera>().transform.rotation = Quaternion.Euler(90, 0, 0);

        var world = Make("World");
        var resources = world.AddComponent<GameResources>();
        resources.energy = 20;
        resources.organics = 100;
        resources.scrap = 5;
        // PLAYER1 gets the Master and a Generic 4 units away; PLAYER2 a lone Generic at (20, 0,
        // 10).
        var master = MakeBot<Master>(Make("Master", world), Player.PLAYER1);
        MakeBot<Generic>(Make("Generic", world, 4, 0, 0), Player.PLAYER1);
        MakeBot<Generic>(Make("Generic", world, 20, 0, 10), Player.PLAYER2);

        rig.AddComponent<CameraFollower>().target = master.transform;
        rig.AddComponent<CameraMovement>();
        Make("Alliances").AddComponent<Alliances>();
        var menus = Make("Menus");
        menus.AddComponent<Menus>();
        Make("MasterMenu", menus).AddComponent<MasterClickMenu>();
        Make("GenericMenu", menus).AddComponent<GenericClickMenu>();
        Make("MinerMenu", menus).AddComponent<MinerClickMenu>();
        Make("TrackerMenu", menus).AddComponent<TrackerClickMenu>();
        Make("WarriorMenu", menus).AddComponent<WarriorClickMenu>();
        Make("MultiMenu", menus).AddComponent<MultiClickMenu>();
        Make("SelectingBots").AddComponent<SelectingBots>();
        Make("MessageShow").AddComponent<MessageShow>();
        var rain = Make("Rain");
        rain.AddComponent<ParticleSystem>();
        rain.AddComponent<AudioSource>();
        rain.AddComponent<Rain>();

        // Mine.Dig takes one unit a second while mined, so a size-10 mine yields 10 scrap over 10
        // seconds.
        Marked("Mine", null, -15, 5).AddComponent<Mine>().size = 10;
        Marked("Mine", null, -20, -10).AddComponent<Mine>().size = 10;
        var oilRig = Make("OilRig", null, 10, 0, -15);
        oilRig.AddComponent<OilRig>();
        // Engine sends OnTriggerEnter when another collider's centre comes within 2 plus that
        // collider's radius.
        var rigTrigger = oilRig.AddComponent<Collider>();
        rigTrigger.isTrigger = true;
        rigTrigger.radius = 2;
        // The mining spot sits at the rig's own position, with a plain collider that is not a
        // trigger.
        var spot = Marked("MiningSpot", oilRig, 0, 0);
        spot.AddComponent<MiningSpot>();
        spot.AddComponent<Collider>();
        Marked("Scrap", null, 5, 15).AddComponent<Scrap>();
        Make("Shelter", null, -12, 0, -12).AddComponent<Shelter>();
        Make("Tesla", null, 8, 0, 8).AddComponent<Tesla>();
    }
}
