using System.Reflection;
using UnityEngine;
using State = GameStateManager.eGameState;

// The game keeps static state: tests run one at a time, each on a fresh player and PlayerPrefs folder.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh Unity stand-in for each test, with PlayerPrefs in a new temporary folder and the
/// game's static state as at the start of a process; StartGame adds the server stand-in and the start.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Directory.CreateTempSubdirectory("catlight-test-").FullName;
    protected GameServer.Server Server;

    protected GameTest()
    {
        Player.Reset(DataPath);
        ResetStatics();
        SocialConnector.SocialConnector.Shared.Clear();
        UnityEngine.Purchasing.UnityPurchasing.PayForTests(false);
    }

    public virtual void Dispose()
    {
        Player.Reset(DataPath);
        // Only set when StartGame ran.
        Server?.Stop();
        Directory.Delete(DataPath, true);
    }

    /// <summary>The game's static fields as a new process has them (a static constructor cannot run twice).</summary>
    static readonly List<(FieldInfo field, object value)> initialStatics = new List<(FieldInfo, object)>();

    static GameTest()
    {
        // The test holds one pool thread; HTTP on loopback needs others at once, not after the pool grows.
        ThreadPool.SetMinThreads(16, 16);
        // Open generic types have no static storage of their own, so they are skipped.
        foreach (var type in typeof(GameInitial).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add((f, Copy(f.GetValue(null), new Dictionary<object, object>())));
        }
    }

    /// <summary>Every static field of the game back to its value at the start of a process.</summary>
    static void ResetStatics()
    {
        // Copied again on every reset, so one test's changes never reach the snapshot.
        foreach (var (field, value) in initialStatics) field.SetValue(null, Copy(value, new Dictionary<object, object>()));
    }

    static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

    static object Copy(object value, Dictionary<object, object> seen)
    {
        // seen maps each original to its copy, so shared references stay shared and cycles end.
        // Strings, Types, delegates and Unity objects are kept as they are.
        if (value == null || value is string || value is Type || value is Delegate || value is UnityEngine.Object) return value;
        var type = value.GetType();
        if (type.IsPrimitive || type.IsEnum) return value;
        if (seen.TryGetValue(value, out var done)) return done;
        var copy = memberwiseClone.Invoke(value, null);
        // Registered before recursing, so a cycle that leads back to value gets this copy.
        seen[value] = copy;
        if (copy is Array array)
        {
            // The clone already holds primitive elements. Only one-dimensional arrays of other
            // elements are copied item by item; other ranks keep the cloned elements.
            if (array.Rank == 1 && !type.GetElementType().IsPrimitive)
                for (int i = 0; i < array.Length; i++) array.SetValue(Copy(array.GetValue(i), seen), i);
            return copy;
        }
        // DeclaredOnly returns the fields of one level only, so each base type is walked as well.
        for (var t = type; t != null; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.FieldType.IsPrimitive) f.SetValue(copy, Copy(f.GetValue(copy), seen));
        return copy;
    }

    /// <summary>The start, as a player runs it, against the server stand-in on a free loopback port.</summary>
    protected void StartGame()
    {
        // Port 0 lets the system pick a free port. One server is kept per test and reused by
        // Restart.
        Server ??= GameServer.Server.Start(0);
        // The URL is a process-wide variable that tests change, so it is set again on every start.
        Environment.SetEnvironmentVariable("CATLIGHT_SERVER_URL", Server.Url);
        Player.RunInitializeMethods(typeof(GameInitial).Assembly, typeof(GameMainScene).Assembly);
        Player.RegisterScene("Boot", () => new GameObject("SceneLoad").AddComponent<SceneLoad>());
        Player.LoadScene("Boot");
    }

    /// <summary>The game closed and started again (a new process): PlayerPrefs and the server stay.</summary>
    protected void Restart()
    {
        // Reset keeps DataPath, so PlayerPrefs saved to files survive the restart.
        Player.Reset(DataPath);
        ResetStatics();
        StartGame();
    }

    /// <summary>A returning player at home: a first start in English up to the tutorial, the tutorial
    /// counted as done, a restart, the title tap, the login, and every home pop-up answered.</summary>
    protected void StartAtHome()
    {
        ReturningPlayerAtTitle();
        Tap("StateMoveButton", "MainStateMove");
        Until(() =>
        {
            if (In(State.Main) && GameStateManager.GetGameInstans(State.Main).GetComponent<Main>().isHomeActive) return true;
            AnswerPopUp();
            return false;
        });
    }

    /// <summary>A returning player at the title: a first start in English up to the tutorial, the tutorial counted as done, a restart.</summary>
    protected void ReturningPlayerAtTitle()
    {
        StartGame();
        Until(() => In(State.Title) && GameMainScene.FindButton("StateMoveButton", "MainStateMove"));
        Tap("Title_UI", "LanguageSelect", (int)LocalizeLoad.eLanguage.English);
        Tap("StateMoveButton", "MainStateMove");
        Until(() => In(State.Main) && SingletonMonoBehaviour<TutorialManager>.Instance.TutorialObj.activeSelf);
        // -1 is the tutorial value that SaveDataReset also leaves; here it counts the tutorial as
        // done for the restart.
        SaveData.GetInternalData().nTutorialNo = -1;
        SaveData.Save();
        Restart();
        Until(() => In(State.Title) && GameMainScene.FindButton("StateMoveButton", "MainStateMove"));
    }

    /// <summary>The home pop-ups a player answers on the way in (message boxes, login bonus, event, news, ads).</summary>
    protected static void AnswerPopUp()
    {
        // Nothing is tapped while a server call runs.
        if (ConnectingManager.connectingManager.isConnecting()) return;
        // Only the first button found is tapped, one per call, in this order.
        foreach (var (type, method) in new[] { ("MessageManager", "OKButton"), ("MessageManager", "YESButton"),
            ("LogInBonus", "BonusClose"), ("SlotManager", "SlotEnd"), ("SlotManager", "SlotStart"),
            ("EventMessage", "OverviewClose"), ("EventMessage", "LeftSelectButton"), ("Main_UI", "NoticeClose") })
        {
            var button = GameMainScene.FindButton(type, method);
            if (button) { button.OnClick(); return; }
        }
        if (GameMainScene.FindButton("SlotManager", "SlotStopButton"))
        {
            // The three stop buttons take the arguments 0 to 2.
            for (int i = 0; i < 3; i++) GameMainScene.FindButton("SlotManager", "SlotStopButton", i.ToString()).OnClick();
            return;
        }
        // When none of the above is shown, any button named Close is tapped.
        var close = GameMainScene.FindButtonNamed("Close");
        if (close) close.OnClick();
    }

    protected static GameStateManager Game => SingletonMonoBehaviour<GameStateManager>.Instance;

    /// <summary>The game has settled in a state: no state change and no call to the server running.</summary>
    protected static bool In(State state) =>
        Game && Game.GetNowState() == state && !Game.GetisStateChange() && !ConnectingManager.connectingManager.isConnecting();

    /// <summary>Steps frames until the condition holds (fails the test if it does not within maxFrames);
    /// while the game waits for the server, frames wait a moment of real time for the answer.</summary>
    protected static void Until(Func<bool> condition, int maxFrames = 3000)
    {
        for (int i = 0; i < maxFrames && !condition(); i++)
        {
            Player.Step();
            // The 1 ms sleep gives the server threads real time to answer. Otherwise 3000 fast
            // frames could run out before a loopback reply.
            if (ConnectingManager.connectingManager && ConnectingManager.connectingManager.isConnecting()) Thread.Sleep(1);
        }
        // Checked again after the loop, so running out of frames fails the test.
        Assert.True(condition(), "timed out");
    }

    /// <summary>Steps the player loop a number of frames.</summary>
    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Player.Step();
    }

    /// <summary>A finger on the button wired to componentType.method, then one frame.</summary>
    protected static void Tap(string componentType, string method, object argument = null)
    {
        var button = GameMainScene.FindButton(componentType, method, argument?.ToString());
        Assert.True(button, "no button on the screen for " + componentType + "." + method);
        button.OnClick();
        Player.Step();
    }

    /// <summary>The shown text of a Text object by its name (empty when not on the screen).</summary>
    protected static string Shown(string name) =>
        Player.FindAll<UnityEngine.UI.Text>().FirstOrDefault(t => t.name == name)?.text ?? string.Empty;
}
