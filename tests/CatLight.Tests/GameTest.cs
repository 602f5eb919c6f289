using UnityEngine;

// The game keeps static state: tests run one at a time, each on a fresh player and PlayerPrefs folder.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh Unity stand-in for each test, with PlayerPrefs in a new temporary folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Directory.CreateTempSubdirectory("catlight-test-").FullName;

    protected GameTest()
    {
        Player.Reset(DataPath);
        SaveData.SaveDataReset();
    }

    public virtual void Dispose()
    {
        Player.Reset(DataPath);
        Directory.Delete(DataPath, true);
    }

    /// <summary>Steps the player loop a number of frames.</summary>
    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Player.Step();
    }
}
