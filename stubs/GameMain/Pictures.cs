// Stand-in for the Unity scene "Game_Main": the photo screen and the picture books.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using State = GameStateManager.eGameState;

public static partial class GameMainScene
{
    const int FrameCount = 4;

    static (GameObject game, GameObject ui, State[] alive) PictureArea(State state)
    {
        switch (state)
        {
            case State.Photo: return (null, PhotoUI(), new State[0]);
            case State.PictureMenu: return (null, PictureMenuUI(), new State[0]);
            case State.CreaturePicture: return (null, CreaturePictureUI(), new State[0]);
            default: return (null, LightPictureUI(), new State[0]);
        }
    }

    /// <summary>The photo: the shot in frames chosen with a ScrollSnapRect, the framed shot taken by ScreenShot
    /// (its camera, CanvasScaler and Fade on the root), then save, share, back or home; all of it answers the
    /// tutorial's photo step (id 1).</summary>
    static GameObject PhotoUI()
    {
        var root = Screen<Photo_UI>(State.Photo, typeof(CanvasScaler));
        var ui = root.GetComponent<Photo_UI>();
        var move = root.GetComponent<StateMoveButton>();
        ui.BG = Child<Image>("BG", root.transform);
        ui.shotObj = root.AddComponent<ScreenShot>();
        ui.shotObj.ArCam = Child<Camera>("ArCam", root.transform);
        ui.shotObj.ArCam.enabled = false;
        ui.shotObj.Fade = Child<Image>("Fade", root.transform, false).gameObject;
        for (int i = 0; i < FrameCount; i++)
        {
            ui.FrameList.Add(UI("Frame" + i, root.transform, false));
            Child<RawImage>("SS", ui.FrameList[i].transform);
        }
        ui.LogImage = Child<Image>("Log", root.transform);
        ui.TitleLogLocalize = Sprites("TitleLog", 8).ToArray();

        ui.FrameSelectUI = UI("FrameSelectUI", root.transform);
        ui.scroll = UI("FrameScroll", ui.FrameSelectUI.transform).AddComponent<ScrollSnapRect>();
        ui.scroll.container = UI("Content", ui.scroll.transform).GetComponent<RectTransform>();
        for (int i = 0; i < FrameCount; i++)
        {
            ui.FrameSelectList.Add(UI("FrameSelect" + i, ui.scroll.container, false));
            ui.FrameSelectList[i].transform.localPosition = new Vector3(i * ui.scroll.pageWidth, 0, 0);
            Child<RawImage>("SS", ui.FrameSelectList[i].transform);
        }
        Button("Shoot", ui.FrameSelectUI.transform, ui, nameof(Photo_UI.SetScreenShot), null, 1);
        Button("Home", ui.FrameSelectUI.transform, move, nameof(StateMoveButton.MainStateMove), null, 1);

        ui.ShutterImage = Child<Image>("Shutter", root.transform, false);
        ui.ShutterSprite = Sprites("Shutter", 8).ToArray();
        ui.FrameShareUIBlackOut = Child<Image>("ShareBlackOut", root.transform, false).gameObject;
        ui.FrameShareUI = UI("FrameShareUI", root.transform, false);
        Button("Save", ui.FrameShareUI.transform, ui, nameof(Photo_UI.ScreenShotSave), null, 1);
        Button("Share", ui.FrameShareUI.transform, ui, nameof(Photo_UI.SNSButton), null, 1);
        Button("Back", ui.FrameShareUI.transform, ui, nameof(Photo_UI.SSShareSelectEnd), null, 1);
        Button("Home", ui.FrameShareUI.transform, move, nameof(StateMoveButton.MainStateMove), null, 1);
        return root;
    }

    /// <summary>The picture book menu over home: the two books and back home.</summary>
    static GameObject PictureMenuUI()
    {
        var root = Screen<PictureMenu_UI>(State.PictureMenu);
        var move = root.GetComponent<StateMoveButton>();
        Button("CreaturePicture", root.transform, move, nameof(StateMoveButton.CreaturePictureStateMove));
        Button("LightPicture", root.transform, move, nameof(StateMoveButton.LightPictureStateMove));
        Button("Close", root.transform, move, nameof(StateMoveButton.MainStateMove));
        return root;
    }

