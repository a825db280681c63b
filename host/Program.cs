// The console host: does Unity's part for the game's scripts. It holds the build list, builds each
// scene in code from blank placeholders (the names, tags, components and Inspector fields that the
// scripts look up), runs the frames and turns typed commands into button clicks and trigger hits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Program
{
    /// <summary>The Garage buttons that the scripts show and hide, by the method they call.</summary>
    static readonly Dictionary<string, string> Buttons = new Dictionary<string, string> { ["Buy"] = "buy", ["btnNext"] = "next", ["AD"] = "adBtn" };

    /// <summary>
    /// Starts the game before reading any input, so the Loading scene's Awake and Start have
    /// already run when the first command arrives.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        // Quit is tested before each read, so a command that quits ends the loop without waiting
        // for another line; end of input, where ReadLine gives null, also ends it.
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>Sets up the build list and loads build index 0, as Unity does at launch.</summary>
    public static void Start()
    {
        // The list order is the build index: Loading must stay at 0 because Start loads index 0,
        // and Application.LoadLevel by name finds its index in this list.
        Engine.BuildList = new List<(string name, Action build)>
        {
            ("Loading", Loading), ("Home", Home), ("Garage", Garage), ("Levels", Levels), ("GamePlay", GamePlay)
        };
        // Reset because Program.Start can run again after a quit, as each test's fresh launch
        // does.
        Engine.Quit = false;
        Engine.Load(0);
    }

    /// <summary>Runs one typed command. A click or a trigger hit happens within a frame; when that frame
    /// loads a scene, the new scene's first frame runs too.</summary>
    public static void Run(string line)
    {
        // Empty words are dropped, so "click  Buy" still parses; a blank line yields no words, and
        // FirstOrDefault gives null.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            // A wait whose number fails to parse, or that has extra words, fails this guard and
            // falls through to the help line; the invariant culture reads "6.9" the same on any
            // machine.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                // Each frame is 0.02 s of game time, so "wait 7" runs 350 frames and "wait 0.1"
                // runs 5; rounding absorbs float error, such as 6.9 / 0.02 landing just below 345.
                for (var frames = (int)Math.Round(seconds / 0.02f); frames > 0 && !Engine.Quit; frames--)
                    Engine.Frame();
                // Returns rather than breaks, so a wait gets no extra frame below.
                return;
            case "click" when words.Length >= 2:
                // The optional number becomes the method's argument; a missing or non-integer
                // third word sends null, which Engine.Call passes only to a method with one
                // parameter.
                Click(words[1], words.Length > 2 && int.TryParse(words[2], out var n) ? n : (int?)null);
                break;
            case "touch" when words.Length == 2:
                Touch(words[1]);
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("commands: wait S | click METHOD [N] | touch NAME | show");
                return;
        }
        // Frame returns true only when it loaded a scene; the second frame gives that scene its
        // Start and first Update before the next command.
        if (Engine.Frame())
            Engine.Frame();
    }

    static void Click(string method, int? argument)
    {
        // For Buy, btnNext and AD, the named button object must be active, so a hidden button
        // cannot be clicked; any other method skips this check.
        if (Buttons.TryGetValue(method, out var button) && !GameObject.Find(button))
        {
            Console.WriteLine("no " + button + " button on screen");
            return;
        }
        // Takes the first active object, in creation order, whose script declares the public
        // method itself; DeclaredOnly keeps inherited members such as MonoBehaviour.Invoke or
        // print from matching.
        var target = Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
            .Select(b => (b, m: b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)))
            .FirstOrDefault(t => t.m != null);
        if (target.m == null)
            Console.WriteLine("no button calls " + method + " here");
        else
            target.b.gameObject.SendMessage(method, argument);
    }

    static void Touch(string name)
    {
        // Find skips inactive objects, so with three cars named Player it returns the one that is
        // active.
        var other = GameObject.Find(name);
        var car = GameObject.Find("Player");
        var trigger = other ? other.GetComponent<Collider>() : null;
        // The touched object must carry an enabled Collider, so a coin whose collider was switched
        // off is refused.
        if (!car || trigger == null || !trigger.enabled)
        {
            Console.WriteLine("no trigger " + name + " for the car here");
            return;
        }
        // Each side gets the other's collider: the touched object first, then the car.
        other.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        car.SendMessage("OnTriggerEnter", trigger);
    }

    static void Show()
    {
        Console.WriteLine("in " + UnityEngine.SceneManagement.SceneManager.GetSceneAt(0).name + ":");
        // Lists the active objects in creation order; the position is left out at the origin, and
        // "(not drawn)" marks a disabled Renderer.
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var text = o.GetComponent<Text>();
            Console.WriteLine("  " + o.name + (text != null ? " = \"" + text.text + "\"" : "")
                + (o.transform.position.Equals(default(Vector3)) ? "" : " at " + o.transform.position)
                + (o.GetComponent<Renderer>() is { enabled: false } ? " (not drawn)" : ""));
        }
    }

    /// <summary>
    /// The parent is set before SetActive; an active child of an inactive parent still stays out of
    /// Find and frames through activeInHierarchy.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Each component gets its own new object of that name.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>Sets a private [SerializeField] field, as Unity's serializer does.</summary>
    static void Serialize(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);

    /// <summary>
    /// Each builder runs from Engine.Load after the previous scene's objects are gone; Load then
    /// runs Awake and Start on what it made.
    /// </summary>
    static void Loading()
    {
        Add<Loading>("Loading");
        Add<ADManager>("ADManager");
    }

    static void Home()
    {
        // EPanel starts hidden; the tests show btnExit showing it and btnNo hiding it.
        Add<PanelContoller>("PanelContoller").EPanel = Obj("EPanel", active: false);
    }

    static void Garage()
    {
        // Every Garage object starts active; buy, next and adBtn carry the names in Buttons, so
        // Click can refuse them while they are hidden.
        var garage = Add<CarController>("CarController");
        garage.P_1 = Obj("P_1");
        garage.P_2 = Obj("P_2");
        garage.P_3 = Obj("P_3");
        garage.adBtn = Obj("adBtn");
        garage.score = Add<Text>("score");
        garage.pricetxt = Add<Text>("pricetxt");
        garage.Lock = Obj("Lock");
        garage.buy = Obj("buy");
        garage.next = Obj("next");
    }

    static void Levels()
    {
        Add<LevelController>("LevelController");
    }

    /// <summary>26 levels, each with a coin, a death zone and a finish, and three cars named Player,
    /// all inactive until GamePlay picks the level and the car.</summary>
    static void GamePlay()
    {
        // The three arrays share one index, the 0 to 25 held in LevelController.levelLoaded.
        var play = Add<GamePlay>("GamePlay");
        play.Levels = new GameObject[26];
        play.PlayerPosition = new Vector3[26];
        play.PlayerRotation = new Quaternion[26];
        for (var i = 0; i < 26; i++)
        {
            var level = play.Levels[i] = Obj("Level " + i, active: false);
            // Levels start 10 units apart on x; for example, level 3 starts at (30, 0.5, 0).
            play.PlayerPosition[i] = new Vector3(10 * i, 0.5f, 0);
            // Only y varies, as 15 * i; the level-start test expects level 1's car to face a yaw
            // of 15 degrees.
            play.PlayerRotation[i] = new Quaternion(0, 15 * i, 0, 0);
            // The coin's own object is its Star, and its particles start as an inactive child.
            var coin = Add<RotationController>("Star", level);
            coin.Star = coin.gameObject;
            coin.SoundToPlay = new AudioClip { name = "coin" };
            coin.CoinPartcl = Obj("CoinParticles", coin.gameObject, false);
            coin.gameObject.AddComponent<AudioSource>();
            coin.gameObject.AddComponent<Rigidbody>();
            coin.gameObject.AddComponent<MeshRenderer>();
            coin.gameObject.AddComponent<BoxCollider>();
            // DeathZone and Finish get a BoxCollider so that Touch accepts them; only Finish is
            // tagged Complete, and DeathZone stays Untagged.
            Add<BoxCollider>("DeathZone", level);
            Add<BoxCollider>("Finish", level).gameObject.tag = "Complete";
        }
        Obj("Particless");
        play.PPanel = Obj("PPanel", active: false);
        play.inst = Obj("inst", active: false);
        // The fail and complete panels are not fields of GamePlay; every car's scripts share the
        // same two.
        var failed = Obj("FPanel", active: false);
        var complete = Obj("LCPanell", active: false);
        play.score = Add<Text>("score");
        var timer = Add<Text>("timer");
        play.Cars = new GameObject[3];
        for (var i = 0; i < 3; i++)
        {
            // All three cars are named Player and start inactive, so GameObject.Find("Player")
            // yields whichever one is activated.
            var car = play.Cars[i] = Obj("Player", active: false);
            car.AddComponent<Rigidbody>();
            car.AddComponent<AudioSource>();
            car.AddComponent<BoxCollider>();
            var fail = car.AddComponent<LevelFailed>();
            fail.timer = timer;
            fail.FPanel = failed;
            var finish = car.AddComponent<LevelComplete>();
            finish.Player = car;
            finish.LCPanell = complete;
            finish.soundToPlay = new AudioClip { name = "level complete" };
            // Each car has its own Camera child, which is hidden while its car is inactive.
            var chase = Add<SmoothFollow>("Camera", car);
            Serialize(chase, "target", car.transform);
            Serialize(chase, "rotationDamping", 3f);
            Serialize(chase, "heightDamping", 2f);
        }
    }
}
