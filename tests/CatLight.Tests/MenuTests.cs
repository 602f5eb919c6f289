/*
 * Exercises the menu screens by tapping through them, and checks each choice in up to three
 * places: the screen itself, the home scene, and the server's record. Api posts JSON straight to
 * the server over HttpClient, with user id and token headers and without the game's own connection
 * code. This lets tests add coins, buy products or create another account. AtMenu then has the
 * game reload its user data with UserGet before the menu opens, so it sees those purchases.
 * TapNamed reaches buttons wired at run time, and most tests finish by reading what was kept:
 * PlayerPrefs, save data or the server.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using State = GameStateManager.eGameState;

/// <summary>The menu over home and its screens (background, light, settings, other, badges, notice, help), the tutorial's
/// way through it, the debug panel.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// One static client is shared by every test in the class.
    /// </summary>
    static readonly HttpClient http = new HttpClient();

    /// <summary>A call to the server stand-in as a user (the game's own by default), as another device would send it.</summary>
    JToken Api(string type, string function, string body = "{}", int user = -1, string token = null)
    {
        // The body is wrapped as {"type":{"function":body}}, and the reply is read back at
        // [type][function]. For example, Api("coin","add","{\"coin\":5}") sends
        // {"coin":{"add":{"coin":5}}}.
        var request = new HttpRequestMessage(HttpMethod.Post, Server.Url + "api") { Content = new StringContent("{\"" + type + "\":{\"" + function + "\":" + body + "}}") };
        // A negative user means the game's own id and token. Account creation passes user 0 with
        // an empty token.
        request.Headers.Add("X-User-Id", (user < 0 ? UserManager.userdata.UserId : user).ToString());
        request.Headers.Add("X-Token", token ?? UserManager.userdata.Token);
        // Send and Result block, so the reply is in hand before the next game frame is stepped.
        return JObject.Parse(http.Send(request).Content.ReadAsStringAsync().Result)[type][function];
    }

    /// <summary>
    /// Single throws if no entry, or more than one, has current_select 1, so each read also checks
    /// that exactly one is selected.
    /// </summary>
    JToken Current(string list) => Api("user", "get")[list].Single(x => (int)x["current_select"] == 1);

    /// <summary>A returning player at home who bought products with the coins given (the game is told), then in the menu.</summary>
    void AtMenu(int coins = 0, params int[] products)
    {
        // Coins and purchases are made on the server first. Each purchase must report no error,
        // and UserGet then brings the client up to date.
        StartAtHome();
        Api("coin", "add", "{\"coin\":" + coins + "}");
        foreach (var product in products) Assert.False((bool)Api("coinShop", "pay", "{\"productId\":" + product + "}")["isError"]);
        Game.GetComponent<UserManager>().UserGet();
        Until(() => !ConnectingManager.connectingManager.isConnecting());
        Open("MenuStateMove", State.Menu);
    }

    void Open(string handler, State state)
    {
        Tap("StateMoveButton", handler);
        Until(() => In(state));
    }

    static T Screen<T>() => GameStateManager.GetGameUIInstans(State.Non).GetComponent<T>();
    static MainObject HomeLight => GameStateManager.GetGameInstans(State.Main).GetComponent<Main>().mainObject;
    /// <summary>
    /// Empty when no box is open, so waits never compare against the text of a hidden message.
    /// </summary>
    static string Message => SingletonMonoBehaviour<MessageManager>.Instance.MessageObj.activeSelf ? Shown("Message") : "";

    /// <summary>A button wired at run time: by its name, or the index-th of a list.</summary>
    static void TapNamed(string name, Transform list = null, int index = 0)
    {
        (list ? list.GetChild(index).GetComponent<ButtonSystem>() : GameMainScene.FindButtonNamed(name)).OnClick();
        // Steps one frame so the handler's effects are visible to the next assertion.
        Player.Step();
    }

    [Fact]
    public void BackgroundChoiceReachesHomeAndServer()
    {
        // Products 1002 and 1003 buy backgrounds 2 and 3; 1000 coins pay for both.
        AtMenu(1000, 1002, 1003);   // backgrounds 2 and 3
        Open("BGSelectStateMove", State.BGSelect);
        Assert.Equal("1/2", Shown("Page"));
        TapNamed("BG1");
        // Slot 1 on the first page holds background 2.
        Assert.True(UserManager.userdata.NowBG == 2 && Screen<BGSelect_UI>().Select[1].activeSelf);
        // Pressing at x 800 and releasing at x 300, one frame apart, makes a leftward flick.
        Input.SetPointer(new Vector2(800, 900), true);   // a flick to the left: the next page
        Frames(1);
        Input.SetPointer(new Vector2(300, 900), false);
        Until(() => Shown("Page") == "2/2");
        // On page 2, the first slot is background 3, which the home sprite and the server then
        // both show.
        TapNamed("BG0");
        TapNamed("Back");
        Until(() => In(State.Menu));
        Assert.Equal("BG_3", GameStateManager.GetGameInstans(State.Main).GetComponent<Main>().BG.sprite.name);
        Assert.Equal(3, (int)Current("backgrounds")["background_id"]);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void LightAndColourChoiceReachHomeAndServer()
    {
        AtMenu(1700, 200, 101, 203);   // the hamster light, red for the dog, green for the hamster
        Open("LightSelectStateMove", State.LightSelect);
        var ui = Screen<LightSelect_UI>();
        TapNamed("Light2_Select");
        // Choosing a light resets its colour to 0.
        Assert.Equal((2, 0), (UserManager.userdata.NowLight, UserManager.userdata.NowLightColor));
        // The second light's colour row, entry 1, selects colour 3.
        TapNamed(null, ui.Light_ColorList[1], 1);
        Assert.Equal(3, UserManager.userdata.NowLightColor);
        Assert.True(ui.Select[1].activeSelf && !ui.Select[0].activeSelf && ui.SelectObj.activeSelf);
        Assert.Equal(GameStatusData.LightColor[3], ui.Light_Pos[1].transform.GetChild(0).GetChild(0).GetComponent<Image>().color);
        TapNamed("Back");
        Until(() => In(State.Menu));
        Open("MainStateMove", State.Main);
        Assert.Equal(("Light2_Home(Clone)", GameStatusData.LightColor[3]), (HomeLight.name, HomeLight.GradationSpriteRenderer.color));
        var light = Current("lights");
        Assert.Equal((2, 3), ((int)light["light_id"], (int)light["has_colors"].Single(c => (int)c["current_select"] == 1)["color_no"]));
    }

    [Fact]
    public void SettingsKeepVolumePushAndLanguage()
    {
        AtMenu();
        Open("ConfigurationStateMove", State.Configuration);
        TapNamed("SEVolume_25");
        // The new volume applies to the sound-effect source at once and is kept in PlayerPrefs.
        Assert.Equal((0.25f, 0.25f), (AudioManager.Instance.AttachSESource.volume, PlayerPrefs.GetFloat(AudioManager.SE_VOLUME_KEY)));
        Tap("Configuration_UI", "PushNotification", false);
        Assert.False(SaveData.GetUserData().bPushNotification);
        TapNamed("Back");
        Until(() => In(State.Menu));
        Open("ConfigurationStateMove", State.Configuration);
        Tap("Configuration_UI", "KoreanButton");
        // A language change sends the game back to the title. The wait needs the tap text to be
        // filled, not just the state.
        Until(() => In(State.Title) && Shown("TapText") != "");
        Assert.Equal("화면을 탭해서 시작", Shown("TapText"));
        Assert.Equal("TitleLogo_5", Player.FindAll<LocalizeImage>().Single().GetComponent<Image>().sprite.name);
        Assert.Equal((int)LocalizeLoad.eLanguage.Korean, SaveData.GetUserData().nLanguage);
        Assert.Equal("Korean", (string)Api("user", "get")["language"]);
    }

    [Fact]
    public void TransferTakesAnotherAccountAndTellsAWrongPassword()
    {
        AtMenu();
        // A second account is created, with user 0 and an empty token, as a new device would do.
        var other = Api("user", "add", user: 0, token: "");
        int id = (int)other["user_id"];
        string password = (string)Api("inheriting", "issue", user: id, token: (string)other["token"])["password"];
        Open("OtherStateMove", State.Other);
        Tap("Other_UI", "InheritingMove");
        // The placeholder text is replaced once the game's own transfer code has arrived.
        Until(() => Shown("Password") != "--------" && !ConnectingManager.connectingManager.isConnecting());
        Assert.Equal((UserManager.userdata.UserId.ToString(), SaveData.GetInternalData().InheritingCode), (Shown("UserId"), Shown("Password")));

        var inheriting = Screen<Inheriting>();
        // The fields are set directly, standing in for typing.
        inheriting.UserIdInput.text = id.ToString();   // typed in
        inheriting.PasswordInput.text = "WRONG";
        Tap("Inheriting", "InheritingValidate");
        Until(() => Message == "The user ID or password is wrong.");
        Tap("MessageManager", "OKButton");
        inheriting.PasswordInput.text = password;
        Tap("Inheriting", "InheritingValidate");
        Until(() => GameMainScene.FindButton("MessageManager", "YESButton"));
        Tap("MessageManager", "YESButton");
        Until(() => Message.StartsWith("The transfer is complete."));
        Tap("MessageManager", "OKButton");
        Until(() => In(State.Title));
        // Both the stored id and the stored token now belong to the other account, and the server
        // accepts that token.
        Assert.Equal(id, EncryptedPlayerPrefs.LoadInt(UserManager.USER_ID_KEY));
        Assert.Equal(id, (int)Api("user", "get", user: id, token: EncryptedPlayerPrefs.LoadString(UserManager.TOKEN_KEY))["user_id"]);
    }

    [Fact]
    public void BGMChoiceIsPlayedAndKept()
    {
        AtMenu();
        Open("OtherStateMove", State.Other);
        Tap("Other_UI", "BGMSelectMove");
        var ui = Screen<Other_UI>();
        // Lists the three track names in order.
        Assert.Equal(new[] { "Night Walk", "Starry Sky", "Firefly Song" }, ui.BGMListContent.Cast<Transform>().Select(t => t.Find("Text").GetComponent<Text>().text));
        TapNamed(null, ui.BGMListContent, 2);
        var bgm = AudioManager.Instance.AttachBGMSource;
        Until(() => bgm.isPlaying && bgm.clip.name == "BGM_Home_3");
        Tap("Other_UI", "BGMChangeButton");
        Until(() => In(State.Other) && !ui.BGMObj.activeSelf);
        // The zero-based index 2 is kept, which matches clip BGM_Home_3.
        Assert.Equal(2, (int)JObject.Parse(PlayerPrefs.GetString("User_Data_key"))["BGMNo"]);
    }

    [Fact]
    public void BadgesListedWithTheWonOnesMarked()
    {
        AtMenu(1000);   // leaving home sends Badge_Update: 1000 coins win "コインもち"
        Until(() => Message == "You got a badge!");
        Tap("MessageManager", "OKButton");
        Open("TitleBadgeStateMove", State.TitleBadge);
        // Each row's child texts are joined with ", ", so a row reads as name, reward, status.
        var rows = Screen<TitleBadge_UI>().BadgeListContent.Cast<Transform>().Select(row => string.Join(", ", row.Cast<Transform>().Select(t => t.GetComponent<Text>().text))).ToList();
        // All eight badges are listed, and exactly one of them is marked Earned.
        Assert.Equal(8, rows.Count);
        Assert.Equal("First share, 100 coins, Not yet", rows[0]);
        Assert.Equal("Coin saver, 200 coins, Earned", rows.Single(r => r.EndsWith("Earned")));
        TapNamed("Back");
        Until(() => In(State.Main));
    }

    [Fact]
    public void NoticeHelpAndLinksOpenTheirPages()
    {
        AtMenu();
        // Each link tap here adds to OpenedURLs, so the final check also fixes the order of the
        // three.
        Tap("StateMoveButton", "RightURLMove");
        Open("NoticeStateMove", State.Notice);
        // Every app icon must have a loaded texture and be fully opaque.
        Assert.True(Screen<Notice_UI>().AppliIconImage.All(icon => icon.texture && icon.color.a == 1));
        TapNamed("AppIcon1");
        TapNamed("Back");
        Until(() => In(State.Menu));
        Open("HelpStateMove", State.Help);
        var bg = Screen<HelpManager>().HelpContentList[(int)HelpManager.eHelpContent.BG].ContentObj;
        // The same button opens and then closes the background help entry.
        Tap("HelpManager", "ContentViewButton", (int)HelpManager.eHelpContent.BG);
        Assert.True(bg.activeSelf);
        Tap("HelpManager", "ContentViewButton", (int)HelpManager.eHelpContent.BG);
        Assert.False(bg.activeSelf);
        Tap("HelpManager", "InquiryButton");
        TapNamed("Back");
        Until(() => In(State.Main));
        Assert.Equal(new[] { "https://studio.example/glowingCat/copyright", "https://play.google.com/store/apps/details?id=com.example.othergame2",
            "https://studio.example/glowingCat/contact" }, Application.OpenedURLs);
    }

    [Fact]
    public void TutorialGoesThroughTheMenuToTheBackgroundAndHome()
    {
        StartAtHome();
        // The tutorial is set to the step after the photo, and the restart then resumes from that
        // step.
        SaveData.GetInternalData().nTutorialNo = (int)TutorialManager.eTutorialState.End_Photo;
        SaveData.Save();
        Restart();
        Until(() => In(State.Title) && GameMainScene.FindButton("StateMoveButton", "MainStateMove"));
        Tap("StateMoveButton", "MainStateMove");
        Until(() => In(State.Main) && ButtonSystem.nTutorialId == 2);
        Open("MenuStateMove", State.Menu);
        Tap("StateMoveButton", "OtherStateMove");   // not a step of the tutorial: no answer
        Assert.True(In(State.Menu));
        Open("BGSelectStateMove", State.BGSelect);
        // BG0 is tapped, but the empty slot is not a button, so the next button answers, as the
        // comment says.
        TapNamed("BG0");   // no backgrounds yet: an empty slot is not a button, and the next one answers
        TapNamed("Back");
        Until(() => In(State.Menu) && ButtonSystem.nTutorialId == 3);
        Open("MainStateMove", State.Main);
        // Finishing the background step saves End_BGSelect.
        Assert.Equal((int)TutorialManager.eTutorialState.End_BGSelect, SaveData.GetInternalData().nTutorialNo);
    }

    [Fact]
    public void DebugPanelChangesTheLightAndResetsTheData()
    {
        StartAtHome();
        Tap("Debug_UI", "LightChange", 3);
        Tap("Debug_UI", "FaceChange", 2);
        Assert.Equal((GameStatusData.LightColor[3], HomeLight.FaceList[2]), (HomeLight.GradationSpriteRenderer.color, HomeLight.FaceSpriteRenderer.sprite));
        float battery = SaveData.GetInternalData().fBatteryNowTime;
        // OnClick is called once directly, adding 30 seconds of battery.
        GameMainScene.FindButton("Debug_UI", "BatteryUp").OnClick();
        Assert.Equal(battery + 30, SaveData.GetInternalData().fBatteryNowTime);
        Tap("Debug_UI", "PowerChange", 4);   // the next button answers
        Assert.Equal(4, UserManager.userdata.NowPower);
        // Resetting the data returns the game to the title and removes the stored token.
        Tap("Debug_UI", "InitDatele");
        Until(() => In(State.Title));
        Assert.False(EncryptedPlayerPrefs.HasKey(UserManager.TOKEN_KEY));

        WebViewPos.instans.testset();   // the test rect inside the margins under the header and above the footer
        var test = WebViewPos.instans.Test;
        // The test rect spans the full width and stays at least 200 units inside the top and
        // bottom.
        Assert.True(test.offsetMin.x == 0 && test.offsetMax.x == 0 && test.offsetMin.y >= 200 && test.offsetMax.y <= -200);
    }
}