    /// <summary>The creature book: eight icons a page ("Image" button wired at run time, "No", "Name"), arrows,
    /// the view with as many motions on its image as the Creature table's column 7 asks for.</summary>
    static GameObject CreaturePictureUI()
    {
        var root = Screen<CreaturePicture_UI>(State.CreaturePicture);
        var ui = root.GetComponent<CreaturePicture_UI>();
        ui.Page1 = Label("Page1", root.transform);
        ui.Page2 = Label("Page2", root.transform);
        ui.PercentText = Label("Percent", root.transform);
        ui.QuestionSprite = Sprite("Question");
        for (int i = 0; i < 8; i++)
        {
            var slot = UI("Creature" + i, root.transform);
            Button("Image", slot.transform, null, null);
            Label("No", slot.transform);
            Label("Name", slot.transform);
            ui.CreatureList.Add(slot);
        }
        ui.LeftArrow = Button("LeftArrow", root.transform, ui, nameof(CreaturePicture_UI.LeftArrowButton)).gameObject;
        ui.RightArrow = Button("RightArrow", root.transform, ui, nameof(CreaturePicture_UI.RightArrowButton)).gameObject;
        Button("Home", root.transform, root.GetComponent<StateMoveButton>(), nameof(StateMoveButton.MainStateMove));

        ui.ViewBlackOut = Child<Image>("ViewBlackOut", root.transform, false).gameObject;
        ui.ViewObj = UI("ViewObj", root.transform, false);
        ui.ViewNoText = Label("ViewNo", ui.ViewObj.transform);
        ui.ViewNameText = Label("ViewName", ui.ViewObj.transform);
        ui.ViewRareText = Label("ViewRare", ui.ViewObj.transform);
        ui.ViewCoinText = Label("ViewCoin", ui.ViewObj.transform);
        ui.ViewLightText = Label("ViewLight", ui.ViewObj.transform);
        ui.ViewColorText = Label("ViewColor", ui.ViewObj.transform);
        ui.ViewCreatureImage = Button("ViewCreature", ui.ViewObj.transform, null, null).GetComponent<Image>();
        var at = new Vector3(-307, -109, 0);
        int motions = Ids("Creature").Max(no => int.Parse(CSVLoad.CSVData["Creature"].GetNoData(no)[7])) + 1;
        for (int i = 0; i < motions; i++)
        {
            var motion = ui.ViewCreatureImage.gameObject.AddComponent<MotionSetting>();
            motion.bPlayOnAwake = false;
            motion.PosMotionDataList.Add(PosMotion(at, at + new Vector3(0, 40 * (i + 1), 0), 0.5f));
        }
        Button("Back", ui.ViewObj.transform, ui, nameof(CreaturePicture_UI.PictureBackButton));
        return root;
    }

    /// <summary>The light book: two lights a page, each with its model positions, name, number, power,
    /// battery, seven colour buttons and the swap button.</summary>
    static GameObject LightPictureUI()
    {
        var root = Screen<LightPicture_UI>(State.LightPicture);
        var ui = root.GetComponent<LightPicture_UI>();
        ui.Page1 = Label("Page1", root.transform);
        ui.Page2 = Label("Page2", root.transform);
        for (int i = 0; i < 2; i++)
        {
            var side = (ui.LightParent[i] = UI("Light" + i, root.transform)).transform;
            ui.Light_Pos[i] = UI("Light_Pos", side);
            ui.SecondLight_Pos[i] = UI("SecondLight_Pos", side);
            ui.Light_Name[i] = Label("Name", side);
            ui.No[i] = Label("No", side);
            ui.PowerText[i] = Label("Power", side);
            ui.BatteryText[i] = Label("Battery", side);
            ui.Light_ColorList[i] = UI("ColorList", side).transform;
            for (int c = 0; c < GameStatusData.LightColor.Length; c++)
                Button("Color" + c, ui.Light_ColorList[i], ui, nameof(LightPicture_UI.ColorSelectButton), i + " " + c);
            Button("Swap", side, ui, nameof(LightPicture_UI.SecondLightButtons), i);
        }
        ui.ColorSprite = Sprites("Color", 8).ToArray();
        ui.LeftArrow = Button("LeftArrow", root.transform, ui, nameof(LightPicture_UI.LeftArrowButton)).gameObject;
        ui.RightArrow = Button("RightArrow", root.transform, ui, nameof(LightPicture_UI.RightArrowButton)).gameObject;
        Button("Home", root.transform, root.GetComponent<StateMoveButton>(), nameof(StateMoveButton.MainStateMove));
        return root;
    }
}
