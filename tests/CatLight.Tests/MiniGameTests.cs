/*
 * Drives the select screen and the five mini games with pointer input fed one frame at a time.
 * Pointer sets the position and press state and steps a frame. Drag puts the target alone at the
 * top of EventSystem.UnderPointer, presses at screen centre, moves through the points and lifts.
 * Enter finds a game's button by its localized label and waits for MiniGameManager.isPlay. Result
 * waits for the result panel and returns SaveData's last score, best score and play count, which
 * tests compare with the score shown, read through Score.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using State = GameStateManager.eGameState;

/// <summary>The select screen and the five mini games, with the pointer and the raycast fed as a device would.</summary>
public class MiniGameTests : GameTest
{
    static MiniGameManager Manager => GameStateManager.GetGameUIInstans().GetComponent<MiniGameManager>();
    static T Of<T>() => GameStateManager.GetGameInstans().GetComponent<T>();
    /// <summary>
    /// Parsed from the text shown on screen, so it reflects what the player sees.
    /// </summary>
    static int Score => int.Parse(Manager.NowScoreText.text);

    void Select()
    {
        StartAtHome();
        Tap("StateMoveButton", "MiniGameSelectStateMove");
        Until(() => In(State.MiniGameSelect));
    }

    /// <summary>The game's button on the select screen (by its name), until the start animation has called Play.</summary>
    static void Enter(int no)
    {
        string name = GameStatusData.MiniGameName[no].localize();
        Player.FindAll<ButtonSystem>().First(b => b.transform.Find("Text")?.GetComponent<Text>().text == name).OnClick();
        // The game's state is State.MiniGame_1 plus its number, so game 0 maps to MiniGame_1.
        Until(() => In(State.MiniGame_1 + no) && MiniGameManager.isPlay);
    }

    static void Pointer(double x, double y, bool pressed = true) { Input.SetPointer(new Vector2((float)x, (float)y), pressed); Player.Step(); }

    /// <summary>A finger down on the target (top of the raycast), moved through the points and lifted.</summary>
    static void Drag(GameObject target, params (double x, double y)[] points)
    {
        // Clearing the list first makes the target the only object the press hits.
        EventSystem.UnderPointer.Clear();
        EventSystem.UnderPointer.Add(target);
        // Every drag starts with a press at (540, 960). Each point then takes one frame, and the
        // lift happens wherever the last point left the pointer.
        Pointer(540, 960);
        foreach (var (x, y) in points) Pointer(x, y);
        Pointer(Input.mousePosition.x, Input.mousePosition.y, false);
    }

    /// <summary>Time runs out, the result shows; SaveData's record of the game (last, best, plays).</summary>
    static int[] Result(int no)
    {
        // A long limit, since the round has to run out of time by itself.
        Until(() => Manager.ResultScoreObj.activeSelf, 1200);
        Assert.Equal(Color.red, Manager.GameTimeText.color);   // 残り5秒から赤
        Assert.Empty(Player.Exceptions);
        // The three values are the last score, the best score and the play count, so a first play
        // of 40 returns {40, 40, 1}.
        return Enumerable.Range(0, 3).Select(i => SaveData.GetMiniGameData().MiniGame_Score[no, i]).ToArray();
    }

    [Fact]
    public void TheSelectScreenShowsTheLightAndAButtonAGameWithTheEventGameFirst()
    {
        Select();
        var select = GameStateManager.GetGameUIInstans().GetComponent<MiniGameSelect_UI>();
        Assert.Equal("BGM_Event", SingletonMonoBehaviour<AudioManager>.Instance.AttachBGMSource.clip.name);
        // Column 5 of the current light's LightModel row names the prefab shown on the select
        // screen.
        Assert.Equal(CSVLoad.CSVData["LightModel"].GetNoData(UserManager.userdata.NowLight)[5] + "(Clone)", select.LightPos.GetChild(0).name);
        var buttons = select.MiniGameButtonParent.Cast<Transform>().ToList();
        Assert.Equal(GameStatusData.MiniGameName.Select(n => n.localize()), buttons.Select(b => b.Find("Text").GetComponent<Text>().text));
        // The event game's button is placed first, ahead of the others, which follow in
        // MiniGameName order.
        Assert.Equal("MiniGameButton_Event(Clone)", buttons[0].name);   // the server stand-in's event: the bike
        Assert.Equal("Team Dog", Shown("LeftName"));
        Tap("MiniGameSelect_UI", "EventStatusOpen");
        Until(() => Shown("MyTeamText") == "Team Dog");   // the team StartAtHome chose
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void PedallingClockwiseScoresEachTurnAndTheEventGameSendsItsScoreAndTheRechargeStopsAtFull()
    {
        Select();
        var user = Game.GetComponent<UserManager>();
        // Joins team 0 directly, so this user's event score goes to that team.
        Game.StartCoroutine(Common.SendData(new Event_Join(user.NowEventData.event_id, 0), s => { }));
        ulong TeamScore()
        {
            // Refreshes the event data and waits until the state settles before reading the team's
            // game score.
            user.EventEventGet();
            Until(() => In(Game.GetNowState()));
            return user.NowEventData.scores.First(s => s.team_id == user.NowEventData.team_id).game_score;
        }
        ulong before = TeamScore();
        Enter(0);
        // Starts the recharge at 0.9, so this play's 0.2 would overshoot 1.
        MiniGameManager.BatteryCureRate = 0.9f;

        // 30度ずつ: 逆回しの2周は点にならず、時計回りは1周ごとに点
        foreach (var (turns, dir, score) in new[] { (2, 1, 0), (10, -1, 100) })
        {
            // Twelve 30° steps per turn, radius 300 around (540, 960); the <= adds the point that
            // closes the last turn. Two turns the wrong way score 0, and ten clockwise turns score
            // 100, so each turn is worth 10.
            for (int step = 0; step <= turns * 12; step++) Pointer(540 + 300 * Math.Cos(dir * step * Math.PI / 6), 960 + 300 * Math.Sin(dir * step * Math.PI / 6));
            Assert.Equal(score, Score);
        }
        // Lifts the finger, which the loop above never does.
        Input.SetPointer(Input.mousePosition, false);

        Assert.Equal(new[] { 100, 100, 1 }, Result(0));
        Assert.Equal(1f, MiniGameManager.BatteryCureRate);   // 0.9 + 0.2: 満タンで止まる
        Until(() => In(State.MiniGame_1));   // Event_ScoreSave の答えまで
        Assert.Equal(before + 100, TeamScore());
    }

    [Fact]
    public void TappingTheLitPanelScoresOnceAndPanelsSpeedUpEveryFourTaps()
    {
        Select();
        Enter(1);
        var panels = Of<MiniGame_2>().panel;
        // The first active panel whose motion is not playing, or null if there is none.
        SpriteRenderer Lit() => panels.FirstOrDefault(p => p.gameObject.activeSelf && !p.GetComponent<MotionSetting>().isPlay_Function);
        int Interval()   // 次のパネルから、その次のパネルまで
        {
            var old = Lit();
            Until(() => Lit() && Lit() != old);
            (int start, old) = (Time.frameCount, Lit());
            Until(() => Lit() != old);
            return Time.frameCount - start;
        }

        // About 45 frames between panels at first, dropping to about 30 after four scoring taps.
        Assert.InRange(Interval(), 44, 46);
        for (int i = 0; i < 4; i++)
        {
            Until(() => Lit());
            var panel = Lit().gameObject;
            Drag(panel);
            Drag(panel);   // 同じパネルの2回目は数えない
        }
        // Four taps at 10 points each; the second tap on the same panel adds nothing.
        Assert.Equal(40, Score);
        Assert.InRange(Interval(), 29, 31);
        Assert.Equal(new[] { 40, 40, 1 }, Result(1));
    }

    [Fact]
    public void RubbishScoresInItsOwnBinOnlyAndDriftsBackFromTheMiddle()
    {
        Select();
        Enter(2);
        var used = new List<MiniGame_3_obj>();
        MiniGame_3_obj Next()
        {
            // Waits for a piece not yet handed out, so each call returns a new one.
            Until(() => Player.FindAll<MiniGame_3_obj>().Except(used).Any());
            used.Add(Player.FindAll<MiniGame_3_obj>().Except(used).First());
            return used.Last();
        }
        // 燃やせないゴミは右 (x > 3)、燃やせるゴミは左 (x < -3) のごみ箱
        double OwnBin(MiniGame_3_obj p) => p.type == MiniGame_3_obj.GomiType.Moyasenai ? 1000 : 80;

        var piece = Next();
        Drag(piece.gameObject, (OwnBin(piece), 960));
        Assert.Equal(10, Score);
        piece = Next();
        // Mirrored to the other side, 1080 − x, which is the wrong bin: no score, and the miss
        // sound plays.
        Drag(piece.gameObject, (1080 - OwnBin(piece), 960));
        Frames(1);
        Assert.Equal(10, Score);
        Assert.Equal("SE_GomiMiss", SingletonMonoBehaviour<AudioManager>.Instance.AttachSESource.Played.Last());

        piece = Next();
        // A drop at (640, 1160) lands mid-screen at world (1, 2, 0), and within 20 frames the
        // piece drifts back to its local origin.
        Drag(piece.gameObject, (640, 1160));
        Assert.Equal(new Vector3(1, 2, 0), piece.transform.position);
        Frames(20);
        Assert.Equal(Vector3.zero, piece.transform.localPosition);
        Assert.Equal(new[] { 10, 10, 1 }, Result(2));
    }

    [Fact]
    public void RubbingOverTheBalloonScoresAndRaisesTheEffect()
    {
        Select();
        Enter(3);
        var game = Of<MiniGame_4>();
        // Ten points alternating between x 840 and 240, giving nine strokes across the screen.
        var strokes = Enumerable.Range(0, 10).Select(i => (i % 2 == 0 ? 840.0 : 240.0, 960.0)).ToArray();
        Drag(game.Cloth, strokes);
        // Rubbing the cloth away from the balloon scores nothing; only the balloon as the raycast
        // target scores.
        Assert.Equal(0, Score);
        Drag(game.Cloth.transform.Find("Balloon").gameObject, strokes);
        Assert.Equal(20, Score);
        // At 20 points only the first effect level is showing.
        Assert.True(game.ElectricObj[0].activeSelf);
        Assert.False(game.ElectricObj[1].activeSelf);
        Assert.Equal(new[] { 20, 20, 1 }, Result(3));
    }

    [Fact]
    public void RapidTapsFillTheGaugeAndAFailThenAClearRechargeTheBatteryOnReturn()
    {
        Select();
        Enter(4);
        var audio = SingletonMonoBehaviour<AudioManager>.Instance;   // the start animation: 3, 2, 1, start
        Assert.Equal(new[] { "SE_Countdown", "SE_Countdown", "SE_Countdown", "SE_Start" }, audio.AttachSESource.Played.TakeLast(4));
        Assert.Equal("BGM_MiniGame", audio.AttachBGMSource.clip.name);
        var gauge = Of<MiniGame_5>().colorGauge;
        // 36 taps alternating buttons 0 and 1 fill the gauge to 1 without scoring. The 37th tap
        // scores 100 and empties it.
        for (int i = 0; i < 36; i++) Tap("MiniGame_5", "RendaButton", i % 2);
        Assert.Equal((0, 1f), (Score, gauge.fillAmount));
        Tap("MiniGame_5", "RendaButton", 0);
        Assert.Equal((100, 0f), (Score, gauge.fillAmount));
        Assert.Equal(new[] { 100, 100, 1 }, Result(4));
        Assert.True(Manager.FailObj.activeSelf);   // 100 < 300
        // A failed round still gives 0.2 of recharge.
        Assert.Equal(0.2f, MiniGameManager.BatteryCureRate, 4);

        Tap("MiniGameManager", "GameStart");
        Until(() => MiniGameManager.isPlay);
        // Three full gauges of 37 taps each give 300, which clears the round; the play count rises
        // to 2.
        for (int i = 0; i < 3 * 37; i++) Tap("MiniGame_5", "RendaButton", 0);
        Assert.Equal(new[] { 300, 300, 2 }, Result(4));
        Assert.True(Manager.SuccessObj.activeSelf);
        // Recharge after the clear is 0.45.
        Assert.Equal(0.45f, MiniGameManager.BatteryCureRate, 4);

        SaveData.GetInternalData().fBatteryNowTime = 100;
        Tap("StateMoveButton", "MiniGameSelectStateMove");
        Until(() => In(State.MiniGameSelect));
        // Returning to the select screen adds 0.45 of the light's maximum battery time, checked
        // within 60 seconds either way.
        float expected = 100 + UserManager.userdata.GetMaxBatteryTime(UserManager.userdata.NowLight) * 0.45f;
        Assert.InRange(SaveData.GetInternalData().fBatteryNowTime, expected - 60, expected + 60);
    }

    [Fact]
    public void TheTutorialPlaysGame2AndEndsOnTheSelectScreen()
    {
        StartGame();   // 新しいプレイヤー
        Until(() => In(State.Title) && GameMainScene.FindButton("StateMoveButton", "MainStateMove"));
        Tap("StateMoveButton", "MainStateMove");
        var tutorial = SingletonMonoBehaviour<TutorialManager>.Instance;
        Until(() => In(State.Main) && tutorial.TutorialObj.activeSelf);
        // Skips the photo and background steps.
        tutorial.TutorialStateChange(TutorialManager.eTutorialState.End_BGSelect);   // 写真と背景は済んだ
        Tap("StateMoveButton", "MiniGameSelectStateMove");
        Until(() => In(State.MiniGameSelect));
        Enter(1);
        Result(1);
        // During the tutorial, no again button is offered.
        Assert.False(Manager.AgainButton.activeSelf);
        Tap("StateMoveButton", "MiniGameSelectStateMove");
        Until(() => In(State.MiniGameSelect));
        Tap("TutorialManager", "NextButton");
        Assert.False(tutorial.GetisTutorial());
        // −1 is the saved tutorial number once the tutorial has ended.
        Assert.Equal(-1, SaveData.GetInternalData().nTutorialNo);

        // 次のホームは、ふつうにサーバーのデータを読む
        Assert.Empty(UserManager.userdata.HaveBG);
        Tap("StateMoveButton", "MainStateMove");
        Until(() => In(State.Main) && UserManager.userdata.HaveBG.Count > 0);
        Assert.False(tutorial.TutorialObj.activeSelf);
    }
}
