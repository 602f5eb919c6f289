/*
 * Tests of the data layer that run without starting the game. They cover CSV tables loaded by
 * CSVAllLoad and read by row number, and localization of plain keys and CSV name keys, with
 * unknown keys returned unchanged. They also check LocalizeTextSet's value formatting and
 * per-language font, EncryptedPlayerPrefs round trips across a PlayerPrefs reload, and
 * MotionSetting stepped frame by frame through a Bezier move and a UV frame animation.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>CSV tables, localization, EncryptedPlayerPrefs and a MotionSetting driven by Curve.</summary>
public class FrameworkDataTests : GameTest
{
    public override void Dispose()
    {
        // Several tests switch the static language to English, so it is set back before the base
        // cleanup runs.
        LocalizeLoad.NowLanguage = LocalizeLoad.eLanguage.Japanese;
        base.Dispose();
    }

    [Fact]
    public void CsvRowsAreFoundByIdAndRowZeroIsNeverDrawn()
    {
        CSVLoad.CSVAllLoad();
        var creature = CSVLoad.CSVData["Creature"];
        // The count is one more than the released creatures because row 0 is also in the table.
        Assert.Equal(GameStatusData.ReleaseCreature.Count + 1, creature.GetRowCount());
        // Each row's first column equals its row number, so GetNoData(i) is also the lookup by id.
        for (int i = 0; i < creature.GetRowCount(); i++)
            Assert.Equal(i.ToString(), creature.GetNoData(i)[0]);

        // 0行目: 読めるが、ライト0・レア-1 なので SwarmManager の抽選に入らない
        string[] zero = creature.GetNoData(0);
        Assert.Equal(0, int.Parse(zero[2]));
        // Columns 2 and 4 are the ones the loop below reads as light and rarity.
        Assert.Equal(-1, int.Parse(zero[4]));

        // SwarmManager は どのライト・どのレアでも候補が要る
        foreach (int light in GameStatusData.ReleaseLightModel)
            for (int rare = 0; rare < 4; rare++)
                Assert.Contains(Enumerable.Range(1, creature.GetRowCount() - 1), no =>
                    creature.GetNoData(no)[2] == light.ToString() && creature.GetNoData(no)[4] == rare.ToString());

        Assert.Equal("Light1_Home", CSVLoad.CSVData["LightModel"].GetNoData(1)[2]);
        Assert.Equal("6", CSVLoad.CSVData["BackGround"].GetNoData(6)[0]);
    }

    [Fact]
    public void LocalizeGivesTheTextOfTheLanguageAndFallsBackToTheKey()
    {
        Assert.Equal("確認", "確認".localize());
        Assert.Equal("ライトの色を赤にできます。", "赤色説明".localize());

        LocalizeLoad.NowLanguage = LocalizeLoad.eLanguage.English;
        Assert.Equal("Confirm", "確認".localize());
        // A string with no table entry comes back as itself.
        Assert.Equal("Not a key", "Not a key".localize());

        // CSV の名前キーは表にある
        CSVLoad.CSVAllLoad();
        for (int i = 1; i < CSVLoad.CSVData["Creature"].GetRowCount(); i++)
        {
            string key = CSVLoad.CSVData["Creature"].GetNoData(i)[1];
            // The language is English at this point, so a changed result shows that each
            // creature's name key has an English entry.
            Assert.NotEqual(key, key.localize());
        }
        Assert.Equal("Waterside", CSVLoad.CSVData["BackGround"].GetNoData(6)[1].localize());
    }

    [Fact]
    public void LocalizeTextSetFormatsTheValuesAndSetsTheLanguageFont()
    {
        var text = new GameObject("Text", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        var fonts = new[] { "Japanese_0", "English_0" }.Select(name => new Font { name = name }).ToList(); // 言語ごとのフォントのアセット
        // The fonts are registered under "Font/" plus the language name and "_0", which is where
        // LocalizeTextSet is expected to load the current language's font from.
        fonts.ForEach(font => Resources.Add("Font/" + font.name, font));

        text.LocalizeTextSet("回分", 0, new List<float> { 5 });
        // The value 5 is written without decimals in front of the localized suffix.
        Assert.Equal("5回分", text.text);
        Assert.Same(fonts[0], text.font);

        LocalizeLoad.NowLanguage = LocalizeLoad.eLanguage.English;
        text.LocalizeTextSet("バッテリーの保ち説明", 0, new List<float> { 30 });
        // The same call in English puts 30 into the English sentence and switches to the English
        // font.
        Assert.Equal("The battery lasts 30 minutes longer.", text.text);
        Assert.Same(fonts[1], text.font);
    }

    [Fact]
    public void EncryptedPlayerPrefsStoresCipherTextAndReadsItBack()
    {
        EncryptedPlayerPrefs.SaveString(UserManager.TOKEN_KEY, "token-abc123");
        EncryptedPlayerPrefs.SaveInt(UserManager.USER_ID_KEY, 4711);

        string stored = PlayerPrefs.GetString(UserManager.TOKEN_KEY);
        Assert.DoesNotContain("token-abc123", stored);
        // The integer is also checked to be absent from the raw stored string, so both types are
        // stored encoded.
        Assert.DoesNotContain("4711", PlayerPrefs.GetString(UserManager.USER_ID_KEY));

        // 保存済み: ファイルから読み直しても同じ
        Player.Reset(DataPath);
        Assert.True(EncryptedPlayerPrefs.HasKey(UserManager.TOKEN_KEY));
        Assert.Equal("token-abc123", EncryptedPlayerPrefs.LoadString(UserManager.TOKEN_KEY));
        Assert.Equal(4711, EncryptedPlayerPrefs.LoadInt(UserManager.USER_ID_KEY));
    }

    [Fact]
    public void MotionSettingMovesAlongTheBezierFromStartToEnd()
    {
        Application.targetFrameRate = 30;
        var motion = new GameObject("Creature").AddComponent<MotionSetting>();
        motion.bPlayOnAwake = false;
        // A cubic Bezier with control points (0,2) and (3,2) gives y = 6t(1−t), which is 0 at both
        // ends and peaks at 1.5 at t = 0.5, where x is also 1.5.
        var data = new MotionData { type = MotionData.eType.Pos, motionType = MotionData.eMotionType.Beziers };
        data.Point[(int)MotionData.ePoint.Start] = new Vector3(0, 0, 0);
        data.Point[(int)MotionData.ePoint.Point1] = new Vector3(0, 2, 0);
        data.Point[(int)MotionData.ePoint.Point2] = new Vector3(3, 2, 0);
        data.Point[(int)MotionData.ePoint.End] = new Vector3(3, 0, 0);
        data.Time[(int)MotionData.eTime.Time] = 1f;
        motion.PosMotionDataList.Add(data);

        Frames(1);
        motion.StartMove();
        // After 16 frames at 30 fps, t is about 0.53. That gives x ≈ 1.65 and y ≈ 1.49, inside the
        // ranges checked below.
        Frames(16);
        Vector3 middle = motion.transform.localPosition;
        Assert.InRange(middle.x, 1f, 2f);
        Assert.InRange(middle.y, 1.3f, 1.5f);   // 曲線の山（直線なら 0）

        Frames(20);
        // By frame 36 the 1-second move is over, so the position must be exactly End and the
        // played flag set.
        Assert.Equal(new Vector3(3, 0, 0), motion.transform.localPosition);
        Assert.True(motion.bPlayed_Pos);

        // UVアニメ: コマの範囲(4～7)の中だけを、始めのコマ(5)から回る
        foreach (var (type, order) in new[] { (MotionData.eUVAnimationType.Slide, new[] { 5, 6, 7, 4 }), (MotionData.eUVAnimationType.ReturnSlide, new[] { 5, 4, 7, 6 }) })
        {
            var anim = new GameObject("Anim", typeof(RectTransform), typeof(RawImage)).AddComponent<MotionSetting>();
            anim.bPlayOnAwake = false;
            // UVCut 4×2 gives cells 0 to 7. Custom size limits the cycle to 4 to 7, starting at
            // cell 5.
            var uv = new MotionData { type = MotionData.eType.UVAnimation, UVAnimationType = type, UVCut = new Vector2(4, 2), UVAnimationSize = MotionData.eUVAnimationSize.Custom, AnimationSize_Min = 4, AnimationSize_Max = 7, StartUVNo = 5 };
            uv.Time[(int)MotionData.eTime.Time] = 1f;
            anim.UVAnimationDataList.Add(uv);
            Frames(1);
            anim.StartMove();
            var shown = new List<int>();
            // Only changes of NowUVNo are recorded, so a cell shown over several frames counts
            // once. The default of -1 makes sure the first cell is recorded.
            for (int i = 0; i < 30; i++) { Frames(1); if (shown.LastOrDefault(-1) != uv.NowUVNo) shown.Add(uv.NowUVNo); }
            // Slide goes up and wraps to the minimum (5,6,7,4). ReturnSlide goes down and wraps to
            // the maximum (5,4,7,6).
            Assert.Equal(order, shown.Take(4));
            Assert.All(shown, no => Assert.InRange(no, 4, 7));
        }
    }
}
