// Stand-in for the Unity scene "Game_Main": the mini game select screen and the five mini games
// (each a game prefab with its pieces and a UI prefab with MiniGameManager's score, start, end and result).
// Engine-type fields left unset (the bike's pedal, tyres, light and sound, the particle systems) get the scene's blank
// placeholders. What a finger touches is a UI object (RectTransform), so that the host's raycast finds it.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using State = GameStateManager.eGameState;

public static partial class GameMainScene
{
    static (GameObject game, GameObject ui, State[] alive) MiniGameArea(State state)
    {
        switch (state)
        {
            case State.MiniGame_1: return (Prefab("MiniGame_1", r => r.AddComponent<MiniGame_1>()), MiniGameUI(state, typeof(MiniGame_1_UI)), new State[0]);
            case State.MiniGame_2: return (Prefab("MiniGame_2", Panels), MiniGameUI(state, typeof(MiniGame_2_UI)), new State[0]);
            case State.MiniGame_3: return (Prefab("MiniGame_3", Rubbish), MiniGameUI(state, typeof(MiniGame_3_UI)), new State[0]);
            case State.MiniGame_4: return (Prefab("MiniGame_4", Cloth), MiniGameUI(state, typeof(MiniGame_4_UI)), new State[0]);
            case State.MiniGame_5: return (Prefab("MiniGame_5", RapidTap), MiniGameUI(state, typeof(MiniGame_5_UI)), new State[0]);
            default: return (null, MiniGameSelect(), new State[0]);
        }
    }

    /// <summary>The select screen: the light, the battery, the button templates MiniGameSelect_UI.Init clones, the event banner and the way home.</summary>
    static GameObject MiniGameSelect() => Prefab("MiniGameSelect_UI", root =>
    {
        var select = root.AddComponent<MiniGameSelect_UI>();
        var move = root.AddComponent<StateMoveButton>();
        select.LightPos = Obj("LightPos", root.transform).transform;
        select.battery = Obj("Battery", root.transform).AddComponent<BatteryManager>();
        select.MiniGameButtonParent = UI("MiniGameButtons", root.transform).transform;
        GameObject Template(string name)
        {
            var template = Button(name, root.transform, null, null).gameObject;
            Label("Text", template.transform);
            template.SetActive(false);
            return template;
        }
        select.MiniGameButton_Normal = Template("MiniGameButton_Normal");
        select.MiniGameButton_Event = Template("MiniGameButton_Event");
        select.EventStatusPrefab = EventStatusPrefab();
        select.EventButton = Button("EventBanner", root.transform, select, nameof(MiniGameSelect_UI.EventStatusOpen)).gameObject;
        select.EventButton.AddComponent<SpriteChange>().SpriteList = Sprites("EventBanner", 2);
        select.EventButton.SetActive(false);   // Init が出す
        select.EventBannerLeftName = Label("LeftName", select.EventButton.transform);
        select.EventBannerRightName = Label("RightName", select.EventButton.transform);
        Button("Home", root.transform, move, nameof(StateMoveButton.MainStateMove), null, 5);
    });

    /// <summary>A mini game's UI: score and time, the start animation (count, start, Play), the end animation (End),
    /// the result with its buttons (again, back to the select screen: both pressable in the tutorial's mini game).</summary>
    static GameObject MiniGameUI(State state, System.Type ui)
    {
        var root = Screen<MiniGameManager>(state, ui);
        var manager = root.GetComponent<MiniGameManager>();
        manager.ScoreUI = UI("ScoreUI", root.transform);
        manager.NowScoreText = Label("NowScore", manager.ScoreUI.transform);
        manager.ClearLineScoreText = Label("ClearLine", manager.ScoreUI.transform);
        manager.GameTimeText = Label("GameTime", manager.ScoreUI.transform);
        manager.GameTimeMotion = manager.GameTimeText.gameObject.AddComponent<MotionSetting>();

        manager.StartObj = UI("StartObj", root.transform, false);
        manager.StartObj.AddComponent<MotionSetting>().FunctionDataList.AddRange(new[]
        {
            FunctionMotion(manager, nameof(MiniGameManager.CountSE), 0), FunctionMotion(manager, nameof(MiniGameManager.CountSE), 1),
            FunctionMotion(manager, nameof(MiniGameManager.CountSE), 2), FunctionMotion(manager, nameof(MiniGameManager.StartSE), 3),
            FunctionMotion(manager, nameof(MiniGameManager.Play), 3),
        });
        manager.EndObj = UI("EndObj", root.transform, false);
        manager.EndObj.AddComponent<MotionSetting>().FunctionDataList.Add(FunctionMotion(manager, nameof(MiniGameManager.End), 1));
        manager.FailObj = UI("Fail", root.transform, false);
        manager.SuccessObj = UI("Success", root.transform, false);

        manager.ResultScoreObj = UI("Result", root.transform, false);
        var result = manager.ResultScoreObj.transform;
        manager.ResultNowScoreText = Label("NowScore", result);
        manager.ResultOldScoreText = Label("OldScore", result);
        manager.ResultHighScoreText = Label("HighScore", result);
        manager.ResultPlayCntText = Label("PlayCount", result);
        manager.AgainButton = Button("Again", result, manager, nameof(MiniGameManager.GameStart), null, 4).gameObject;
        Button("Back", result, root.GetComponent<StateMoveButton>(), nameof(StateMoveButton.MiniGameSelectStateMove), null, 4);
        return root;
    }

