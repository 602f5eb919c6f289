// The start of CatLight on this machine: the part of a Unity player that the host does. It runs the
// [RuntimeInitializeOnLoadMethod] methods, loads a first scene holding one SceneLoad, and runs the player
// loop at the game's frame rate. It prints every Text whose shown string changes, and takes typed input:
//   <ComponentType> <Method> [argument]   a tap on the button wired to that handler
//   tap <ObjectName> [n]                  a tap on the (n-th, from 1) button of that name (buttons wired at run time)
//   type <ObjectName> <text>              text typed into that input field
//   press X Y | move X Y | release        the pointer, in screen pixels (1080 x 1920)
//   over <ObjectName> ...                 the UI objects under the pointer (what a raycast finds)
//   pause | resume | quit
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
    static int urls, shares;
    static GameStateManager.eGameState state = GameStateManager.eGameState.Non;

    static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Player.Reset();
        Console.WriteLine("CatLight: data in " + Application.persistentDataPath + ", server " + Common.ServerUrl);
        Player.RunInitializeMethods(typeof(GameInitial).Assembly, typeof(GameMainScene).Assembly);
        Player.RegisterScene("Boot", () => new GameObject("SceneLoad").AddComponent<SceneLoad>());
        Player.LoadScene("Boot");

        var input = new BlockingCollection<string>();
        new Thread(() => { string line; while ((line = Console.ReadLine()) != null) input.Add(line); input.CompleteAdding(); }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        double next = 0;
        while (true)
        {
            Player.Step();
            Show();
            while (input.TryTake(out var line))
                if (!Command(line.Trim())) return;
            if (input.IsCompleted && input.Count == 0) return;
            next += 1.0 / Math.Max(Application.targetFrameRate, 1);
            var wait = next - clock.Elapsed.TotalSeconds;
            if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
        }
    }

    /// <summary>What a player would see: the shown strings that changed, URLs opened, things shared.</summary>
    static void Show()
    {
        var manager = Player.FindAll<GameStateManager>().FirstOrDefault();
        if (manager && manager.GetNowState() != state && !manager.GetisStateChange())
        {
            state = manager.GetNowState();
            Console.WriteLine("== " + state + " ==");
        }
        foreach (var text in Player.FindAll<Text>())
        {
            if (!text.enabled) continue;
            if (shown.TryGetValue(text, out var old) && old == text.text) continue;
            shown[text] = text.text;
            if (!string.IsNullOrEmpty(text.text)) Console.WriteLine("[" + Path(text.transform) + "] " + text.text.Replace("\n", " / "));
        }
        foreach (var text in shown.Keys.Where(t => !t || !t.gameObject.activeInHierarchy).ToList()) shown.Remove(text);
        for (; urls < Application.OpenedURLs.Count; urls++) Console.WriteLine("(opens " + Application.OpenedURLs[urls] + ")");
        for (; shares < SocialConnector.SocialConnector.Shared.Count; shares++)
            Console.WriteLine("(shares \"" + SocialConnector.SocialConnector.Shared[shares].text + "\" with " + SocialConnector.SocialConnector.Shared[shares].imagePath + ")");
    }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    static bool Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "quit": Player.ApplicationPause(true); return false;   // a phone pauses the app before it closes
            case "pause": Player.ApplicationPause(true); return true;
            case "resume": Player.ApplicationPause(false); return true;
            case "press":
            case "move": Input.SetPointer(new Vector2(float.Parse(words[1]), float.Parse(words[2])), true); return true;
            case "release": Input.SetPointer(Input.mousePosition, false); return true;
            case "over":
                EventSystem.UnderPointer.Clear();
                foreach (var name in words.Skip(1))
                    EventSystem.UnderPointer.AddRange(Player.FindAll<Transform>().Where(t => t.name == name).Select(t => t.gameObject).Reverse());  // the newest is drawn on top
                return true;
            case "tap":
                int n = words.Length > 2 ? int.Parse(words[2]) : 1;
                Tap(Player.FindAll<ButtonSystem>().Where(b => b.name == words[1] || b.name == words[1] + "(Clone)").ElementAtOrDefault(n - 1), line);
                return true;
            case "type":
                foreach (var field in Player.FindAll<InputField>().Where(f => f.name == words[1])) field.text = string.Join(" ", words.Skip(2));
                return true;
        }
        Tap(GameMainScene.FindButton(words[0], words.ElementAtOrDefault(1), words.Length > 2 ? string.Join(" ", words.Skip(2)) : null), line);
        return true;
    }

    static void Tap(ButtonSystem button, string line)
    {
        if (button) button.OnClick();
        else Console.WriteLine("(no such button on the screen: " + line + ")");
    }
}
