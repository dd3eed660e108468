// The engine's part, for the example and the tests: loads the scene as the engine would (objects,
// their fields set before Awake, the roster, the scene's own button wiring), then turns typed
// commands into clicks, keys and frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every object the game's behaviours need and wires their fields and buttons while those
/// objects are still inactive, then activates them. After that, time moves only through Hold, Run
/// and Command.
/// </summary>
public class Scene {
    /// <summary>
    /// One frame at 60 frames a second, about 0.0167 s, so Run(1) becomes 60 frames.
    /// </summary>
    const float FRAME = 1 / 60f;

    public AdNetworks Ads;
    public AudioManager Audio;
    public List Roster;
    public PlayManager Play;
    public OneMoreChance Chance;
    public SideMenuController Side;
    public GameObject GameplayUI, MainMenuUI, GameOverUI, AboutUI, SubmitUI, RateUsUI, SideMenuRoot;

    /// <summary>Each button by name, with the panel it sits on (none: it lies over every panel).</summary>
    public readonly Dictionary<string, (Button button, GameObject panel)> Buttons = new ();
    // Bottom to top: a panel that is shown covers the buttons of the panels below it.
    GameObject[] layers;

    /// <summary>Roster lines as README.md gives them.</summary>
    public Scene (string[] roster) {
        GameplayUI = new GameObject ("Gameplay");
        MainMenuUI = Panel ("MainMenu");
        GameOverUI = Panel ("GameOver");
        AboutUI = Panel ("About");
        SubmitUI = Panel ("FeedbackForm");
        RateUsUI = Panel ("RateUs");
        SideMenuRoot = Panel ("SideMenu");
        // Press depends on this order. A button on MainMenuUI (index 1) counts as covered while
        // GameOverUI, AboutUI, SubmitUI or SideMenuRoot is active. RateUsUI is not a layer, so
        // showing it covers nothing.
        layers = new[] { GameplayUI, MainMenuUI, GameOverUI, AboutUI, SubmitUI, SideMenuRoot };

        Ads = Behaviour<AdNetworks> ();
        Audio = Behaviour<AudioManager> ();
        // Set before activation because the IsAudio setter mutes Source.
        Audio.Source = Audio.gameObject.AddComponent<AudioSource> ();

        // Lines that are empty or only whitespace are dropped. Every other line is split on ';'
        // without trimming its fields, and People reads fields 0 to 4 of each.
        string[][] people = roster.Where (line => line.Trim () != "").Select (line => line.Split (';')).ToArray ();
        Roster = Behaviour<List> ();
        // Lines whose first field is exactly base go to itemListOriginal and inapp lines go to
        // itemListInApp. A line with any other first field reaches neither list.
        Roster.itemListOriginal = People (people, "base");
        Roster.itemListInApp = People (people, "inapp");

        FeedbackController feedback = Behaviour<FeedbackController> ();
        feedback.SubmitUI = SubmitUI;
        feedback.RateUsUI = RateUsUI;
        GameTimer timer = Behaviour<GameTimer> ();

        Play = Behaviour<PlayManager> ();
        Play.timer = timer;
        Play.RateUsManager = feedback;
        Play.SndStartNewGame = new AudioClip { name = "start" };
        Play.GameOverUI = GameOverUI;
        Play.TextScore = GameplayUI.AddComponent<Text> ();
        Play.TextScore.text = "0";
        Button left = AddButton ("ButtonLeft", GameplayUI);
        Button right = AddButton ("ButtonRight", GameplayUI);
        Play.TextName1 = left.gameObject.AddComponent<Text> ();
        Play.TextName2 = right.gameObject.AddComponent<Text> ();
        Play.Image1 = left.gameObject.AddComponent<RawImage> ();
        Play.Image2 = right.gameObject.AddComponent<RawImage> ();
        // The left button calls Pick(true) and the right one Pick(false). Both sit on GameplayUI,
        // layer 0, so Press refuses them while any higher layer is active.
        left.onClick.AddListener (() => Play.Pick (true));
        right.onClick.AddListener (() => Play.Pick (false));

        // Starts hidden, with a green image at full alpha. OneMoreChance gets this button, its
        // text and its image, and a click calls UseOneMoreChance.
        Button chance = AddButton ("ButtonOneMoreChance", GameOverUI);
        chance.gameObject.SetActive (false);
        chance.image.color = new Color (0.2f, 0.8f, 0.2f, 1);
        Chance = chance.gameObject.AddComponent<OneMoreChance> ();
        Chance.thisButton = chance;
        Chance.thisText = chance.gameObject.AddComponent<Text> ();
        Chance.thisImage = chance.image;
        chance.onClick.AddListener (Chance.UseOneMoreChance);

        MainMenuStart menu = Behaviour<MainMenuStart> ();
        menu.mainMenu = MainMenuUI;
        menu.timer = timer;
        menu.Feedback = feedback;
        // Creates MainMenuStart's Button fields by name on MainMenuUI. ButtonPlay is added
        // separately and calls StartGame.
        AddButtons (menu, MainMenuUI);
        AddButton ("ButtonPlay", MainMenuUI).onClick.AddListener (menu.StartGame);

        Side = Behaviour<SideMenuController> ();
        AddButtons (Side, SideMenuRoot);
        // Registered with no panel, so Press treats it as lying above every layer. It starts
        // hidden.
        Buttons["ButtonOpenMenu"] = (Side.ButtonOpenMenu, null);
        Side.ButtonOpenMenu.gameObject.SetActive (false);
        Side.Root = SideMenuRoot;
        Side.ToggleSoundOn = new GameObject ("ToggleSoundOn");
        Side.ToggleSoundOff = new GameObject ("ToggleSoundOff");
        Side.Feedback = feedback;
        Side.GameOverUI = GameOverUI;
        Side.MenuUI = MainMenuUI;
        Side.AboutUI = AboutUI;
        // The markers bound a 10 by 10 square. Hold presses at y 5, halfway between MarkerBottom
        // and MarkerTop, and the open and closed positions are 10 apart on x.
        Side.MarkerLeft = Point ("MarkerLeft", 0, 5);
        Side.MarkerRight = Point ("MarkerRight", 10, 5);
        Side.MarkerTop = Point ("MarkerTop", 5, 10);
        Side.MarkerBottom = Point ("MarkerBottom", 5, 0);
        Side.OpenPosition = Point ("OpenPosition", 0, 5);
        Side.ClosePosition = Point ("ClosePosition", -10, 5);

        // Each Awake finds what it uses.
        foreach (MonoBehaviour behaviour in new MonoBehaviour[] { Ads, Audio, Roster, feedback, timer, Play, Chance, menu, Side })
            behaviour.gameObject.SetActive (true);
        // Runs one frame with a step of 0 once every behaviour is active, before the first
        // command.
        Engine.Frame (0);
    }

