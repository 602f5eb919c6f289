// Stand-in for the Unity scene "Game_Main": the menu and the screens it leads to (background and light choice,
// settings, other, title badges, notice, help), and the scene's Debug_UI panel and WebViewPos.
using System;
using UnityEngine;
using UnityEngine.UI;
using State = GameStateManager.eGameState;

public static partial class GameMainScene
{
    static (GameObject game, GameObject ui, State[] alive) MenuArea(State state)
    {
        switch (state)
        {
            case State.Menu: return (null, MenuUI(), new State[0]);
            case State.BGSelect: return (null, BGSelectUI(), new State[0]);
            case State.LightSelect: return (null, LightSelectUI(), new State[0]);
            case State.Configuration: return (null, ConfigurationUI(), new State[0]);
            case State.Other: return (null, OtherUI(), new State[0]);
            case State.TitleBadge: return (null, TitleBadgeUI(), new State[0]);
            case State.Notice: return (null, NoticeUI(), new State[0]);
            default: return (null, HelpUI(), new State[0]);
        }
    }

    /// <summary>A screen (Areas.cs) with its UI script and StateMoveButton at hand.</summary>
    static GameObject Screen<T>(State state, out T ui, out StateMoveButton move, params Type[] others) where T : Component
    {
        var root = Screen<T>(state, others);
        ui = root.GetComponent<T>();
        move = root.GetComponent<StateMoveButton>();
        return root;
    }

    /// <summary>A selection mark (hidden until the screen shows it).</summary>
    static GameObject Mark(string name, Transform parent)
    {
        var mark = UI(name, parent, false);
        Label("Mark", mark.transform, "✓");
        return mark;
    }

    /// <summary>The menu over home: a button to each screen, the outside links, back home (tutorial: background, then home).</summary>
    static GameObject MenuUI()
    {
        var root = Screen<Menu_UI>(State.Menu, out _, out var move);
        Button("BGSelect", root.transform, move, nameof(StateMoveButton.BGSelectStateMove), null, 2);
        foreach (var handler in new[] { nameof(StateMoveButton.LightSelectStateMove), nameof(StateMoveButton.ItemStateMove),
            nameof(StateMoveButton.ConfigurationStateMove), nameof(StateMoveButton.OtherStateMove), nameof(StateMoveButton.PictureMenuStateMove),
            nameof(StateMoveButton.TitleBadgeStateMove), nameof(StateMoveButton.NoticeStateMove), nameof(StateMoveButton.HelpStateMove) })
            Button(handler.Replace("StateMove", ""), root.transform, move, handler);
        Button("Copyright", root.transform, move, nameof(StateMoveButton.RightURLMove));
        Button("Notation", root.transform, move, nameof(StateMoveButton.NotationURLMove));
        Button("Back", root.transform, move, nameof(StateMoveButton.MainStateMove), null, 2, 3);
        return root;
    }

    /// <summary>Background choice: two owned backgrounds a page; closes into the menu.</summary>
    static GameObject BGSelectUI()
    {
        var root = Screen<BGSelect_UI>(State.BGSelect, out var ui, out var move);
        ui.Page = Label("Page", root.transform);
        ui.LeftArrow = Button("LeftArrow", root.transform, ui, nameof(BGSelect_UI.LeftArrowButton), null, 2).gameObject;
        ui.RightArrow = Button("RightArrow", root.transform, ui, nameof(BGSelect_UI.RightArrowButton), null, 2).gameObject;
        for (int i = 0; i < 2; i++)
        {
            ui.BG_Image_Button[i] = Button("BG" + i, root.transform, null, null, null, 2);
            ui.BG_Image[i] = ui.BG_Image_Button[i].GetComponent<Image>();
            ui.BG_Name[i] = Label("Name", ui.BG_Image[i].transform);
            ui.Select[i] = Mark("Select", ui.BG_Image[i].transform);
        }
        Button("Back", root.transform, move, nameof(StateMoveButton.MenuStateMove), null, 2);
        return root;
    }

