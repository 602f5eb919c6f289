/*
 * Tests that start the game against the local server. They cover user registration and where the
 * id and token are kept, an error answer showing its support code and going back to the title,
 * retry and cancel when the server URL points at an unreachable port, and queued YES/NO boxes
 * answering their target with their id. They also cover ButtonSystem's one-press lock and tutorial
 * id filter, and Common.Lottery's weighting.
 */
using UnityEngine;
using State = GameStateManager.eGameState;

/// <summary>Common.SendData with the server stand-in, the message boxes, buttons and the lottery.</summary>
public class FrameworkTests : GameTest
{
    class Waiter : MonoBehaviour
    {
        /// <summary>
        /// Null until the connection ends, then the cancel flag as it was at that moment.
        /// </summary>
        public bool? Cancelled;
        public IEnumerator<object> Wait()
        {
            yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
            // The flag is read on the first frame the connection stops, because the game clears
            // ConnectingCancel again afterwards.
            Cancelled = ConnectingManager.ConnectingCancel;
        }
    }

    class Answer : MonoBehaviour, IYESNOMessage
    {
        public readonly List<string> Got = new List<string>();
        /// <summary>
        /// Closing the box lets the next queued box show.
        /// </summary>
        public void OnYES(int id) { Got.Add("YES " + id); SingletonMonoBehaviour<MessageManager>.Instance.MessageClose(); }
        public void OnNO(int id) { Got.Add("NO " + id); SingletonMonoBehaviour<MessageManager>.Instance.MessageClose(); }
    }

    void AtTitle()
    {
        StartGame();
        // The title must have settled and its button must be on screen before a test taps it.
        Until(() => In(State.Title) && GameMainScene.FindButton("StateMoveButton", "MainStateMove"));
    }

    [Fact]
    public void UserAddGivesAnIdAndTokenThatTheGameKeeps()
    {
        AtTitle();
        var user = Game.GetComponent<UserManager>();
        Assert.True(user.UserAdd());
        Until(() => !ConnectingManager.connectingManager.isConnecting());

        Assert.True(UserManager.userdata.UserId > 0);
        // The id and token are stored through EncryptedPlayerPrefs under the UserManager keys.
        Assert.Equal(UserManager.userdata.UserId, EncryptedPlayerPrefs.LoadInt(UserManager.USER_ID_KEY));
        Assert.Equal(UserManager.userdata.Token, EncryptedPlayerPrefs.LoadString(UserManager.TOKEN_KEY));
        // A second UserAdd is refused once a user id is held.
        Assert.False(user.UserAdd());

        // 同じIDとトークンで次の呼び出しが通る
        user.UserGet();
        Until(() => !ConnectingManager.connectingManager.isConnecting());
        // A hidden message box means the server accepted the stored id and token.
        Assert.False(SingletonMonoBehaviour<MessageManager>.Instance.MessageObj.activeSelf);
        Assert.Equal(1, UserManager.userdata.NowLight);
    }

    [Fact]
    public void AnErrorAnswerShowsItsSupportCodeAndOkGoesBackToTheTitle()
    {
        AtTitle();
        Tap("StateMoveButton", "MainStateMove");
        Until(() => In(State.Main));
        // A token the server does not know makes it answer with an error, which is shown with the
        // support code "[3-1]".
        UserManager.userdata.Token = "wrong";
        Game.GetComponent<UserManager>().UserGet();
        Until(() => SingletonMonoBehaviour<MessageManager>.Instance.MessageText.text.Contains("[3-1]"));

        Tap("MessageManager", "OKButton");
        Until(() => In(State.Title));
    }