    /// <summary>A Function motion: target.name at the given second.</summary>
    static MotionData FunctionMotion(MonoBehaviour target, string name, float at)
    {
        var data = new MotionData { type = MotionData.eType.Function, FunctionTarget = target, FunctionName = name };
        data.Time[(int)MotionData.eTime.UpdateTime] = at;
        return data;
    }

    /// <summary>Game 2: nine panels; a tapped panel plays its motion and hides itself at the end.</summary>
    static void Panels(GameObject root)
    {
        var game = root.AddComponent<MiniGame_2>();
        for (int i = 0; i < 9; i++)
        {
            var panel = UI("Panel_" + i, root.transform, false).AddComponent<SpriteRenderer>();
            panel.transform.localPosition = new Vector3(i % 3 * 3 - 3, 3 - i / 3 * 3, 0);
            var motion = panel.gameObject.AddComponent<MotionSetting>();
            motion.bPlayOnAwake = false;
            motion.FunctionDataList.Add(FunctionMotion(motion, nameof(MotionSetting.ActiveFalse), 0.3f));
            Label("Mark", panel.transform, "●");   // 点いたパネル: 端末の例で見える印
            panel.gameObject.AddComponent<PointerTrigger>().PointerDown.AddPersistentListener(game, nameof(MiniGame_2.PanelTap), i);
            game.panel.Add(panel);
        }
    }

    /// <summary>Game 3: piece templates of both kinds; a piece falls in (motion), is dragged, and drifts back when let go in the middle (Endmotion).</summary>
    static void Rubbish(GameObject root)
    {
        var game = root.AddComponent<MiniGame_3>();
        for (int i = 0; i < 4; i++)
        {
            var type = (MiniGame_3_obj.GomiType)(i % 2);
            var piece = UI(type + "_" + i / 2, root.transform, false);
            piece.AddComponent<SpriteRenderer>();
            Label("Mark", piece.transform, type.ToString());
            var obj = piece.AddComponent<MiniGame_3_obj>();
            obj.manager = game;
            obj.type = type;
            obj.motion = piece.AddComponent<MotionSetting>();
            obj.motion.PosMotionDataList.Add(PosMotion(new Vector3(0, 7, 0), Vector3.zero, 1f));
            obj.Endmotion = piece.AddComponent<MotionSetting>();
            obj.Endmotion.bPlayOnAwake = false;
            var back = PosMotion(Vector3.zero, Vector3.zero, 0.5f);
            back.PointType[(int)MotionData.ePoint.Start] = MotionData.ePointType.NowPoint;
            obj.Endmotion.PosMotionDataList.Add(back);
            var trigger = piece.AddComponent<PointerTrigger>();
            trigger.Drag.AddPersistentListener(obj, nameof(MiniGame_3_obj.Drag));
            trigger.EndDrag.AddPersistentListener(obj, nameof(MiniGame_3_obj.DragEnd));
            (type == MiniGame_3_obj.GomiType.Moyaseru ? game.Moyaseru : game.Moyasenai).Add(piece);
        }
    }

    /// <summary>Game 4: the cloth (dragged) with its "Balloon", and the six effect levels.</summary>
    static void Cloth(GameObject root)
    {
        var game = root.AddComponent<MiniGame_4>();
        game.Cloth = Child<Image>("Cloth", root.transform).gameObject;
        Child<Image>("Balloon", game.Cloth.transform);
        for (int i = 1; i <= 6; i++) game.ElectricObj.Add(Obj("Electric_" + i, root.transform, false));
        var trigger = game.Cloth.AddComponent<PointerTrigger>();
        trigger.Drag.AddPersistentListener(game, nameof(MiniGame_4.Drag));
        trigger.EndDrag.AddPersistentListener(game, nameof(MiniGame_4.DragEnd));
    }

    /// <summary>Game 5: the gauge and the two tap buttons.</summary>
    static void RapidTap(GameObject root)
    {
        var game = root.AddComponent<MiniGame_5>();
        game.colorGauge = Child<Image>("Gauge", root.transform);
        game.colorGauge.type = Image.Type.Filled;
        for (int i = 0; i < 2; i++) Button("RendaButton_" + i, root.transform, game, nameof(MiniGame_5.RendaButton), i);
    }

    /// <summary>Unity's EventTrigger as the scene uses it: PointerDown when pressed with this object (or a child) on top of
    /// the raycast (EventSystem.UnderPointer, fed by the host), then Drag on each pointer move and EndDrag on release.</summary>
    class PointerTrigger : MonoBehaviour
    {
        public UnityEvent PointerDown = new UnityEvent();
        public UnityEvent Drag = new UnityEvent();
        public UnityEvent EndDrag = new UnityEvent();
        bool bDrag;
        Vector3 lastPos;

        void Update()
        {
            if (Input.GetMouseButtonDown(0) && Hit())
            {
                bDrag = true;
                lastPos = Input.mousePosition;
                PointerDown.Invoke();
            }
            else if (bDrag && !Input.GetMouseButton(0))
            {
                bDrag = false;
                EndDrag.Invoke();
            }
            else if (bDrag && Input.mousePosition != lastPos)
            {
                lastPos = Input.mousePosition;
                Drag.Invoke();
            }
        }

        bool Hit()
        {
            var top = EventSystem.UnderPointer.FirstOrDefault(go => go && go.activeInHierarchy);
            for (var t = top ? top.transform : null; t != null; t = t.parent)
                if (t == transform) return true;
            return false;
        }
    }
}
