// Stand-in for the Unity scene "Game_Main" and the game's assets, which are not available here.
// It builds the scene's objects as the scene file would (components, wired fields and buttons),
// one prefab per game state, and placeholder assets (blank sprites, silent sounds) by the names the code asks for.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using State = GameStateManager.eGameState;

public static partial class GameMainScene
{
    /// <summary>The states a menu keeps the home screen alive under (GameStateManager's NotFade list).</summary>
    static readonly State[] OverHome = { State.Menu, State.BGSelect, State.LightSelect, State.Item, State.Configuration, State.Other, State.PictureMenu, State.Notice };

    /// <summary>Every tutorial button id: boxes that must answer at any step of the tutorial.</summary>
    static readonly int[] AllTutorialIds = { 0, 1, 2, 3, 4, 5 };

    [RuntimeInitializeOnLoadMethod]
    static void Register() => Player.RegisterScene("Game_Main", Build);

    static void Build()
    {
        CSVLoad.CSVAllLoad();
        Assets();

        new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);

        var gsmObj = new GameObject("GameStateManager");
        var gsm = gsmObj.AddComponent<GameStateManager>();
        gsm.startup = gsmObj.AddComponent<StartUp>();
        gsm.closeup = gsmObj.AddComponent<CloseUp>();
        var user = gsmObj.AddComponent<UserManager>();
        gsmObj.AddComponent<TimeManager>();
        gsmObj.AddComponent<ApplicationPause>();
        gsmObj.AddComponent<StateMoveButton>();
        gsm.TutorialPrefab = Tutorial();
        user.LogInBonusPrefab = LogInBonusPrefab();
        user.EventMessagePrefab = EventMessagePrefab();
        user.EventStatusPrefab = EventStatusPrefab();

        var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.AttachBGMSource = Child<AudioSource>("BGM", audio.transform);
        audio.AttachSESource = Child<AudioSource>("SE", audio.transform);
        audio.AttachSESource.loop = false;

        Messages();

        var connecting = new GameObject("ConnectingManager").AddComponent<ConnectingManager>();
        connecting.ConnectingObj = Label("Connecting", connecting.transform, "通信中…").gameObject;
        connecting.LoadViewObj = UI("LoadView", connecting.transform);

        new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();

        var transition = new GameObject("TransitionManager");
        Child<Image>("Fade", transition.transform).color = new Color(0, 0, 0, 0);
        transition.AddComponent<TransitionManager>();

        new GameObject("CoinGetEffect").AddComponent<CoinGetEffect>();
        new GameObject("MovieRewardManager").AddComponent<MovieRewardManager>();
        new GameObject("MovieInterstitialManager").AddComponent<MovieInterstitialManager>();
        DebugObjects();

        foreach (State state in Enum.GetValues(typeof(State)))
        {
            if (state == State.Non) continue;
            var (game, ui, alive) = StatePrefabs(state);
            if (game) gsm.GameStateList.Add(new GameStateManager.GameState { MyState = new[] { state }.Concat(alive).ToList(), MyObjectPrefab = game });
            if (ui) gsm.GameUIList.Add(new GameStateManager.GameUI { MyState = new[] { state }.Concat(alive).ToList(), UIPrefab = ui });
        }
    }

    /// <summary>One state's prefabs: the game object, the UI, and the other states it stays alive in.</summary>
    static (GameObject game, GameObject ui, State[] alive) StatePrefabs(State state)
    {
        switch (state)
        {
            case State.Title: return (null, TitleUI(), new State[0]);
            case State.Main: return (HomeGame(), HomeUI(), OverHome);
            default: return AreaPrefabs(state);
        }
    }

    // ---- the message box (MessageManager) ----

    static void Messages()
    {
        var manager = new GameObject("MessageManager").AddComponent<MessageManager>();
        var box = UI("MessageObj", manager.transform);
        manager.MessageObj = box;
        manager.TitleText = Label("Title", box.transform);
        manager.MessageText = Label("Message", box.transform);
        manager.OKButtonObj = Button("OK", box.transform, manager, nameof(MessageManager.OKButton), null, AllTutorialIds).gameObject;
        manager.YESNOButtonObj = UI("YESNO", box.transform);
        Button("YES", manager.YESNOButtonObj.transform, manager, nameof(MessageManager.YESButton), null, AllTutorialIds);
        Button("NO", manager.YESNOButtonObj.transform, manager, nameof(MessageManager.NOButton), null, AllTutorialIds);
    }

    static GameObject Tutorial() => Prefab("Tutorial", root =>
    {
        var tutorial = root.AddComponent<TutorialManager>();
        tutorial.TutorialObj = UI("TutorialObj", root.transform, false);
        tutorial.MessageText = Label("Message", tutorial.TutorialObj.transform);
        tutorial.NextButtonObj = Button("Next", tutorial.TutorialObj.transform, tutorial, nameof(TutorialManager.NextButton), null, 0, 5).gameObject;
    });

    // ---- for the host (the example, tests): buttons on the screen, as a finger finds them ----

    /// <summary>The button on the screen wired to componentType.method (with that argument, when given).</summary>
    public static ButtonSystem FindButton(string componentType, string method, string argument = null) =>
        Player.FindAll<ButtonSystem>().FirstOrDefault(b => b.Event.Calls.Any(c =>
            c.target != null && c.target.GetType().Name == componentType && c.method == method
            && (argument == null || Convert.ToString(c.argument, System.Globalization.CultureInfo.InvariantCulture) == argument)));

    /// <summary>The button on the screen with that object name (buttons the game wires at run time).</summary>
    public static ButtonSystem FindButtonNamed(string name) =>
        Player.FindAll<ButtonSystem>().FirstOrDefault(b => b.name == name || b.name == name + "(Clone)");

    // ---- helpers: what the scene file and the prefabs hold ----

    /// <summary>A prefab asset: built once, never alive itself; the game instantiates it.</summary>
    static GameObject Prefab(string name, Action<GameObject> build)
    {
        var root = new GameObject(name, typeof(RectTransform));
        Player.MarkAsset(root);
        build(root);
        return root;
    }

    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static GameObject UI(string name, Transform parent, bool active = true)
    {
        var go = Obj(name, parent, active);
        go.AddComponent<RectTransform>();
        return go;
    }

    static T Child<T>(string name, Transform parent, bool active = true) where T : Component
    {
        var go = typeof(Graphic).IsAssignableFrom(typeof(T)) ? UI(name, parent, active) : Obj(name, parent, active);
        return go.AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Child<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A button (Image + ButtonSystem) wired to target.method(argument), pressable in the given tutorial steps.</summary>
    static ButtonSystem Button(string name, Transform parent, UnityEngine.Object target, string method, object argument = null, params int[] tutorialIds)
    {
        var button = UI(name, parent);
        button.AddComponent<Image>();
        var system = button.AddComponent<ButtonSystem>();
        if (target) system.Event.AddPersistentListener(target, method, argument);
        system.id.AddRange(tutorialIds);
        return system;
    }

    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    /// <summary>A blank placeholder sprite by name (missing art).</summary>
    static Sprite Sprite(string name)
    {
        if (!sprites.TryGetValue(name, out var sprite) || !sprite) sprites[name] = sprite = new Sprite { name = name };
        return sprite;
    }

    static List<Sprite> Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => Sprite(name + "_" + i)).ToList();
}