    [Fact]
    public void ATitleTapWithTheServerStoppedAsksToRetryNoCancelsAndYesGoesOnOnceItIsBack()
    {
        AtTitle();
        // Nothing is expected to listen on this loopback port, so every request fails and the
        // retry box appears.
        Environment.SetEnvironmentVariable("CATLIGHT_SERVER_URL", "http://127.0.0.1:9/");
        Tap("StateMoveButton", "MainStateMove");
        Until(() => GameMainScene.FindButton("MessageManager", "YESButton"));
        Assert.True(ConnectingManager.connectingManager.isConnecting());
        var waiter = new GameObject("Waiter").AddComponent<Waiter>();
        waiter.StartCoroutine(waiter.Wait());

        // YES retries against the same dead URL, which fails again and brings the box back, this
        // time answered NO.
        Tap("MessageManager", "YESButton");
        Until(() => GameMainScene.FindButton("MessageManager", "NOButton"));
        Tap("MessageManager", "NOButton");
        Until(() => waiter.Cancelled != null);
        Assert.True(waiter.Cancelled);
        // Waits until the cancel flag has cleared and the title button is back, so the next tap
        // starts a new connection.
        Until(() => In(State.Title) && !ConnectingManager.ConnectingCancel && GameMainScene.FindButton("StateMoveButton", "MainStateMove"));

        Tap("StateMoveButton", "MainStateMove");
        Until(() => GameMainScene.FindButton("MessageManager", "YESButton"));
        // The URL is switched back before YES, so the retry reaches the server.
        Environment.SetEnvironmentVariable("CATLIGHT_SERVER_URL", Server.Url);   // the server is back
        Tap("MessageManager", "YESButton");
        Until(() => In(State.Main) && SingletonMonoBehaviour<TutorialManager>.Instance.TutorialObj.activeSelf);

        // 2つの通信が同時に失敗した: 箱ごとに、その通信が再接続する
        Environment.SetEnvironmentVariable("CATLIGHT_SERVER_URL", "http://127.0.0.1:9/");
        var answers = new string[2];
        // Copying i into n gives each callback its own slot in answers.
        for (int i = 0; i < 2; i++) { int n = i; Game.StartCoroutine(Common.SendData(new User_Get(), s => answers[n] = s)); }
        Until(() => GameMainScene.FindButton("MessageManager", "YESButton"));
        // The real-time pause gives the second request time to fail as well.
        Thread.Sleep(100);
        Frames(1); // 2つ目も失敗して、箱の順番を待つ
        Environment.SetEnvironmentVariable("CATLIGHT_SERVER_URL", Server.Url);
        Tap("MessageManager", "YESButton");
        // One YES for each box, so each failed request retries by itself.
        Tap("MessageManager", "YESButton");
        Until(() => answers.All(a => a != null) && !ConnectingManager.connectingManager.isConnecting());
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void BoxesAnswerTheirTargetWithTheIdOneAtATime()
    {
        AtTitle();
        var target = new GameObject("Target").AddComponent<Answer>();
        var messages = SingletonMonoBehaviour<MessageManager>.Instance;
        // The ids 7 and 8 travel with the boxes and come back as the argument to OnYES and OnNO.
        messages.MessageView(new MessageManager.MessageTask("Q1", "first", MessageManager.eMessageType.YESNO, target.gameObject, 7));
        messages.MessageView(new MessageManager.MessageTask("Q2", "second", MessageManager.eMessageType.YESNO, target.gameObject, 8));
        // Boxes are shown one at a time, so the second stays queued behind Q1.
        Assert.Equal("Q1", Shown("Title"));

        Tap("MessageManager", "YESButton");
        Assert.Equal("Q2", Shown("Title"));
        Tap("MessageManager", "NOButton");
        Assert.Equal(new[] { "YES 7", "NO 8" }, target.Got);
        Assert.False(messages.MessageObj.activeSelf);
    }

    [Fact]
    public void AButtonAnswersOnceUntilTheEventEnds()
    {
        AtTitle();
        int taps = 0;
        var button = new GameObject("Button").AddComponent<ButtonSystem>();
        button.Event.AddListener(() => taps++);

        button.OnClick();
        // Once a click has run, further clicks are ignored until ButtonEventEnd releases the lock.
        button.OnClick();
        Assert.Equal(1, taps);
        ButtonSystem.ButtonEventEnd();
        button.OnClick();
        Assert.Equal(2, taps);

        // チュートリアル中は id の合うボタンだけ
        ButtonSystem.ButtonEventEnd();
        SingletonMonoBehaviour<TutorialManager>.Instance.bTutorialActive = true;
        ButtonSystem.nTutorialId = 1;
        button.OnClick();
        // While the tutorial is active, a button whose id list lacks nTutorialId 1 is ignored,
        // even after the lock is released.
        Assert.Equal(2, taps);
        button.id.Add(1);
        button.OnClick();
        Assert.Equal(3, taps);
    }

    [Fact]
    public void LotteryDrawsByWeight()
    {
        // With every weight at zero, nothing can be drawn and the result is -1.
        Assert.Equal(-1, Common.Lottery(new List<float> { 0, 0, 0 }));
        Assert.Equal(2, Common.Lottery(new List<float> { 0, 0, 5, 0 }));
        var drawn = Enumerable.Range(0, 400).Select(_ => Common.Lottery(new List<float> { 1, 3 })).ToList();
        // With weights 1 and 3, index 1 should win about 3 in 4 draws, about 300 of 400. The range
        // 240 to 360 allows for chance.
        Assert.InRange(drawn.Count(i => i == 1), 240, 360);
    }
}
