/*
 * Two tests on the GameTest harness. The first fills the user, internal and mini-game records,
 * saves them, reloads PlayerPrefs from the data folder and reads the records back, then checks
 * that SaveDataReset deletes the internal key and restores the defaults. The second builds a
 * one-image fade scene and steps frames at 30 fps, checking TransitionOut's alpha over time and
 * that any pairing of in and out types ends with the screen covered.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveDataTests : GameTest
{
    [Fact]
    public void SavedRecordsComeBackAfterReloadAndResetClearsThem()
    {
        SaveData.GetUserData().nBGMNo = 2;
        SaveData.GetInternalData().nAddCoin = 150;
        SaveData.GetInternalData().nCreatureCapture.Add(7);
        SaveData.GetMiniGameData().MiniGame_Score[3, 1] = 42;
        SaveData.Save();

        // 別プロセスの再起動と同じ: PlayerPrefs をファイルから読み直す
        Player.Reset(DataPath);
        // Zeroing the live value before GetData means the 150 checked below can only have come
        // from the reloaded PlayerPrefs, not from the object still in memory.
        SaveData.GetInternalData().nAddCoin = 0;
        SaveData.GetData();

        Assert.Equal(2, SaveData.GetUserData().nBGMNo);
        Assert.Equal(150, SaveData.GetInternalData().nAddCoin);
        Assert.Equal(new List<int> { 7 }, SaveData.GetInternalData().nCreatureCapture);
        Assert.Equal(42, SaveData.GetMiniGameData().MiniGame_Score[3, 1]);

        SaveData.SaveDataReset();
        Assert.False(PlayerPrefs.HasKey("Internal_Data_key"));
        Assert.Equal(0, SaveData.GetInternalData().nAddCoin);
        Assert.Equal(-1, SaveData.GetInternalData().nTutorialNo);
    }
}

public class TransitionTests : GameTest
{
    [Fact]
    public void TransitionOutCoversTheScreenOverItsTimeWhateverTheInType()
    {
        TransitionManager manager = null;
        Player.RegisterScene("Fade", () =>
        {
            var root = new GameObject("TransitionManager");
            new GameObject("Fade", typeof(RectTransform), typeof(Image)).transform.SetParent(root.transform, false);
            manager = root.AddComponent<TransitionManager>();
        });
        Player.LoadScene("Fade");
        Application.targetFrameRate = 30;
        var image = manager.transform.Find("Fade").GetComponent<Image>();

        manager.StartCoroutine(manager.TransitionOut(1f));
        // At 30 fps, 15 frames are about half of the 1-second fade, so alpha should be near 0.5.
        // The 20 further frames take it past the end.
        Frames(15);
        Assert.InRange(image.color.a, 0.4f, 0.6f);
        Frames(20);
        Assert.Equal(1f, image.color.a);

        // 入りと出で種類が違っても、出の後は画面を覆う
        foreach (var (inType, outType) in new[] { (TransitionManager.eTransitionType.Fade, TransitionManager.eTransitionType.Horizontal_Left), (TransitionManager.eTransitionType.Vertical_Top, TransitionManager.eTransitionType.Fade) })
        {
            (manager.TransitionInType, manager.TransitionOutType) = (inType, outType);
            manager.StartCoroutine(manager.TransitionIn(0.5f));
            // 20 frames is about 0.67 s, longer than the 0.5 s transition, so TransitionIn has
            // finished before TransitionOut starts.
            Frames(20);
            manager.StartCoroutine(manager.TransitionOut(0.5f));
            Frames(20);
            // Both alpha and fillAmount must reach 1, because Horizontal_Left covers the screen by
            // fill and Fade covers it by alpha.
            Assert.Equal((1f, 1f), (image.color.a, image.fillAmount));
        }
    }
}
