/*
 * Covers the start of the game: screen scaling, the logo and the language choice, remembering that
 * choice across a restart, a returning login's coin display, and resuming after a pause.
 * PausedSince fakes a pause by overwriting the stored pause time between pause and resume. The
 * resume then sees whatever gap the test chose.
 */
using Newtonsoft.Json;
using UnityEngine;
using State = GameStateManager.eGameState;

/// <summary>The start: title, language, a new player's account and tutorial, a returning player's login, pause and resume.</summary>
public class StartTests : GameTest
{
    static Title_UI Title => GameStateManager.GetGameUIInstans(State.Title).GetComponent<Title_UI>();

    [Fact]
    public void AFirstStartShowsTheLogoOnceAndAsksTheLanguage()
    {
        Screen.SetResolution(1536, 2048, true); // 4:3 のタブレット: 基準(9:16)より横長なので高さに合わせる
        StartGame();
        // The scaler match is read right after start, and the usual resolution is restored at once
        // so it does not carry into later steps.
        int match = GameInitial.CanvasScalerMatch;
        Screen.SetResolution(1080, 1920, true);
        // 1536x2048 is 3:4, which is wider than 9:16, so the match is 1 and the scale follows
        // height.
        Assert.Equal(1, match);
        Until(() => Game && Game.GetNowState() == State.Title && Title.GarrirelLogoObj.activeSelf);
        Until(() => In(State.Title) && Title.TitleObj.activeSelf);
        Assert.False(Title.GarrirelLogoObj.activeSelf);
        Assert.True(Title.LanguageSelectObj.activeSelf);

        Tap("Title_UI", "LanguageSelect", (int)LocalizeLoad.eLanguage.English);
        Assert.False(Title.LanguageSelectObj.activeSelf);
        Assert.Equal("Tap the screen to start", Shown("TapText"));

        // 登録したプレイヤーの次の起動: 言語は覚えていて、聞かない
        Tap("StateMoveButton", "MainStateMove");
        // Waiting for a user id makes sure the player is registered before the restart.
        Until(() => In(State.Main) && UserManager.userdata.UserId > 0);
        Restart();
        Until(() => In(State.Title) && Title.TitleObj.activeSelf);
        Assert.False(Title.LanguageSelectObj.activeSelf);
        Assert.Equal(LocalizeLoad.eLanguage.English, LocalizeLoad.NowLanguage);
        Assert.Equal("Tap the screen to start", Shown("TapText"));
    }

    [Fact]
    public void AReturningPlayerLogsInAndHomeShowsTheServersCoins()
    {
        StartAtHome();
        string answer = null;
        Game.StartCoroutine(Common.SendData(new User_Get(), s => answer = s));
        Until(() => answer != null);
        // Home shows the server's coins plus the local nAddCoin.
        int coin = JsonConvert.DeserializeObject<User_Get>(answer).Type.Function.coin;
        Assert.True(coin > 0);
        Until(() => Shown("Coin") == (coin + SaveData.GetInternalData().nAddCoin).ToString("N0"));
        Assert.Empty(Player.Exceptions);
    }

    /// <summary>At home, no box open; the app paused as if it had been left at that time.</summary>
    static void PausedSince(DateTime time)
    {
        var messages = SingletonMonoBehaviour<MessageManager>.Instance;
        while (messages.MessageObj.activeSelf) Tap("MessageManager", "OKButton");
        Player.ApplicationPause(true);
        // Written between pause and resume, so it replaces the time the pause stored.
        PlayerPrefs.SetString("Pause_Time_key", JsonConvert.SerializeObject(new Login_TimeGet(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second)));
        Player.ApplicationPause(false);
    }

    [Fact]
    public void AResumeTakesTheTimeAwayFromTheBattery()
    {
        StartAtHome();
        SaveData.GetInternalData().fBatteryNowTime = 3000;
        var now = DateTime.Now;
        // Ten minutes ago, or midnight if that would fall on yesterday. For example, at 00:04 the
        // gap is 240 seconds and the battery should be near 2760.
        var since = now.AddMinutes(-10).Date == now.Date ? now.AddMinutes(-10) : now.Date;  // 同じ日のうちに
        PausedSince(since);
        float away = (float)(now - since).TotalSeconds;
        Until(() => SaveData.GetInternalData().fBatteryNowTime < 3000 - away + 10);
        // Allows ten seconds either way for the frames run while waiting.
        Assert.InRange(SaveData.GetInternalData().fBatteryNowTime, 3000 - away - 10, 3000 - away + 10);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void AResumeOnAnotherDayGoesBackToTheTitle()
    {
        StartAtHome();
        var messages = SingletonMonoBehaviour<MessageManager>.Instance;
        // A pause time one day ago takes the date-change path instead of the battery path.
        PausedSince(DateTime.Now.AddDays(-1));

        Until(() => messages.MessageText.text.Contains("date has changed"));
        Tap("MessageManager", "OKButton");
        Until(() => In(State.Title));
    }
}
