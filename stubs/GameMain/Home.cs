// Stand-in for the Unity scene "Game_Main": the home screen (Main and Main_UI prefabs) and its pop-ups
// (login bonus, event message, event status).
using UnityEngine;
using UnityEngine.UI;
using SwarmType = SwarmManager.eSwarmType;

public static partial class GameMainScene
{
    /// <summary>Where creatures are placed: x, y and the kind of place.</summary>
    static readonly (float x, float y, SwarmType type)[] SwarmPlaces =
    {
        (-3, -4, SwarmType.Land), (-1, -4.5f, SwarmType.Land), (1, -4.5f, SwarmType.Land), (3, -4, SwarmType.Land),
        (-2.5f, 3, SwarmType.Fly), (2.5f, 3, SwarmType.Fly), (-1.5f, 6, SwarmType.Up), (1.5f, 6, SwarmType.Up),
    };

    static GameObject HomeGame() => Prefab("Main", root =>
    {
        var main = root.AddComponent<Main>();
        main.BG = Child<SpriteRenderer>("BG", root.transform);
        main.BrightnessMat = Child<SpriteRenderer>("Brightness", root.transform);
        main.WaterEffect = Obj("WaterEffect", root.transform, false);
        var swarm = Obj("Swarm", root.transform);
        main.swarmManager = swarm.AddComponent<SwarmManager>();
        main.swarmManager.main = main;
        swarm.AddComponent<AdsCreature>();
        foreach (var (x, y, type) in SwarmPlaces)
        {
            var place = Obj(type + "Pos", swarm.transform);
            place.transform.localPosition = new Vector3(x, y, 0);
            main.swarmManager.SwarmLandPosList.Add(new SwarmManager.SwarmPosData { pos = place.transform, PosType = type });
        }
    });

    static GameObject HomeUI() => Prefab("Main_UI", root =>
    {
        var ui = root.AddComponent<Main_UI>();
        var move = root.AddComponent<StateMoveButton>();
        root.AddComponent<CanvasScaler>();
        var shot = root.AddComponent<ScreenShot>();
        shot.ArCam = Child<Camera>("ArCam", root.transform);
        shot.ArCam.enabled = false;

        ui.batteryManager = Obj("Battery", root.transform).AddComponent<BatteryManager>();
        ui.CoinText = Label("Coin", root.transform);
        Button("Camera", root.transform, shot, nameof(ScreenShot.CaptchaScreen), null, 1);
        Button("Menu", root.transform, move, nameof(StateMoveButton.MenuStateMove), null, 2);
        Button("MiniGame", root.transform, move, nameof(StateMoveButton.MiniGameSelectStateMove), null, 3);
        Button("Shop", root.transform, move, nameof(StateMoveButton.ShopStateMove));
        Button("CoinAd", root.transform, ui, nameof(Main_UI.CoinAdButton));

        Button("Book", root.transform, ui, nameof(Main_UI.BookButton));
        ui.BookObj = UI("BookObj", root.transform);
        ui.BookObj.AddComponent<MotionSetting>().bPlayOnAwake = false;
        ui.BookObj.AddComponent<MotionSetting>().bPlayOnAwake = false;
        ui.MenuTab = UI("MenuTab", root.transform).GetComponent<RectTransform>();
        Button("PictureMenu", ui.MenuTab, move, nameof(StateMoveButton.PictureMenuStateMove));
        Button("CreaturePicture", ui.MenuTab, move, nameof(StateMoveButton.CreaturePictureStateMove));
        Button("LightPicture", ui.MenuTab, move, nameof(StateMoveButton.LightPictureStateMove));

        ui.FeverObj = UI("FeverObj", root.transform, false);
        ui.FeverTimeText = Label("FeverTime", ui.FeverObj.transform);
        ui.FeverButtonObj = Button("FeverAd", root.transform, ui, nameof(Main_UI.FeverAdButton)).gameObject;
        ui.FeverButtonObj.SetActive(false);

        ui.NoticeObj = UI("NoticeObj", root.transform, false);
        ui.NewsContent = UI("NewsContent", ui.NoticeObj.transform).transform;
        ui.NewsObj = UI("News", ui.NoticeObj.transform, false);
        Label("Title", ui.NewsObj.transform);
        Label("Text", ui.NewsObj.transform);
        Button("NoticeClose", ui.NoticeObj.transform, ui, nameof(Main_UI.NoticeClose));

        ui.DayAndNightIcon = UI("DayAndNightIcon", root.transform).transform;
        ui.DayAndNight = Child<Image>("DayAndNight", root.transform).gameObject.AddComponent<SpriteChange>();
        ui.DayAndNight.SpriteList = Sprites("DayAndNight", 2);
    });

    static GameObject LogInBonusPrefab() => Prefab("LogInBonus", root => root.AddComponent<LogInBonus>());

    static GameObject EventMessagePrefab() => Prefab("EventMessage", root =>
    {
        var message = root.AddComponent<EventMessage>();
        message.InSessionObj = UI("InSessionObj", root.transform, false);
        message.OverviewObj = UI("OverviewObj", root.transform, false);
        Button("OverviewClose", message.OverviewObj.transform, message, nameof(EventMessage.OverviewClose));
        Button("RewardCheckOpen", message.OverviewObj.transform, message, nameof(EventMessage.RewardCheckOpen));
        message.RewardCheckObj = UI("RewardCheckObj", root.transform, false);
        Button("RewardCheckClose", message.RewardCheckObj.transform, message, nameof(EventMessage.RewardCheckClose));
        message.SelectTeamObj = UI("SelectTeamObj", root.transform, false);
        Button("Left", message.SelectTeamObj.transform, message, nameof(EventMessage.LeftSelectButton));
        Button("Right", message.SelectTeamObj.transform, message, nameof(EventMessage.RightSelectButton));
    });

    static GameObject EventStatusPrefab() => Prefab("EventStatus", root =>
    {
        var status = root.AddComponent<EventStatus>();
        foreach (var handler in new[] { nameof(EventStatus.RewardCheckOpen), nameof(EventStatus.RewardCheckClose), nameof(EventStatus.OverviewOpen),
            nameof(EventStatus.OverviewClose), nameof(EventStatus.EventResultOpen), nameof(EventStatus.EventResultClose), nameof(EventStatus.Close) })
            Button(handler, root.transform, status, handler);
    });
}