    /// <summary>Light choice: two owned lights a page, each with its owned colours.</summary>
    static GameObject LightSelectUI()
    {
        var root = Screen<LightSelect_UI>(State.LightSelect, out var ui, out _);
        ui.Page = Label("Page", root.transform);
        ui.LeftArrow = Button("LeftArrow", root.transform, ui, nameof(LightSelect_UI.LeftArrowButton)).gameObject;
        ui.RightArrow = Button("RightArrow", root.transform, ui, nameof(LightSelect_UI.RightArrowButton)).gameObject;
        ui.ColorObj = Button("Color", root.transform, null, null).gameObject;
        ui.ColorObj.SetActive(false);
        ui.SelectObj = Mark("SelectColor", root.transform);
        for (int i = 0; i < 2; i++)
        {
            var slot = UI("Slot" + i, root.transform).transform;
            ui.Light_Pos[i] = UI("LightPos", slot);
            ui.Light_Name[i] = Label("Name", slot);
            ui.Select[i] = Mark("Select", slot);
            ui.Light_ColorList[i] = UI("Colors", slot).transform;
        }
        for (int c = 0; c < ui.ColorSprite.Length; c++) ui.ColorSprite[c] = Sprite("LightColor_" + c);
        Button("Back", root.transform, ui, nameof(LightSelect_UI.CloseButton));
        return root;
    }

    static readonly string[] LanguageButtons = { nameof(Configuration_UI.JapaneseButton), nameof(Configuration_UI.EnglishButton),
        nameof(Configuration_UI.SimplifiedCharactersButton), nameof(Configuration_UI.TraditionalChineseButton), nameof(Configuration_UI.HindiButton),
        nameof(Configuration_UI.KoreanButton), nameof(Configuration_UI.SpanishButton), nameof(Configuration_UI.ArabicButton) };

    /// <summary>Settings: volume sliders, push notification on/off, the eight languages (eLanguage order).</summary>
    static GameObject ConfigurationUI()
    {
        var root = Screen<Configuration_UI>(State.Configuration, out var ui, out _);
        ui.OnOffSprite = new[] { Sprite("On"), Sprite("Off") };
        ui.BGMSlider = VolumeSlider("BGMVolume", root.transform, ui, nameof(Configuration_UI.BGMVolumeChange));
        ui.SESlider = VolumeSlider("SEVolume", root.transform, ui, nameof(Configuration_UI.SEVolumeChange));
        ui.PushNotificationButton[0] = Button("PushOn", root.transform, ui, nameof(Configuration_UI.PushNotification), true).GetComponent<Image>();
        ui.PushNotificationButton[1] = Button("PushOff", root.transform, ui, nameof(Configuration_UI.PushNotification), false).GetComponent<Image>();
        for (int i = 0; i < LanguageButtons.Length; i++)
        {
            var image = Button(((LocalizeLoad.eLanguage)i).ToString(), root.transform, ui, LanguageButtons[i]).GetComponent<Image>();
            image.sprite = ui.OnOffSprite[1];
            ui.LocalizeButton.Add(image);
        }
        Button("Back", root.transform, ui, nameof(Configuration_UI.CloseButton));
        return root;
    }

    /// <summary>A volume slider: a finger can tap five spots of its track (name_0 .. name_100), wired to the handler of its change.</summary>
    static Slider VolumeSlider(string name, Transform parent, Configuration_UI ui, string handler)
    {
        var slider = Child<Slider>(name, parent);
        foreach (var percent in new[] { 0, 25, 50, 75, 100 })
        {
            var button = Button(name + "_" + percent, slider.transform, null, null);
            var spot = button.gameObject.AddComponent<SliderSpot>();
            spot.slider = slider;
            // Only the five values 0, 0.25, 0.5, 0.75 and 1 can be set (75 gives 0.75), whereas a
            // drag on Unity's Slider reaches any value between its minValue and maxValue; these
            // fit Unity's default 0..1 range.
            spot.value = percent / 100f;
            button.Event.AddPersistentListener(spot, nameof(SliderSpot.Touch));
            // The handler hangs on the spot's button, not on the slider's onValueChanged, so it
            // runs after every tap even when the value stays the same; Unity's Slider raises
            // onValueChanged only when its value changes.
            button.Event.AddPersistentListener(ui, handler);
        }
        return slider;
    }