    static GameObject Panel (string name) {
        GameObject panel = new GameObject (name);
        panel.SetActive (false);
        return panel;
    }

    /// <summary>
    /// Each behaviour gets its own inactive object named after its type, so its fields can be set
    /// before activation.
    /// </summary>
    static T Behaviour<T> () where T : MonoBehaviour, new () {
        return Panel (typeof (T).Name).AddComponent<T> ();
    }

    /// <summary>
    /// Builds an Item from field 1, int.Parse of field 3, and a Texture named by field 4 (null when
    /// field 4 is empty), with BirthDate taken from field 2. A non-numeric field 3 throws, and so
    /// does a line with fewer than five fields.
    /// </summary>
    static Item[] People (string[][] people, string list) {
        return people.Where (f => f[0] == list)
            .Select (f => new Item (f[1], int.Parse (f[3]), f[4] == "" ? null : new Texture { name = f[4] }) { BirthDate = f[2] })
            .ToArray ();
    }

    static Transform Point (string name, float x, float y) {
        Transform point = new GameObject (name).transform;
        point.position = new Vector3 (x, y, 0);
        return point;
    }

    /// <summary>
    /// Registers the button under its name. A later button with the same name replaces the entry.
    /// </summary>
    Button AddButton (string name, GameObject panel) {
        GameObject obj = new GameObject (name);
        Button button = obj.AddComponent<Button> ();
        button.image = obj.AddComponent<Image> ();
        Buttons[name] = (button, panel);
        return button;
    }

    // A button for each Button field of the behaviour, named after the field.
    void AddButtons (MonoBehaviour behaviour, GameObject panel) {
        // GetFields returns only public fields, and the filter keeps those whose type is exactly
        // Button.
        foreach (FieldInfo field in behaviour.GetType ().GetFields ().Where (f => f.FieldType == typeof (Button)))
            field.SetValue (behaviour, AddButton (field.Name, panel));
    }

    /// <summary>
    /// Returns false for an unknown name, for a panel that is inactive or has an active layer above
    /// it, and for a hidden or non-interactable button. Only otherwise are the listeners invoked.
    /// </summary>
    public bool Press (string name) {
        if (!Buttons.TryGetValue (name, out (Button button, GameObject panel) entry))
            return false;
        bool shown = entry.panel == null ||
            entry.panel.activeSelf && !layers.Skip (Array.IndexOf (layers, entry.panel) + 1).Any (layer => layer.activeSelf);
        if (!shown || !entry.button.gameObject.activeSelf || !entry.button.interactable)
            return false;
        entry.button.onClick.Invoke ();
        return true;
    }

    // The mouse held at x, halfway up the side menu's markers, for a frame.
    static void Hold (float x) {
        Input.MouseHeld = true;
        Input.mousePosition = new Vector3 (x, 5, 0);
        Engine.Frame (FRAME);
    }

    /// <summary>
    /// The frame count is seconds/FRAME rounded: 1 s gives 60 frames, 0.01 s gives 1, and 0 or a
    /// negative time gives none.
    /// </summary>
    public void Run (float seconds) {
        for (int i = 0; i < Math.Round (seconds / FRAME); i++)
            Engine.Frame (FRAME);
    }

    public string Status () {
        return "state: " + Singleton<GameManager>.Instance.GameState + " score: " + Play.TextScore.text;
    }

    /// <summary>A typed command (README.md), then one second of frames; returns the state.</summary>
    public string Command (string line) {
        // Only the first space separates the verb from its argument. A failed parse leaves amount
        // at 0, so wait with no number adds no frames. InvariantCulture means 0.3 is read with a
        // dot.
        string[] words = line.Trim ().Split (' ', 2);
        string arg = words.Length > 1 ? words[1].Trim () : "";
        float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float amount);
        switch (words[0]) {
            case "press":
                if (!Press (arg))
                    return "cannot press " + arg;
                break;
            case "back":
                // Only sets the key. The frames played by Run(1) below pick it up.
                Input.KeyPressed = KeyCode.Escape;
                break;
            case "swipe":
                // Two held frames, at x 5 and then at 5+DX, followed by a release handled in the
                // next second. For example, swipe -3 moves the mouse from 5 to 2.
                Hold (5);
                Hold (5 + amount);
                Input.MouseReleased = true;
                break;
            case "wait":
                Run (amount);
                break;
            default:
                return "commands: press NAME, back, swipe DX, wait SECONDS";
        }
        // Every accepted command is followed by 60 frames before the state is read. A refused
        // press or an unknown verb returns earlier and runs none.
        Run (1);
        return Status ();
    }
}
