// Stand-in for the Unity scene "Game_Main": the home screen (Main and Main_UI prefabs) and its pop-ups
// (login bonus with its slot, event message, event status).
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
        foreach (var (x, y, type) in SwarmPlaces)
        {
            var place = Obj(type + "Pos", swarm.transform);
            place.transform.localPosition = new Vector3(x, y, 0);
            main.swarmManager.SwarmLandPosList.Add(new SwarmManager.SwarmPosData { pos = place.transform, PosType = type });
        }
        var ads = swarm.AddComponent<AdsCreature>();
        ads.AdsObj = Button("Pigeon", swarm.transform, ads, nameof(AdsCreature.AdsButton)).gameObject;
        ads.AdsObj.transform.localPosition = new Vector3(4, 1, 0);
        ads.AdsObj.SetActive(false);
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
        ui.batteryManager.BatteryTimeText = Label("BatteryTime", ui.batteryManager.transform);
        ui.batteryManager.BatteryGauge = Child<Image>("BatteryGauge", ui.batteryManager.transform);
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

    /// <summary>The login bonus: the list of days (a day template with Day, Reward, Check) and the slot with three reels.</summary>
    static GameObject LogInBonusPrefab() => Prefab("LogInBonus", root =>
    {
        var bonus = root.AddComponent<LogInBonus>();
        bonus.BonusObj = UI("BonusObj", root.transform, false);
        bonus.BonusContent = UI("BonusContent", bonus.BonusObj.transform).transform;
        bonus.DayObj = UI("DayObj", bonus.BonusObj.transform, false);
        Label("Day", bonus.DayObj.transform);
        Label("Reward", bonus.DayObj.transform);
        Label("Check", bonus.DayObj.transform, "★");
        Button("BonusClose", bonus.BonusObj.transform, bonus, nameof(LogInBonus.BonusClose));

        var slot = bonus.slotManager = UI("Slot", root.transform, false).AddComponent<SlotManager>();
        var reels = new[] { slot.LeftSlot = UI("LeftSlot", slot.transform), slot.CenterSlot = UI("CenterSlot", slot.transform), slot.RightSlot = UI("RightSlot", slot.transform) };
        for (int i = 0; i < reels.Length; i++)
        {
            for (int id = 1; id < GameStatusData.SlotCoin.Length; id++)
                Child<Image>(id.ToString(), reels[i].transform).sprite = Sprite("Slot_" + id);
            Button("Stop" + i, slot.transform, slot, nameof(SlotManager.SlotStopButton), i);
        }
        slot.StartObj = UI("StartObj", slot.transform, false);
        Button("SlotStart", slot.StartObj.transform, slot, nameof(SlotManager.SlotStart));
        slot.ResultObj = UI("ResultObj", slot.transform, false);
        slot.ResultText = Label("Result", slot.ResultObj.transform);
        Button("SlotEnd", slot.ResultObj.transform, slot, nameof(SlotManager.SlotEnd));
    });

    static readonly string[] RewardFields = { "collect_win_coinText", "collect_lose_coinText", "game_win_coinText", "game_lose_coinText", "RewardCheck_MinigameText" };
    static readonly string[] OverviewFields = { "OverviewPeriod", "OverviewMiniGame", "OverviewText" };

    /// <summary>Labels for the owner's Text fields of those names, under parent.</summary>
    static void Labels(MonoBehaviour owner, Transform parent, params string[] fields)
    {
        foreach (var field in fields) owner.GetType().GetField(field).SetValue(owner, Label(field, parent));
    }

    /// <summary>A hidden panel of an event pop-up: labels for the owner's fields and its close button.</summary>
    static GameObject EventPanel(MonoBehaviour owner, string name, string close, string[] fields)
    {
        var panel = UI(name, owner.transform, false);
        Labels(owner, panel.transform, fields);
        Button(close, panel.transform, owner, close);
        return panel;
    }

    static GameObject EventMessagePrefab() => Prefab("EventMessage", root =>
    {
        var message = root.AddComponent<EventMessage>();
        message.InSessionObj = UI("InSessionObj", root.transform, false);
        message.OverviewObj = EventPanel(message, "OverviewObj", nameof(EventMessage.OverviewClose), OverviewFields);
        Button("RewardCheckOpen", message.OverviewObj.transform, message, nameof(EventMessage.RewardCheckOpen));
        message.RewardCheckObj = EventPanel(message, "RewardCheckObj", nameof(EventMessage.RewardCheckClose), RewardFields);
        var select = message.SelectTeamObj = UI("SelectTeamObj", root.transform, false);
        message.LeftTeamText = Label("LeftTeam", select.transform);
        message.RightTeamText = Label("RightTeam", select.transform);
        message.LeftTeamButtonText = Label("Text", Button("Left", select.transform, message, nameof(EventMessage.LeftSelectButton)).transform);
        message.RightTeamButtonText = Label("Text", Button("Right", select.transform, message, nameof(EventMessage.RightSelectButton)).transform);
    });

    /// <summary>The event status: the two teams' counts, the reward and overview panels, the result panel and "Close".</summary>
    static GameObject EventStatusPrefab() => Prefab("EventStatus", root =>
    {
        var status = root.AddComponent<EventStatus>();
        Labels(status, root.transform, "TitleText", "PeriodText", "MyTeamText", "LeftTeamText", "RightTeamText", "LeftCnt1Text", "RightCnt1Text", "LeftCnt2Text", "RightCnt2Text", "MiniGameTitleText");
        status.RewardButton = Button("RewardCheckOpen", root.transform, status, nameof(EventStatus.RewardCheckOpen)).gameObject;
        status.QuestionButton = Button("OverviewOpen", root.transform, status, nameof(EventStatus.OverviewOpen)).gameObject;
        status.CloseButton = Button("Close", root.transform, null, null);
        status.ResultWinColor = Color.red;
        status.ResultLoseColor = new Color(0.3f, 0.4f, 1f);
        status.RewardCheckObj = EventPanel(status, "RewardCheckObj", nameof(EventStatus.RewardCheckClose), RewardFields);
        status.OverviewObj = EventPanel(status, "OverviewObj", nameof(EventStatus.OverviewClose), OverviewFields);
        status.EventResultObj = EventPanel(status, "EventResultObj", nameof(EventStatus.EventResultClose),
            new[] { "ResultMyTeam1", "ResultMyTeam2", "ResultCnt1", "ResultCnt2", "ResultCnt2Title", "ResultCoin" });
    });
}
