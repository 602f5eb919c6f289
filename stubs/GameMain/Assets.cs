// Stand-in for the game's assets, which are not available here: asset bundles of blank sprites, silent sounds
// and creature prefabs; Resources "LightModel/..." prefabs for every LightModel row, "OurCompanyAds" and a blank
// "Font/<language>_0" for every language.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameMainScene
{
    static readonly string[] BGMNames = { "BGM_Title", "BGM_MiniGame", "BGM_Shop_1", "BGM_Event", "BGM_Slot" };
    static readonly string[] SENames =
    {
        "SE_Page", "SE_CreatureTap", "SE_GameClear", "SE_GameLose", "SE_Start", "SE_Countdown", "SE_End", "SE_Bike",
        "SE_PanelButton", "SE_GomiOk", "SE_GomiMiss", "SE_Balloon", "SE_RendaButton", "SE_Light_MAX", "SE_Camera", "SE_Jump",
    };

    /// <summary>Row ids 1.. of a CSV table (row index = id).</summary>
    static IEnumerable<int> Ids(string table) => Enumerable.Range(1, CSVLoad.CSVData[table].GetRowCount() - 1);

    static void Assets()
    {
        AssetBundle.Register(AssetBundleManager.AssetBundleName[0], Ids("BackGround").Select(id => Sprite("BG_" + id)));
        AssetBundle.Register(AssetBundleManager.AssetBundleName[1],
            Ids("Creature").SelectMany(no => new UnityEngine.Object[] { Sprite("Creature_" + no), CreaturePrefab(no) }));
        AssetBundle.Register(AssetBundleManager.AssetBundleName[2],
            BGMNames.Concat(GameStatusData.HomeBGMList).Distinct().Select(n => new AudioClip { name = n, length = 60f }));
        AssetBundle.Register(AssetBundleManager.AssetBundleName[3],
            SENames.Concat(System.Enum.GetNames(typeof(ButtonSystem.eButtonSE))).Distinct().Select(n => new AudioClip { name = n, length = 0.5f }));

        foreach (var id in Ids("LightModel"))
        {
            var row = CSVLoad.CSVData["LightModel"].GetNoData(id);
            foreach (var column in new[] { 2, 4, 5 })
                if (Resources.Load<GameObject>("LightModel/" + row[column]) == null)
                    Resources.Add("LightModel/" + row[column], LightModel(row[column], column == 4));
        }
        Resources.Add("OurCompanyAds", OurCompanyAds());
        foreach (var language in System.Enum.GetNames(typeof(LocalizeLoad.eLanguage)))
            Resources.Add("Font/" + language + "_0", new Font { name = language + "_0" });
    }

    /// <summary>A light model: MainObject with its renderers, motions and fever effect; the select and picture-book
    /// model (column 4) is also a button, which those screens wire.</summary>
    static GameObject LightModel(string name, bool button) => Prefab(name, root =>
    {
        var model = root.AddComponent<MainObject>();
        if (button) root.AddComponent<ButtonSystem>();
        model.GradationImage = Child<Image>("GradationImage", root.transform); // the first child: LightSelect_UI colours it
        root.AddComponent<MotionSetting>().bPlayOnAwake = false;
        model.MainMotion = root.GetComponent<MotionSetting>();
        model.ModelMain = Obj("ModelMain", root.transform);
        model.ModelMain.AddComponent<MotionSetting>().bPlayOnAwake = false;
        model.MainSpriteRenderer = Child<SpriteRenderer>("Main", model.ModelMain.transform);
        model.GradationSpriteRenderer = Child<SpriteRenderer>("Gradation", model.ModelMain.transform);
        model.FaceSpriteRenderer = Child<SpriteRenderer>("Face", model.ModelMain.transform);
        model.LightEffect = Child<SpriteRenderer>("LightEffect", root.transform);
        model.LightEffect.gameObject.AddComponent<MotionSetting>().bPlayOnAwake = false;
        model.FeverObj = Obj("Fever", root.transform, false);
        Child<SpriteRenderer>("FeverLight", model.FeverObj.transform);
        model.FaceList = Sprites(name + "_Face", 6);
    });

    /// <summary>A creature, inactive until SwarmManager places it: GetSwarm with the move type of its CSV row, a tap
    /// button, and a position motion from where it is put (NowPoint) that SwarmManager aims at its place; moves in
    /// steps (Crawl, Jump, SwimJump) are stop/go pairs, Rolling also turns.</summary>
    static GameObject CreaturePrefab(int no) => Prefab("CreaturePrefab_" + no, root =>
    {
        var swarm = root.AddComponent<GetSwarm>();
        swarm.moveType = System.Enum.Parse<GetSwarm.eMoveType>(CSVLoad.CSVData["Creature"].GetNoData(no)[6]);
        var motion = root.AddComponent<MotionSetting>();
        int steps = swarm.moveType is GetSwarm.eMoveType.Crawl or GetSwarm.eMoveType.Jump or GetSwarm.eMoveType.SwimJump ? 4 : 1;
        for (int i = 0; i < steps; i++) motion.PosMotionDataList.Add(PosMotion(Vector3.zero, Vector3.zero, 2f / steps));
        foreach (var data in motion.PosMotionDataList)
            data.PointType[(int)MotionData.ePoint.Start] = data.PointType[(int)MotionData.ePoint.Point1] = MotionData.ePointType.NowPoint;
        if (swarm.moveType == GetSwarm.eMoveType.Rolling)
        {
            var turn = PosMotion(Vector3.zero, Vector3.zero, 2f);
            turn.type = MotionData.eType.Angle;
            motion.AngleMotionDataList.Add(turn);
        }
        Child<SpriteRenderer>("Sprite", root.transform).sprite = Sprite("Creature_" + no);
        swarm.ChildMotion = root.transform.Find("Sprite").gameObject.AddComponent<MotionSetting>();
        root.AddComponent<ButtonSystem>().Event.AddPersistentListener(swarm, nameof(GetSwarm.GetButton));
        root.SetActive(false);
    });

    /// <summary>A linear position motion from one point to another over some seconds.</summary>
    static MotionData PosMotion(Vector3 from, Vector3 to, float seconds)
    {
        var data = new MotionData { type = MotionData.eType.Pos, motionType = MotionData.eMotionType.Linear };
        data.Point[(int)MotionData.ePoint.Start] = from;
        data.Point[(int)MotionData.ePoint.Point1] = from;
        data.Point[(int)MotionData.ePoint.Point2] = to;
        data.Point[(int)MotionData.ePoint.End] = to;
        data.Time[(int)MotionData.eTime.Time] = seconds;
        return data;
    }

    /// <summary>The other-game ad shown at home: "Ads" (banner, GooglePlay badge) and "Close".</summary>
    static GameObject OurCompanyAds() => Prefab("OurCompanyAds", root =>
    {
        var ads = Button("Ads", root.transform, null, null);
        ads.gameObject.AddComponent<RawImage>();
        ads.gameObject.SetActive(false);
        var badge = UI("GooglePlay", ads.transform, false);
        badge.AddComponent<Image>();
        badge.AddComponent<SpriteChange>().SpriteList = Sprites("GooglePlay", 8);
        Button("Close", root.transform, null, null).gameObject.SetActive(false);
    });
}
