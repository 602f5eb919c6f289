/*
 * Drives the running game through home-screen behaviour by tapping buttons, writing save data
 * directly and waiting on per-frame conditions, then checks the client state against what the game
 * server recorded. Most tests start with AtHome. It starts the server on a state file, reaches
 * home, clears any message boxes, and only then attaches the log, so Logged sees only the test's
 * own requests. VisitHome restarts the game and walks from the title back to home, answering
 * pop-ups on the way; tests use it to see what a later visit does after they edit saved times.
 * Call sends a request through the game's own connection code and returns the server's typed
 * reply. Most tests end by asserting that no exceptions were recorded.
 */
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using State = GameStateManager.eGameState;

/// <summary>Home: creatures and capture, the battery, fever and coin ads, the pigeon, the login bonus slot, events and news.</summary>
public class HomeTests : GameTest
{
    /// <summary>
    /// Receives the server's request log through TextWriter.Synchronized and is read whole by
    /// Logged. A check therefore matches any request made since AtHome attached it, not only the
    /// latest one.
    /// </summary>
    readonly StringWriter serverLog = new StringWriter();
    /// <summary>
    /// The server keeps its state in this file. A test can stop the server, edit the JSON and start
    /// it again on the same port, as the ended-event test does.
    /// </summary>
    string StatePath => Path.Combine(DataPath, "server.json");
    /// <summary>
    /// Each access looks the instance up again instead of holding one, so these properties are read
    /// fresh after VisitHome's Restart.
    /// </summary>
    static Main Home => GameStateManager.GetGameInstans(State.Main).GetComponent<Main>();
    static Main_UI HomeUI => GameStateManager.GetGameUIInstans(State.Main).GetComponent<Main_UI>();
    static MessageManager Messages => SingletonMonoBehaviour<MessageManager>.Instance;
    static InternalSaveData Data => SaveData.GetInternalData();
    /// <summary>
    /// A plain substring match on the whole log, so the body must match the sent JSON exactly, key
    /// order included. For example, CoinAdd(150) gives {"coin":{"add":{"coin":150}}}.
    /// </summary>
    bool Logged(string body) => serverLog.ToString().Contains(body);

    /// <summary>A returning player at home, no box open, the server (with a state file) logging its calls.</summary>
    void AtHome()
    {
        // Port 0 is passed here. The ended-event test later restarts on Server.Port, so the game
        // keeps reaching the same address.
        Server = GameServer.Server.Start(0, StatePath);
        StartAtHome();
        while (Messages.MessageObj.activeSelf) Tap("MessageManager", "OKButton");
        // Attached only after start-up, so the requests made while reaching home never appear in
        // serverLog.
        Server.Log = TextWriter.Synchronized(serverLog);
    }

    /// <summary>The game started again, the title tapped, the home pop-ups answered until the condition holds.</summary>
    void VisitHome(Func<bool> until)
    {
        // The wait also needs the MainStateMove button to exist, because tapping it before the
        // title has built it would find nothing.
        Restart();
        Until(() => In(State.Title) && GameMainScene.FindButton("StateMoveButton", "MainStateMove"));
        Tap("StateMoveButton", "MainStateMove");
        Answering(until);
    }

    /// <summary>
    /// Each poll checks the condition before answering a pop-up. The loop stops on the first frame
    /// the condition holds, and a box open at that moment is left alone; the battery test relies on
    /// this to read its message.
    /// </summary>
    static void Answering(Func<bool> until) => Until(() => { if (until()) return true; AnswerPopUp(); return false; });

    /// <summary>
    /// Both must hold: the Main state alone does not mean home's own view is active.
    /// </summary>
    static bool HomeActive() => In(State.Main) && Home.isHomeActive;

    /// <summary>
    /// The request object also gives the reply's shape: the raw answer is deserialized back into T,
    /// so callers read fields such as Type.Function.coin.
    /// </summary>
    static T Call<T>(T request)
    {
        string answer = null;
        Game.StartCoroutine(Common.SendData(request, s => answer = s));
        // The wait also needs the connecting flag to clear, so the next step does not start while
        // the game still counts the exchange as in progress.
        Until(() => answer != null && !ConnectingManager.connectingManager.isConnecting());
        return JsonConvert.DeserializeObject<T>(answer);
    }

