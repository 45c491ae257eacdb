// The host's part: it builds the scenes in code, feeds the typed input to the scripts and runs the frames.
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Reads commands from standard input, one per line, and prints after each a report of the active
// scene, the player's position, every live Text and the marker's sprite. Each scene is a name plus
// a method that builds its objects in code, and a load takes effect at the start of the next
// frame. Command turns a line into seconds of frames, a held or released key, or a pointer message
// to a named object, and then reports. Make and its helpers assemble objects from components, and
// StartScene and Level fill in the scripts' fields and hook up the buttons.
Host.AddScenes();
SceneManager.LoadScene(0);
bool quit = false;
Application.quitting += () => quit = true;
// Run always does at least one frame, so "wait 0" is the frame in which the load asked for above
// builds StartScene.
Console.WriteLine(Host.Command("wait 0"));
for (string line; !quit && (line = Console.ReadLine()) != null;) Console.WriteLine(Host.Command(line));

public static class Host
{
    public static void AddScenes()
    {
        SceneManager.AddScene("StartScene", StartScene);
        SceneManager.AddScene("Level1", Level);
        SceneManager.AddScene("Level2", Level);
    }

    // one typed command; returns what is seen then
    public static string Command(string line)
    {
        // The line is trimmed and then split at its first space, so " click Levels" gives
        // ("click", "Levels"); a line with no space becomes the whole verb, and the name is null.
        var (verb, name) = line.Trim().Split(' ', 2) is [var v, var n] ? (v, n) : (line, null);
        var target = GameObject.Find(name);
        // A number after "wait" runs that many seconds. Otherwise, for any verb but click, a
        // KeyCode name is held on "down" and released on any other verb. Otherwise the live object
        // gets "OnPointer" plus the capitalized verb, such as OnPointerClick. KeyCode here has
        // only Space, so "down RightArrow" goes to the RightArrow object.
        if (verb == "wait" && float.TryParse(name, CultureInfo.InvariantCulture, out var seconds)) Engine.Run(seconds);
        else if (verb != "click" && Enum.TryParse(name, out KeyCode key)) Input.SetKey(key, verb == "down");
        else if (!target) return $"no active object is named '{name}'";
        else target.SendMessage("OnPointer" + char.ToUpper(verb[0]) + verb[1..], new PointerEventData());
        // This frame lets the scripts react before the report. A load asked for by a click is
        // built at the start of that frame, so "click Level1" already reports Level1.
        if (verb != "wait") Engine.Run(0);
        var (player, marker) = (GameObject.Find("Player"), GameObject.Find("Marker")?.GetComponent<Image>().sprite);
        // The Texts come in the order their objects were made. Where there is no marker, as in
        // StartScene, the last field is empty.
        return string.Join(" | ", new[] { SceneManager.GetActiveScene().name, player ? "Player " + player.transform.position : "no Player" }
            .Concat(UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.text)).Append(marker ? "marker " + marker.name : ""));
    }

    static GameObject Make(string name, float x, float y, params Component[] components)
    {
        var g = new GameObject(name).With(components);
        g.transform.position = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// The child keeps x and y as an offset, mirrored when the parent's scale x is -1. For example,
    /// echoPoint at (-.6, 0) on the Player at (1, .5) sits at (.4, .5), or at (1.6, .5) when facing
    /// left.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x, float y, params Component[] components)
    {
        var g = Make(name, x, y, components);
        g.transform.SetParent(parent.transform);
        return g;
    }

    static T On<T>(string name, T component) where T : Component => Make(name, 0, 0, component).GetComponent<T>();
    static BoxCollider2D Box(float width, float height, bool trigger = false, float y = 0) =>
        new() { size = new(width, height), isTrigger = trigger, offset = new(0, y) };
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static void Button(GameObject panel, string name, Action onClick) =>
        Child(panel, name, 0, 0, new Button()).GetComponent<Button>().onClick.AddListener(onClick);

    static void StartScene()
    {
        var (start, levels) = (Make("StartPanel", 0, 0), Make("LevelPanel", 0, 0));
        var ui = On("UIManager", new UIManager { startPanel = start, LevelPanel = levels });
        Button(start, "Levels", ui.OpenPanel);
        Button(start, "Quit", ui.Quit);
        Button(levels, "Back", ui.ClosePanel);
        var list = Child(levels, "LevelManager", 0, 0, new LevelManager());
        for (int i = 1; i <= 2; i++) Child(list, "Level" + i, 0, 0, new Button(), new LevelItem());
        levels.SetActive(false);
    }

    // left to right as in the README; the camera sees all but the sky
    static void Level()
    {
        int ground = LayerMask.NameToLayer("Ground"), traps = LayerMask.NameToLayer("Traps");
        // 1080 over twice the size 6 gives 90 pixels per unit, so the player's start x of 1 lands
        // at screen x 960 + (1 - 10) × 90 = 150.
        Make("Main Camera", 10, 4, new Camera { orthographicSize = 6 }).tag = "MainCamera";
        Make("Background", 10, 4, new MeshRenderer(), new AnimationBack { speed = new(.1f, 0) });
        Make("Ground", 10, -.5f, Box(24, 1)).layer = ground;

        var p = Make("Player", 1, .5f, Box(1, 1), new Rigidbody2D(), new Animator(), new SpriteRenderer(), new AudioSource());
        var marker = Make("Marker", 0, 0, new Image(), new RectTransform());
        p.tag = "Player";
        p.With(new Player { speed = 5, ground = 1 << ground, groundCheck = Child(p, "groundCheck", 0, -.5f).transform, GroundcollisionSize = new(.8f, .2f) },
            new EchoTrigger
            {
                startTimeSpawns = .2f,
                echoPoint = Child(p, "echoPoint", -.6f, 0).transform,
                echo = Make("Echo", -50, -50), // the prefab, out of sight
                audioSource = p.GetComponent<AudioSource>(),
                audioClip = new[] { Clip("coin", .5f) },
            },
            new CameraBoundary { image = marker.GetComponent<Image>(), sprites = new[] { "up", "down", "in view" }.Select(s => new Sprite { name = s }).ToArray() });
        marker.With(new UiImage { gob3d = p.transform, imageRec = (RectTransform)marker.transform });

        Make("Coin", 3, .5f, Box(.5f, .5f, true), new Animator(), new Coin { floatSpeed = 2 }).tag = "Collections";
        Make("Trampoline", 5.5f, .25f, Box(1, .5f), new Animator(), new Trampoline { jumpForce = 12 });
        var walls = new[] { Make("Wall", 9, 2.5f, Box(.5f, 5), new SpriteRenderer()), Make("Wall", 9, 7.5f, Box(.5f, 5), new SpriteRenderer()) };
        var block = Make("RoadBlock", 7.5f, 2.5f, Box(.5f, 5, true), new SpriteRenderer());
        block.With(new roadBlock { ItSelf = block, target = walls, alpha = .3f });
        // Being kinematic, it gets no gravity and no solid stops it. Its second box is a trigger
        // 2.5 below the centre, covering y .5 to 4.5 under the head.
        Make("RockHead", 12, 5, new Rigidbody2D { isKinematic = true }, Box(1, 1), Box(1, 4, true, -2.5f), new Animator(), new RockHead());
        var saw = new MovingSaw { movePos = { Make("SawLeft", 14.5f, .5f).transform, Make("SawRight", 15.5f, .5f).transform }, speed = 2, waitTime = .5f };
        Make("MovingSaw", 14.5f, .5f, new CircleCollider2D { isTrigger = true }, saw).layer = traps;
        var fire = new CircleCollider2D { isTrigger = true };
        Make("FirePlatform", 16.5f, .5f, fire, new Animator(), new FirePlatform { coll = fire, waitTime = 1, fireTime = 2 }).layer = traps;
        Make("Door", 20, 1, Box(1, 2, true)).tag = "Door";

        var pause = Make("PausePanel", 0, 0);
        var manager = On("GameManager", new GameManager { levelNumber = On("LevelNumber", new Text()), pausePanel = pause });
        Button(pause, "Continue", manager.Continue);
        Button(pause, "Back", manager.Back);
        Button(pause, "Quit", manager.Quit);
        pause.SetActive(false);
        Button(manager.gameObject, "Pause", manager.Pause);
        On("SceneFader", new SceneFader { blackImage = On("Black", new Image()) });
        Make("PowerBar", 0, 0, new Image(), new PowerBar { Ptext = On("PowerText", new Text()) });
        On("FPS", new FPS { textObj_fps = On("FpsText", new Text()) });
        var music = new AudioSource();
        Make("AudioManager", 0, 0, music, new AudioManager { audioSource = music, audioGroup = new[] { Clip("song1", 20), Clip("song2", 20) } });
        // These objects take the arrow commands, such as "down RightArrow", as pointer messages.
        On("LeftArrow", new LeftArrow());
        On("RightArrow", new RightArrow());
        On("UpArrow", new UpArrow());
    }
}
