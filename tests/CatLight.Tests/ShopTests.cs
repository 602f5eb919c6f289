/*
 * Plays the coin shop, the purchase shop and the auto-recovery batteries against a GameServer that
 * keeps its state in server.json and logs its calls. AtHome starts that server before the game and
 * attaches one shared log after startup, so the tests only see calls made during the test. Tests
 * read the shop's two item places through Placed, Shows and Marked, and check messages, user data
 * and the log. ServerGivesAutoBatteries edits the server's state file between a stop and a
 * restart, then has the client fetch the user again.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using State = GameStateManager.eGameState;

/// <summary>The coin shop, the purchase shop on the store stand-in, and the auto-recovery batteries.</summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// One log for the whole test. It is attached again after each server restart, so it collects
    /// calls from before and after.
    /// </summary>
    readonly StringWriter serverLog = new StringWriter();
    string StatePath => Path.Combine(DataPath, "server.json");

    /// <summary>A returning player at home; the server keeps a state file and logs its calls from here on.</summary>
    void AtHome()
    {
        // Port 0 is passed to Start. The server's actual port is read from Server.Port later, when
        // it is restarted.
        Server = GameServer.Server.Start(0, StatePath);
        StartAtHome();
        // Closes a box left open at home, if there is one. Otherwise a later tap could land behind
        // it.
        if (GameMainScene.FindButton("MessageManager", "OKButton")) Tap("MessageManager", "OKButton"); // a box the home left open
        // The log is attached after StartAtHome, so login calls are not in it.
        // TextWriter.Synchronized gives a thread-safe wrapper around serverLog.
        Server.Log = TextWriter.Synchronized(serverLog);
    }

    void AtShop()
    {
        AtHome();
        Tap("StateMoveButton", "ShopStateMove");
        // An empty page label means the items are not placed yet.
        Until(() => In(State.Shop) && Shown("Page") != "");
    }

    /// <summary>A button of an item in the view, by name (the items share their handler).</summary>
    static void TapNamed(string name) { GameMainScene.FindButtonNamed(name).OnClick(); Player.Step(); }

    /// <summary>
    /// Empty when the box is closed, so a stale text never matches.
    /// </summary>
    static string Message => SingletonMonoBehaviour<MessageManager>.Instance.MessageObj.activeSelf ? Shown("Message") : "";
    static Shop_UI Shop => GameStateManager.GetGameUIInstans(State.Non).GetComponent<Shop_UI>();
    /// <summary>The item in the view at place 0 or 1.</summary>
    static Transform Placed(int pos) => Shop.SetPos[pos].transform.childCount > 0 ? Shop.SetPos[pos].transform.GetChild(0) : null;
    static bool Shows(int pos, string item) => Placed(pos) && Placed(pos).name == item + "(Clone)";
    /// <summary>
    /// Throws if the item has no child with that mark, so call it only after Shows.
    /// </summary>
    static bool Marked(int pos, string mark) => Placed(pos).Find(mark).gameObject.activeSelf;

    /// <summary>The server's operator gives auto batteries: server stopped, state file edited, started again on its port.</summary>
    void ServerGivesAutoBatteries(int count)
    {
        // The server is stopped first, so it is not running while its state file is rewritten.
        Server.Stop();
        var state = JObject.Parse(File.ReadAllText(StatePath));
        // The user's count sits under Users, keyed by the client's user id as a string.
        state["Users"][UserManager.userdata.UserId.ToString()]["PurchaseBatteryCount"] = count;
        File.WriteAllText(StatePath, state.ToString());
        // Restarting on the port read from the old instance keeps the client's address valid.
        Server = GameServer.Server.Start(Server.Port, StatePath);
        Server.Log = TextWriter.Synchronized(serverLog);
        // The client does not learn of the change by itself. UserGet fetches it, and the wait ends
        // when the count arrives.
        Game.GetComponent<UserManager>().UserGet();
        Until(() => UserManager.userdata.nPurchase_Battery == count);
    }

    [Fact]
    public void TheShopOpensOnTheFirstLightAndTurnsPagesAndTabs()
    {
        AtShop();
        Assert.Equal("1/2", Shown("Page"));
        // Place 0 is the first light, marked sold out because the player owns it. Place 1 is the
        // colour item.
        Assert.True(Shows(0, "LightShop1") && Marked(0, "SoldOut0")); // the dog light is the player's
        Assert.True(Shows(1, "ColorShop"));

        Tap("Shop_UI", "RightArrowButton");
        Until(() => Shown("Page") == "2/2" && Shows(0, "PowerShop") && Shows(1, "BatteryShop"));
        // The second page is the last one, so its right arrow button is gone.
        Assert.False(GameMainScene.FindButton("Shop_UI", "RightArrowButton"));

        Tap("Shop_UI", "BGTabButton");
        Until(() => Shown("Page") == "1/3" && Shows(0, "BGShop(Clone)"));
        Assert.True(Marked(0, "SoldOut0")); // background 1 is the player's
        Assert.False(Marked(1, "SoldOut0"));

        Tap("Shop_UI", "LightTabButton", 0);
        Tap("Shop_UI", "LightModelSelectButton", 2);
        Until(() => Shown("Page") == "1/2" && Shows(0, "LightShop2"));
        Assert.True(Marked(1, "NotLight")); // no hamster light: no colours for it
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void BuyingAColourOrABackgroundWithEnoughCoinsPaysAndMarksItSoldOut()
    {
        AtShop();
        // Adds 1000 coins and waits for the connection to finish, so that the coins value read
        // next is current.
        UserManager.CoinUp(1000, true);
        Until(() => !ConnectingManager.connectingManager.isConnecting());
        int coins = UserManager.userdata.nCoin;

        TapNamed("ColorShop_Buy0");
        // The red colour costs 300.
        Assert.Equal("あか".localize() + " 300", Shown("BuyName") + " " + Shown("BuyCoin"));
        Tap("Shop_UI", "PayButton");
        Until(() => Message == "購入しました。".localize() && In(State.Shop));

        // The coin purchase reaches the server as productId 101 and buyType 1.
        Assert.Contains("\"coinShop\":{\"pay\":{\"productId\":101,\"buyType\":1", serverLog.ToString());
        // The home coin label uses N0 grouping. For example, 1300 becomes "1,300".
        Assert.Equal((coins - 300).ToString("N0"), Shown("Coin"));
        Assert.True(UserManager.userdata.GetHaveLightColor(1, 1));
        Until(() => Shows(1, "ColorShop") && Marked(1, "SoldOut0"));
        Assert.False(Shop.BuyView.activeSelf);

        // 背景のタブから有料ショップへ行って戻り、背景を買う: 背景の一覧が更新される
        Tap("MessageManager", "OKButton");
        Tap("Shop_UI", "BGTabButton");
        // Switching to the purchase shop and back while on the background tab must still rebuild
        // the background list.
        Tap("Shop_UI", "ShopSelectChange");
        Until(() => In(State.Shop) && Shop.PurchaseShopObj.activeSelf);
        Tap("Shop_UI", "ShopSelectChange");
        Until(() => Shows(1, "BGShop(Clone)"));
        Placed(1).Find("BGShop_Buy0").GetComponent<ButtonSystem>().OnClick();
        Tap("Shop_UI", "PayButton");
        Until(() => Message == "購入しました。".localize() && In(State.Shop));
        Assert.True(UserManager.userdata.GetHaveBG(2));
        Until(() => Shows(1, "BGShop(Clone)") && Marked(1, "SoldOut0"));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void WithoutEnoughCoinsOrWhenSoldOutNothingIsSent()
    {
        AtShop();
        // Light 1 is already owned, so its buy button opens nothing.
        TapNamed("LightShop1_Buy0"); // sold out: no buy view
        Assert.False(Shop.BuyView.activeSelf);

        // One coin below the 300 price. The pay button must stop with a message and send no pay
        // call.
        UserManager.userdata.nCoin = 299;
        TapNamed("ColorShop_Buy0");
        Tap("Shop_UI", "PayButton");
        Assert.Equal("コインが足りないので購入できません。".localize(), Message);
        Until(() => !ConnectingManager.connectingManager.isConnecting());
        Assert.DoesNotContain("coinShop\":{\"pay", serverLog.ToString());
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void APurchaseIsDeclinedUnpaidAndATestPaidReceiptIsRefusedByTheServer()
    {
        AtShop();
        Tap("Shop_UI", "ShopSelectChange");
        Until(() => In(State.Shop) && Shop.PurchaseShopObj.activeSelf);
        Assert.False(Shop.ShopObj.activeSelf);
        Assert.Equal("5 uses ¥120", Shown("PurchaseNum0") + " " + Shown("PurchaseMoney0"));
        // The three purchase items show 120, 360 and 720 yen.
        Assert.Equal(("¥360", "¥720"), (Shown("PurchaseMoney1"), Shown("PurchaseMoney2")));

        Tap("Shop_UI", "BuyViewOpen", 1);
        Assert.Equal("自動回復バッテリー".localize() + " 20 uses", Shown("PurchaseName"));
        // Without PayForTests the store declines, so no purchase call reaches the server.
        Tap("Shop_UI", "PurchaseButton");
        Assert.Equal("支払いに問題がありました。".localize(), Message);
        Tap("MessageManager", "OKButton");
        Until(() => !ConnectingManager.connectingManager.isConnecting());
        Assert.DoesNotContain("purchaseShop\":{\"pay", serverLog.ToString());

        // 支払えても、サーバーはレシートを認めない
        UnityEngine.Purchasing.UnityPurchasing.PayForTests(true);
        Tap("Shop_UI", "PurchaseButton");
        Until(() => Message == "不正な購入です。".localize());
        Assert.Contains("purchaseShop\":{\"pay", serverLog.ToString());
        Assert.False(PlayerPrefs.HasKey("RECEIPT_KEY"));
        Assert.Equal(0, UserManager.userdata.nPurchase_Battery);
        Tap("MessageManager", "OKButton");
        // Closing the refusal message sends the game back to the title.
        Until(() => In(State.Title));
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void AutoBatteriesSetInRangeOnTheItemScreenAreSpentByTimeManagerAfterALongPause()
    {
        AtHome();
        ServerGivesAutoBatteries(3);
        Game.StateChange(State.Item); // the menu's Item button
        Until(() => In(State.Item));
        Tap("Item_UI", "ItemUsedMove");
        Assert.Equal("3", Shown("ItemHaveCnt_2"));
        Tap("Item_UI", "UseButton");
        Assert.Equal("使用数を選択してください。".localize(), Message);
        Tap("MessageManager", "OKButton");
        // Going down from 0 stays at 0.
        Tap("Item_UI", "UseNumDownButton");
        Assert.Equal("0", Shown("ItemUseNum"));
        // Four ups from 0 stop at the 3 batteries held.
        for (int i = 0; i < 4; i++) Tap("Item_UI", "UseNumUpButton");
        Assert.Equal("3", Shown("ItemUseNum"));
        Tap("Item_UI", "UseNumDownButton");
        Tap("Item_UI", "UseNumDownButton");
        // Two downs leave 1 to use. After use, one is in use and two remain.
        Tap("Item_UI", "UseButton");
        Assert.Equal("自動回復バッテリーを使用しました。".localize(), Message);
        Assert.Equal("1 2", Shown("ItemUsedCnt_1") + " " + Shown("ItemHaveCnt_1"));
        Tap("MessageManager", "OKButton");
        Game.StateChange(State.Main);
        Until(() => In(State.Main));

        // 2時間離れていた：電池が切れたので1つ使う
        var then = DateTime.Now.AddHours(-2);
        // The pause time is written as two hours ago, in the JSON form that TimeManager reads
        // back.
        PlayerPrefs.SetString("Pause_Time_key", JsonConvert.SerializeObject(new Login_TimeGet(then.Year, then.Month, then.Day, then.Hour, then.Minute, then.Second)));
        Game.GetComponent<TimeManager>().ResumeTime();
        // The resume spends one battery on the server, taking the count from 3 to 2, and the
        // in-use count returns to 0.
        Until(() => UserManager.userdata.nPurchase_Battery == 2);
        Assert.Contains("purchaseShop\":{\"useItem\":{\"useNum\":1", serverLog.ToString());
        Assert.Equal(0, SaveData.GetUserData().nAutoBatteryUsed);
        Assert.Equal(2, UserManager.userdata.nPurchase_BatteryGet);
        Assert.Empty(Player.Exceptions);
    }
}