    /// <summary>
    /// The coin total the server holds for this user, not the coins shown or still pending on the
    /// client.
    /// </summary>
    static int ServerCoin() => Call(new User_Get()).Type.Function.coin;
    /// <summary>
    /// The exact body the game sends when it reports coins, built for Logged to search for.
    /// </summary>
    static string CoinAdd(int coin) => "{\"coin\":{\"add\":{\"coin\":" + coin + "}}}";

    [Fact]
    public void CreaturesComeToALitHomeAndATapCapturesThemUntilLeavingHomeSendsThem()
    {
        AtHome();
        // Brightness follows six-hour blocks. Hour 8 gives 8/6 = 1, odd, so the home is lit; hour
        // 14 gives 2, even, so it is dark. The lit blocks are 6–11 and 18–23.
        Assert.Equal(DateTime.Now.Hour / 6 % 2 == 1, Home.GetBrightness()); // 昼夜はサーバーの時刻
        // 留守の間の生き物は、その時刻の昼夜で来る(暗くなっていく6時間: 始めは昼、終わりは夜)
        Assert.Equal((true, false), (Home.GetNowFlowOfTime(0, (int)Plant_Move.eMoveStat.Left), Home.GetNowFlowOfTime(Main.FLOW_OF_TIME, (int)Plant_Move.eMoveStat.Left)));
        // A longer limit than the default, since a creature arrives only after some time at a lit
        // home.
        Until(() => GameMainScene.FindButton("GetSwarm", "GetButton"), 600);
        var creature = GameMainScene.FindButton("GetSwarm", "GetButton").GetComponent<GetSwarm>(); // タップされる生き物
        var row = CSVLoad.CSVData["Creature"].GetNoData(creature.No);
        var place = Home.swarmManager.SwarmLandPosList[creature.UsedPosNo];
        // The creature's table row must agree with the moment of capture: its light (column 2) is
        // the current light, its place type (column 3) is the type of the place it sits on, and
        // its rarity (column 4) is its Rare.
        Assert.Equal((UserManager.userdata.NowLight, (int)place.PosType, creature.Rare), (int.Parse(row[2]), int.Parse(row[3]), int.Parse(row[4])));

        Data.fBatteryNowTime = 0; // ほかの生き物はもう来ない
        int view = UserManager.userdata.ViewCoin, coin = Data.nAddCoin;
        Tap("GetSwarm", "GetButton");
        // A capture adds its rarity's coins to the pending nAddCoin only; nothing goes to the
        // server yet.
        Assert.Equal(coin + GameStatusData.RareCoin[creature.Rare], Data.nAddCoin);
        Assert.Contains(creature.No, Data.nCreatureCapture);
        Assert.False(place.isUsed);
        // !creature uses Unity's destroyed-object check: the creature must be gone and the shown
        // coin count must have counted up by the rarity's coins.
        Until(() => !creature && Shown("Coin") == (view + GameStatusData.RareCoin[creature.Rare]).ToString("N0"), 60);

        // Leaving home is what flushes the captures. After it, the pending list and coins are
        // empty, the server's coins equal the client's, and the server's creature list holds the
        // capture.
        Tap("StateMoveButton", "MenuStateMove");
        Until(() => In(State.Menu));
        Assert.Empty(Data.nCreatureCapture);
        Assert.Equal(0, Data.nAddCoin);
        Assert.Equal(UserManager.userdata.nCoin, ServerCoin());
        Assert.Contains(creature.No, Call(new Creature_GetList()).Type.getList);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void AFullPlaceOrRarityTurnsADrawIntoCoins()
    {
        AtHome();
        var swarm = Home.swarmManager;
        Data.fBatteryNowTime = 0;
        // Clears the screen first, so the place counts below start from zero occupied places.
        swarm.BroadcastMessage("Get", SendMessageOptions.DontRequireReceiver); // ライト変更時と同じ：みんな捕まえる
        Frames(20);
        int coin = Data.nAddCoin;
        // 飛ぶ場所(4, 5)が埋まると、飛ぶ生き物(1 ガ)はコインになる
        Assert.True(swarm.CreateSelect(0, false, 1, 4) && swarm.CreateSelect(0, false, 1, 5));
        // With both flying places taken, a moth draw places nothing and returns false. Its
        // common-rarity coins go to nAddCoin instead.
        Assert.False(swarm.CreateSelect(0, false, 1));
        Assert.Equal(coin + GameStatusData.RareCoin[0], Data.nAddCoin);
        // スーパーレア(5 カブトムシ)は2匹まで：地面が空いていてもコインになる
        Assert.True(swarm.CreateSelect(0, false, 5, 0) && swarm.CreateSelect(0, false, 5, 1));
        // A third beetle fails on the super-rare limit, not on space, and pays RareCoin[2].
        Assert.False(swarm.CreateSelect(0, false, 5));
        Assert.Equal(coin + GameStatusData.RareCoin[0] + GameStatusData.RareCoin[2], Data.nAddCoin);
        // Four places are in use: two moths and two beetles.
        Assert.Equal(4, swarm.SwarmLandPosList.Count(p => p.isUsed));

        // 画面の上限(8匹)の時、空いた場所が先にあっても、コモンとの入れ替えで引ける(9つ目の場所: 飛ぶ)
        Assert.True(swarm.CreateSelect(0, false, 2, 2) && swarm.CreateSelect(0, false, 2, 3) && swarm.CreateSelect(0, false, 3, 6) && swarm.CreateSelect(0, false, 3, 7));
        // Inserted at index 0 and typed Fly, reusing place 4's position. A free place is thus
        // listed before the eight used ones.
        swarm.SwarmLandPosList.Insert(0, new SwarmManager.SwarmPosData { pos = swarm.SwarmLandPosList[4].pos, PosType = SwarmManager.eSwarmType.Fly });
        Assert.True(swarm.CreateSelect(0, false, 4)); // ホタル
        Assert.Contains(swarm.SwarmLandPosList, p => p.isUsed && p.instance.No == 4 && p.PosType == SwarmManager.eSwarmType.Fly);
    }

    [Fact]
    public void TheBatteryDrainsToZeroTurnsTheLightOffAndTimeAwayEmptiesItForTheNextVisit()
    {
        AtHome();
        // Two seconds left, so the battery reaches zero within the wait below.
        Data.fBatteryNowTime = 2;
        Until(() => Shown("BatteryTime") == "0:00" && !Home.mainObject.LightEffect.gameObject.activeSelf, 150);
        // Counts taken once the light is off; after 300 more frames they must be unchanged.
        int creatures = Player.FindAll<GetSwarm>().Count(), coin = Data.nAddCoin;
        Frames(300); // 電池切れ：生き物は来ない
        Assert.Equal((creatures, coin), (Player.FindAll<GetSwarm>().Count(), Data.nAddCoin));

        // 残り5分で10分留守にした
        Data.fBatteryNowTime = 300;
        // Save writes the pause timestamp that the next start reads. Moving it back ten minutes
        // makes that start see ten minutes away, which empties the five minutes left.
        SaveData.Save();
        var t = JsonConvert.DeserializeObject<Login_TimeGet>(PlayerPrefs.GetString("Pause_Time_key")).Type.Function;
        var a = new DateTime(t.y, t.m, t.d, t.h, t.i, t.s).AddMinutes(-10);
        PlayerPrefs.SetString("Pause_Time_key", JsonConvert.SerializeObject(new Login_TimeGet(a.Year, a.Month, a.Day, a.Hour, a.Minute, a.Second)));
        PlayerPrefs.Save();
        VisitHome(() => Messages.MessageObj.activeSelf && Shown("Message").Contains("battery is empty"));
        Assert.False(Home.mainObject.LightEffect.gameObject.activeSelf);

        // ライトを変えても電池の割合は同じ
        Data.fBatteryNowTime = 900;
        // Light 2 gets two batteries. PercentSave keeps the current fraction, and
        // BatteryTimePercent(2) applies it to light 2; the expected value is half of
        // BatteryStatus[2].
        UserManager.userdata.HaveLightBattery[2] = 2;
        HomeUI.batteryManager.PercentSave();
        HomeUI.batteryManager.BatteryTimePercent(2);
        Assert.Equal(GameStatusData.BatteryStatus[2] / 2, Data.fBatteryNowTime);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void TheFeverAdStartsFeverTimeThatEndsByItselfAndWaitsHoursForTheNext()
    {
        AtHome();
        Tap("Main_UI", "FeverAdButton");
        Tap("MessageManager", "YESButton");
        Until(() => Home.GetFever() && HomeUI.FeverObj.activeSelf);
        // The countdown starts at 180.
        Assert.Equal("180", Shown("FeverTime"));
        Assert.False(HomeUI.FeverButtonObj.activeSelf);
        // The fever ad is reported as action 4, together with the ad's show call.
        Until(() => Logged("\"saveAction\":{\"actionId\":4}") && Logged("\"ads\":{\"show\""));

        // FeverTime multiplied by 30 frames, with 30 more frames to spare.
        Frames((int)GameStatusData.FeverTime * 30 + 30);
        Assert.False(Home.GetFever() || HomeUI.FeverObj.activeSelf || HomeUI.FeverButtonObj.activeSelf);

        // 次のフィーバーは FeverWaitTime 時間後(一日を越えても)
        foreach (var (hours, shown) in new[] { (GameStatusData.FeverWaitTime - 1, false), (24 + 1, true) })
        {
            // The wait start is stored as space-separated year, month, day, hour, minute and
            // second. One hour short of FeverWaitTime keeps the button hidden; 25 hours ago,
            // across a day boundary, shows it.
            var at = DateTime.Now.AddHours(-hours);
            Data.FeverWaitTime = $"{at.Year} {at.Month} {at.Day} {at.Hour} {at.Minute} {at.Second}";
            SaveData.Save();
            VisitHome(HomeActive);
            Frames(2);
            Assert.Equal(shown, HomeUI.FeverButtonObj.activeSelf);
        }
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void TheCoinAdAndThePigeonGiveCoinsAndAreReported()
    {
        AtHome();
        Tap("Main_UI", "CoinAdButton");
        // Built before YES is tapped, while nAddCoin still holds only the coins saved so far. The
        // ad's 100 coins are added to those.
        string sent = CoinAdd(Data.nAddCoin + 100); // 広告のコインは、ためたコインと一緒に送られる
        Tap("MessageManager", "YESButton");
        Until(() => Logged(sent) && Logged("\"ads\":{\"show\""));

        // ハトは明かりのついたホームに5分いると来る
        var pigeon = Home.swarmManager.GetComponent<AdsCreature>();
        Assert.False(pigeon.AdsObj.activeSelf);
        // One second short of the 300 seconds the pigeon needs, so it arrives within the wait.
        Data.fAdsCreatureTime = 299;
        Until(() => GameMainScene.FindButton("AdsCreature", "AdsButton"), 60);
        Tap("AdsCreature", "AdsButton");
        sent = CoinAdd(Data.nAddCoin + 100);
        Tap("MessageManager", "YESButton");
        // The pigeon's ad is reported as action 3, with its coins merged into the pending amount
        // as before.
        Until(() => Logged(sent) && Logged("\"saveAction\":{\"actionId\":3}"));
        Assert.False(pigeon.AdsObj.activeSelf || Data.bAdsCreature);

        // 留守の間は、明かりがついていた時間だけ待つ
        (Data.fAdsCreatureTime, Data.fBatteryNowTime) = (0, 100);
        // Resume counts only the time the light could have stayed on. With 100 seconds of battery
        // and 1000 seconds away, the timer reaches 100, under 300, so no pigeon appears. With 1000
        // seconds of battery, 250 more seconds bring it to 350 and the pigeon appears.
        pigeon.Resume(1000);
        Assert.Equal((100f, false), (Data.fAdsCreatureTime, pigeon.AdsObj.activeSelf));
        Data.fBatteryNowTime = 1000;
        pigeon.Resume(250);
        Assert.True(pigeon.AdsObj.activeSelf && Data.bAdsCreature);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void TheFirstVisitOfADayShowsTheBonusSlotTeamChoiceNewsAndAdOnce()
    {
        ReturningPlayerAtTitle();
        Tap("StateMoveButton", "MainStateMove");
        Until(() => GameMainScene.FindButton("LogInBonus", "BonusClose") && In(State.Main));
        // The bonus panel lists the seven day labels in order, Day 1 to Day 7.
        Assert.Equal(Enumerable.Range(1, 7).Select(d => "Day " + d), Player.FindAll<Text>().Where(t => t.name == "Day").Select(t => t.text));
        Tap("LogInBonus", "BonusClose");
        Until(() => GameMainScene.FindButton("SlotManager", "SlotStart"));
        Tap("SlotManager", "SlotStart");
        // Stops each of the three reels by its button index.
        for (int i = 0; i < 3; i++) Tap("SlotManager", "SlotStopButton", i);
        Until(() => GameMainScene.FindButton("SlotManager", "SlotEnd"), 300);
        // The prize is read from the result text, and the pending coins are captured before
        // SlotEnd sends them.
        int prize = int.Parse(Regex.Match(Shown("Result"), @"Got (\d+) coins").Groups[1].Value), sent = Data.nAddCoin;
        Assert.Contains(prize, GameStatusData.SlotCoin);
        Tap("SlotManager", "SlotEnd");
        Until(() => !ConnectingManager.connectingManager.isConnecting());
        Assert.Equal(100 + sent + prize, ServerCoin()); // 1日目のボーナス + ためたコイン + スロット

        Until(() => GameMainScene.FindButton("EventMessage", "OverviewClose"));
        Tap("EventMessage", "OverviewClose");
        Tap("EventMessage", "RightSelectButton");
        Tap("MessageManager", "YESButton");
        Until(() => Shown("Message") == "You joined the team.");
        Tap("MessageManager", "OKButton");
        // Team 1 is the right-hand choice tapped above.
        Assert.Equal(1, Call(new Event_EventGet("")).Type.Function.eventList[0].team_id);

        Until(() => HomeUI.NoticeObj.activeSelf);
        // Only titles under spawned News rows are read, in display order.
        Assert.Equal(new[] { "Welcome to CatLight", "Team event running" }, Player.FindAll<Text>().Where(t => t.name == "Title" && t.transform.parent.name == "News(Clone)").Select(t => t.text));
        Tap("Main_UI", "NoticeClose");
        // Waits until the ad image has a loaded texture before closing it.
        Until(() => GameMainScene.FindButtonNamed("Close") && GameMainScene.FindButtonNamed("Ads").GetComponent<RawImage>().texture);
        GameMainScene.FindButtonNamed("Close").OnClick();
        Until(HomeActive);

        bool again = false;
        // Sticky flag: if the bonus or the event overview appears on any poll before home is
        // active, the second visit of the day showed them again.
        VisitHome(() => { again |= GameMainScene.FindButton("LogInBonus", "BonusClose") || GameMainScene.FindButton("EventMessage", "OverviewClose"); return HomeActive(); });
        Assert.False(again);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void AnEndedEventShowsItsResultAndItsCoins()
    {
        AtHome();
        // The server is stopped first, so its state file can be edited without being rewritten.
        // Key "2" set to 0 records this user in team 0 of event 2, then the server restarts on the
        // same port.
        Server.Stop(); // 終わったイベント2に、チーム0で参加していた
        var state = JObject.Parse(File.ReadAllText(StatePath));
        state["Users"][UserManager.userdata.UserId.ToString()]["JoinedEvents"]["2"] = 0;
        File.WriteAllText(StatePath, state.ToString());
        Server = GameServer.Server.Start(Server.Port, StatePath);
        SaveData.Save();
        // The expected base is the server's coins plus the pending coins, since the visit sends
        // both before the event reward is added.
        int coin = ServerCoin() + Data.nAddCoin;

        VisitHome(() => Shown("TitleText") == "Results" && In(State.Main));
        Assert.Equal("Team Morning", Shown("MyTeamText"));
        GameMainScene.FindButtonNamed("Close").OnClick();
        Player.Step();
        // Read one frame after Close, once the result screen has filled its texts.
        Assert.Equal(("Lose...", "Win!", "400 Free coins!"), (Shown("ResultCnt1"), Shown("ResultCnt2"), Shown("ResultCoin"))); // 生き物の数、ミニゲームのスコア
        Tap("EventStatus", "EventResultClose");
        Answering(HomeActive);
        // The event's 400 coins arrive on top of the base taken before the visit.
        Assert.Equal(coin + 400, ServerCoin());
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void AnInterstitialPlaysOnceEveryThreeMiniGames()
    {
        StartGame();
        Until(() => Game);
        var ads = SingletonMonoBehaviour<MovieInterstitialManager>.Instance;
        // Counts every interstitial played so far, so before subtracts plays from start-up.
        int Played() => AdfurikunMovieRewardUtility.Played.Count(kind => kind == "Interstitial");
        int before = Played();
        for (int game = 1; game <= 6; game++)
        {
            ads.NextInterstitialCheck();
            ads.ShowInterstitialAd(MovieInterstitialManager.eAdsType.Interstitial); // ミニゲームを出る時
            ads.ShowInterstitialAd(MovieInterstitialManager.eAdsType.Interstitial);
            // Integer division: games 1 and 2 give 0 plays, 3 to 5 give 1, and 6 gives 2. The
            // second show call in each round adds nothing.
            Assert.Equal(before + game / 3, Played());
        }
    }
}