    /// <summary>A finger on a slider (Unity's Slider follows a drag; here a tap on a spot of its track): sets the value there,
    /// then the handler wired to the change runs. A slider is no ButtonSystem: the tap ends the button event it started.</summary>
    public class SliderSpot : MonoBehaviour
    {
        public Slider slider;
        public float value;

        public void Touch()
        {
            slider.value = value;
            ButtonSystem.ButtonEventEnd();
        }
    }

    /// <summary>Other: account transfer (Inheriting), the home BGM choice and the SNS links, each a panel over the screen.</summary>
    static GameObject OtherUI()
    {
        var root = Screen<Other_UI>(State.Other, out var ui, out var move, typeof(Inheriting));
        var inheriting = root.GetComponent<Inheriting>();
        Button("Inheriting", root.transform, ui, nameof(Other_UI.InheritingMove));
        Button("BGM", root.transform, ui, nameof(Other_UI.BGMSelectMove));
        Button("SNS", root.transform, ui, nameof(Other_UI.SNSOpen));
        Button("Back", root.transform, move, nameof(StateMoveButton.MenuStateMove));

        ui.InheritingObj = UI("InheritingObj", root.transform, false);
        var panel = ui.InheritingObj.transform;
        ui.InheritingCautionText = Label("Caution", panel);
        inheriting.UserIdText = Label("UserId", panel);
        inheriting.PasswordText = Label("Password", panel);
        inheriting.UserIdInput = Child<InputField>("UserIdInput", panel);
        inheriting.PasswordInput = Child<InputField>("PasswordInput", panel);
        Button("Validate", panel, inheriting, nameof(Inheriting.InheritingValidate));
        Button("InheritingBack", panel, move, nameof(StateMoveButton.OtherStateMove));

        ui.BGMObj = UI("BGMObj", root.transform, false);
        ui.BGMListContent = UI("BGMList", ui.BGMObj.transform).transform;
        ui.BGMSelectObj = Button("BGMSelect", ui.BGMObj.transform, null, null).gameObject;
        Label("Text", ui.BGMSelectObj.transform);
        Child<Image>("PlayButton", ui.BGMSelectObj.transform);
        ui.BGMSelectObj.SetActive(false);
        ui.SelectSprite = new[] { Sprite("BGMSelect_On"), Sprite("BGMSelect_Off") };
        ui.PlaySprite = new[] { Sprite("BGMPlay_On"), Sprite("BGMPlay_Off") };
        Button("BGMChange", ui.BGMObj.transform, ui, nameof(Other_UI.BGMChangeButton));
        Button("BGMBack", ui.BGMObj.transform, ui, nameof(Other_UI.OtherBack));

        ui.SNSBlackOut = UI("SNSBlackOut", root.transform, false);
        ui.SNSObj = UI("SNSObj", root.transform, false);
        foreach (var handler in new[] { nameof(StateMoveButton.TwitterURLMove), nameof(StateMoveButton.FacebookURLMove),
            nameof(StateMoveButton.YoutubeURLMove), nameof(StateMoveButton.LINEURLMove), nameof(StateMoveButton.InstagramURLMove) })
            Button(handler.Replace("URLMove", ""), ui.SNSObj.transform, move, handler);
        Button("SNSClose", ui.SNSObj.transform, ui, nameof(Other_UI.SNSClose));
        return root;
    }

    /// <summary>Title badges: a row a badge (Name, Coin, Get); a full screen, so it closes home.</summary>
    static GameObject TitleBadgeUI()
    {
        var root = Screen<TitleBadge_UI>(State.TitleBadge, out var ui, out var move);
        ui.BadgeListContent = UI("BadgeList", root.transform).transform;
        ui.BadgeObj = UI("BadgeObj", root.transform, false);
        foreach (var name in new[] { "Name", "Coin", "Get" }) Label(name, ui.BadgeObj.transform);
        Button("Back", root.transform, move, nameof(StateMoveButton.MainStateMove));
        return root;
    }

    /// <summary>Notice: two other games' icons (RawImage buttons wired at run time to their store pages).</summary>
    static GameObject NoticeUI()
    {
        var root = Screen<Notice_UI>(State.Notice, out var ui, out var move);
        for (int i = 0; i < 2; i++)
        {
            var icon = UI("AppIcon" + i, root.transform);
            ui.AppliIconImage.Add(icon.AddComponent<RawImage>());
            icon.AddComponent<ButtonSystem>();
        }
        Button("Back", root.transform, move, nameof(StateMoveButton.MenuStateMove));
        return root;
    }

    /// <summary>Help: a title button and a content panel for each subject in a scroll view, the inquiry link; a full screen.</summary>
    static GameObject HelpUI()
    {
        var root = Screen<HelpManager>(State.Help, out var help, out var move);
        help.HelpScroll = Child<ScrollRect>("HelpScroll", root.transform, false);
        var content = UI("Content", help.HelpScroll.transform);
        help.ContentRect = content.GetComponent<RectTransform>();
        help.ContentRect.sizeDelta = new Vector2(1000, 2000);
        help._verticalLayoutGroup = content.AddComponent<VerticalLayoutGroup>();
        foreach (HelpManager.eHelpContent subject in Enum.GetValues(typeof(HelpManager.eHelpContent)))
        {
            if (subject == HelpManager.eHelpContent.Non) continue;
            var title = Button(subject + "Title", content.transform, help, nameof(HelpManager.ContentViewButton), (int)subject);
            title.transform.localPosition = new Vector3(0, -200 * (int)subject, 0);
            var panel = UI(subject + "Content", content.transform, false);
            Label("Text", panel.transform, subject.ToString());
            help.HelpContentList.Add(new HelpManager.HelpContent { content = subject, ContentObj = panel, TitleObj = title.gameObject });
        }
        Button("Inquiry", root.transform, help, nameof(HelpManager.InquiryButton));
        Button("Back", root.transform, move, nameof(StateMoveButton.MainStateMove));
        return root;
    }

    /// <summary>The scene's debug panel (a button for each Debug_UI handler) and the WebViewPos layout: a web view's area
    /// (Target, the screen) with markers under a header (Top) and above a footer (Bottom), and a Test rect.</summary>
    static void DebugObjects()
    {
        var debug = new GameObject("Debug", typeof(RectTransform)).AddComponent<Debug_UI>();
        foreach (var handler in new[] { nameof(Debug_UI.CoinGet), nameof(Debug_UI.InitDatele), nameof(Debug_UI.BatteryUp), nameof(Debug_UI.CoinUp), nameof(Debug_UI.DataReset) })
            Button(handler, debug.transform, debug, handler);
        foreach (var (handler, count) in new[] { (nameof(Debug_UI.PowerChange), 5), (nameof(Debug_UI.LightChange), 7), (nameof(Debug_UI.FaceChange), 6) })
            for (int i = 0; i < count; i++) Button(handler + i, debug.transform, debug, handler, i);

        var web = new GameObject("WebViewPos", typeof(RectTransform)).AddComponent<WebViewPos>();
        RectTransform Rect(string name, float x, float y, float width, float height)
        {
            var rect = UI(name, web.transform).GetComponent<RectTransform>();
            rect.localPosition = new Vector3(x, y, 0);
            rect.sizeDelta = new Vector2(width, height);
            return rect;
        }
        web.Target = Rect("WebView", 0, 0, 1080, 1920);
        web.Top = Rect("Top", 0, 760, 1080, 0);
        web.Bottom = Rect("Bottom", 0, -760, 1080, 0);
        web.Left = Rect("Left", -540, 0, 0, 1520);
        web.Right = Rect("Right", 540, 0, 0, 1520);
        web.Test = Rect("Test", 0, 0, 1080, 1920);
    }
}
