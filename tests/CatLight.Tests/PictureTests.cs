/*
 * Drives the game through its picture screens and checks what the screens show and what files and
 * server calls result. The first two tests open the creature book and the light book from home,
 * then page through them and tap them. The third goes from a new player's title screen through the
 * tutorial photo: it captures the screen, picks a frame, writes the PNG, saves it to the gallery
 * and shares it twice. The last test builds a bare ScrollSnapRect with three pages and drives it
 * with the shared Swipe helper.
 */
using UnityEngine;
using UnityEngine.UI;
using State = GameStateManager.eGameState;

/// <summary>The picture books (creatures, lights) and the photo: frames, shot, save and share.</summary>
public class PictureTests : GameTest
{
    /// <summary>
    /// Reads a component off the UI object of the current state, so call it only after Until has
    /// seen the state change.
    /// </summary>
    static T Screen<T>() where T : Component => GameStateManager.GetGameUIInstans().GetComponent<T>();
    /// <summary>
    /// The text of the shared message box, read whether or not the box is open.
    /// </summary>
    static string Box => SingletonMonoBehaviour<MessageManager>.Instance.MessageText.text;

    /// <summary>Pressed at fromX, moved to toX over some frames, released.</summary>
    static void Swipe(float fromX, float toX, int frames)
    {
        // Steps frames+1 pressed positions along y=900, evenly spaced: for example, Swipe(800,
        // 300, 3) presses at 800, 633.3, 466.7 and 300. A larger frames value makes the same
        // distance slower.
        for (int i = 0; i <= frames; i++)
        {
            Input.SetPointer(new Vector2(fromX + (toX - fromX) * i / frames, 900), true);
            Player.Step();
        }
        // The release is a separate step at toX, so the scroll sees the end of the drag after the
        // last move.
        Input.SetPointer(new Vector2(toX, 900), false);
        Player.Step();
    }

    [Fact]
    public void CreatureBookShowsTheCapturedOnesByPageWithTheirViewAndPercentage()
    {
        StartAtHome();
        // Six captured ids. The book's percentage is expected to read 25% for these, and id 4 is
        // left out, so the fourth icon shows the question sprite.
        SaveData.GetInternalData().nCreatureCapture = new List<int> { 1, 2, 3, 9, 10, 24 };
        Tap("StateMoveButton", "CreaturePictureStateMove");
        Until(() => In(State.CreaturePicture));
        var book = Screen<CreaturePicture_UI>();
        Image Icon(int i) => book.CreatureList[i].transform.Find("Image").GetComponent<Image>();

        Assert.Equal("25%", Shown("Percent"));
        Assert.Equal("1/6", Shown("Page1"));
        Assert.Equal("Creature_1", Icon(0).sprite.name);
        Assert.Same(book.QuestionSprite, Icon(3).sprite);
        Assert.False(book.LeftArrow.activeSelf);

        // 捕まえていない生き物は開かない
        Icon(3).GetComponent<ButtonSystem>().OnClick();
        Frames(10);
        Assert.False(book.ViewObj.activeSelf);

        Icon(0).GetComponent<ButtonSystem>().OnClick();
        Frames(10);
        Assert.Equal("No.001", Shown("ViewNo"));
        Assert.Equal("Normal", Shown("ViewRare"));
        // The second MotionSetting on the view image must have a position correction once a
        // creature is opened.
        Assert.NotNull(book.ViewCreatureImage.GetComponents<MotionSetting>()[1].PosCor);
        Tap("CreaturePicture_UI", "PictureBackButton");
        Assert.False(book.ViewObj.activeSelf);

        Swipe(800, 300, 3); // 左フリックで次のページ
        Frames(2);
        Assert.Equal("3/6", Shown("Page1"));
        Assert.Equal("Creature_9", Icon(0).sprite.name);
        Tap("CreaturePicture_UI", "RightArrowButton");
        Frames(2);
        // The eighth slot of the last page holds No.024. The right arrow is hidden there, which
        // shows there is no further page.
        Assert.Equal("No.024", book.CreatureList[7].transform.Find("No").GetComponent<Text>().text);
        Assert.False(book.RightArrow.activeSelf);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void LightBookShowsOnlyOwnedLightsAndRecoloursSwapsAndTapsThem()
    {
        StartAtHome();
        Tap("StateMoveButton", "PictureMenuStateMove");
        Until(() => In(State.PictureMenu));
        Tap("StateMoveButton", "LightPictureStateMove");
        Until(() => In(State.LightPicture));
        var book = Screen<LightPicture_UI>();
        // The first light position holds light 1, which the player owns. The second position is
        // empty because that light is not owned.
        var owned = book.Light_Pos[0].GetComponentInChildren<MainObject>();

        Assert.Equal(1, owned.MyLightNo);
        Assert.Equal(0, book.Light_Pos[1].transform.childCount);
        Assert.Equal("Color_7", book.Light_ColorList[0].GetChild(3).GetComponent<Image>().sprite.name);

        // 持っていない色は塗れない。持っている色なら2つとも塗り替える
        Tap("LightPicture_UI", "ColorSelectButton", "0 3");
        // The player does not own colour 3 for light 1, so the tap leaves the first colour in
        // place.
        Assert.Equal(GameStatusData.LightColor[0], owned.GradationSpriteRenderer.color);
        // Giving the colour directly in user data lets the same tap succeed without a shop
        // purchase.
        UserManager.userdata.HaveLightColor[1].Add(3);
        Tap("LightPicture_UI", "ColorSelectButton", "0 3");
        foreach (var model in new[] { book.Light_Pos[0], book.SecondLight_Pos[0] })
            Assert.Equal(GameStatusData.LightColor[3], model.GetComponentInChildren<MainObject>().GradationSpriteRenderer.color);

        // The swap button moves the same MainObject under the second light's position. It is not a
        // copy.
        Tap("LightPicture_UI", "SecondLightButtons", 0);
        Assert.Same(book.SecondLight_Pos[0].transform, owned.transform.parent);

        GameMainScene.FindButtonNamed("Light1_Select").OnClick();
        Assert.True(owned.isFaceEffect);
        // Waits up to 120 frames for the face effect to end and the face to go back to 0.
        Until(() => !owned.isFaceEffect && owned.NowFaceNo == 0, 120);

        Tap("LightPicture_UI", "RightArrowButton");
        Frames(2);
        Assert.Equal("3/4", Shown("Page1"));
        // No model above light 1 is created on a later page, because only owned lights get a
        // model.
        Assert.DoesNotContain(Player.FindAll<MainObject>(), m => m.MyLightNo > 1);
        Assert.False(book.RightArrow.activeSelf);

        // 戻ったページの新しいライトも、入れ替えられる
        Tap("LightPicture_UI", "LeftArrowButton");
        Frames(2);
        // Going back a page rebuilds the models, so the old reference is fetched again before
        // swapping.
        owned = book.Light_Pos[0].GetComponentInChildren<MainObject>();
        Tap("LightPicture_UI", "SecondLightButtons", 0);
        Assert.Same(book.SecondLight_Pos[0].transform, owned.transform.parent);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void TutorialPhotoIsFramedSavedAndSharedFromTheWrittenFile()
    {
        StartGame();
        // Waits for both the state and the start button, because a tap on a button that is not
        // there yet would do nothing.
        Until(() => In(State.Title) && GameMainScene.FindButton("StateMoveButton", "MainStateMove"));
        Tap("Title_UI", "LanguageSelect", (int)LocalizeLoad.eLanguage.English);
        Tap("StateMoveButton", "MainStateMove");
        Until(() => In(State.Main) && GameMainScene.FindButton("TutorialManager", "NextButton"));
        Tap("TutorialManager", "NextButton");
        Tap("ScreenShot", "CaptchaScreen");
        // Capturing must reset RenderTexture.active. Otherwise later camera rendering would keep
        // drawing into the shot's texture.
        Assert.Null(RenderTexture.active); // 写したら描画先は戻る
        Until(() => In(State.Photo));
        var photo = Screen<Photo_UI>();
        // Every frame choice previews the one captured texture, without a copy.
        Assert.Same(ScreenShot.screenShot, photo.FrameSelectList[0].transform.Find("SS").GetComponent<RawImage>().texture);

        // Twenty steps over 600 pixels to the left move one frame on. The wait then ends when the
        // snap lerp stops, or after 100 frames.
        Swipe(800, 200, 20);
        Until(() => !photo.scroll._lerp, 100);
        Assert.Equal(1, photo.FrameNo);
        Assert.True(photo.FrameSelectList[1].activeSelf);
        Assert.False(photo.FrameSelectList[0].activeSelf);

        Tap("Photo_UI", "SetScreenShot");
        Until(() => !photo.FrameSelectUI.activeSelf, 300);
        Frames(40); // フェードイン
        string file = Application.persistentDataPath + "/ScreenShot/ScreenShot.png";
        // The written file must exist and begin with the first byte of the PNG signature.
        Assert.Equal(0x89, File.ReadAllBytes(file)[0]);
        Assert.Null(RenderTexture.active);
        Assert.True(photo.FrameList[1].activeSelf);

        Swipe(500, 500, 1); // シャッター
        Until(() => photo.FrameShareUI.activeSelf, 60);
        // A fresh log, so the saveAction count below only sees calls made from here on.
        Server.Log = new StringWriter();
        Tap("Photo_UI", "ScreenShotSave");
        // Saving adds exactly one file to the gallery folder.
        Assert.Single(Directory.GetFiles(Application.persistentDataPath + "/Gallery/CatLightGallery"));
        Assert.Equal("The picture was saved.", Box);
        Tap("MessageManager", "OKButton");

        Tap("Photo_UI", "SNSButton");
        // Sharing passes the path of the file that was written earlier, not a new capture.
        Assert.Equal(file, SocialConnector.SocialConnector.Shared.Single().imagePath);
        Until(() => Box == "You got a badge!");
        Tap("MessageManager", "OKButton");
        Tap("Photo_UI", "SNSButton"); // 同じ写真の2回目は報告しない
        Until(() => In(State.Photo));
        // Two shares produce only one saveAction line on the server.
        Assert.Single(Server.Log.ToString().Split('\n'), line => line.Contains("saveAction"));

        Tap("StateMoveButton", "MainStateMove");
        Until(() => In(State.Main));
        // Leaving the photo screen records that the tutorial ended at the photo step.
        Assert.Equal((int)TutorialManager.eTutorialState.End_Photo, SaveData.GetInternalData().nTutorialNo);
        Assert.Empty(Player.Exceptions);
    }

    [Fact]
    public void FrameScrollSnapsToTheNearestPageOrTheNextOnAFastFlick()
    {
        // The scroll is built with no game scene. The container and its three empty pages are all
        // it needs.
        var scroll = new GameObject("Scroll", typeof(RectTransform)).AddComponent<ScrollSnapRect>();
        scroll.container = new GameObject("Content", typeof(RectTransform)).GetComponent<RectTransform>();
        scroll.container.SetParent(scroll.transform, false);
        for (int i = 0; i < 3; i++) new GameObject("Page" + i).transform.SetParent(scroll.container, false);
        // The lerp must start one frame after release, and then stop within 100 frames.
        void Settle() { Frames(1); Assert.True(scroll._lerp); Until(() => !scroll._lerp, 100); }

        Swipe(600, 450, 2); // 速い短いフリック: 隣へ
        Settle();
        // A two-step flick of 150 pixels is fast enough to move on a page, even though it is
        // short.
        Assert.Equal(1, scroll.GetNearestPage());
        Swipe(600, 300, 30); // ゆっくり半ページ未満: 戻る
        Settle();
        // Page 1 sits at -1080. A slow 300-pixel drag stays under half a page, so it snaps back
        // there.
        Assert.Equal(-1080f, scroll.container.anchoredPosition.x);
        Swipe(1000, 0, 2);
        Swipe(1000, 0, 2); // 最後のページより先へは行かない
        Settle();
        // Two long flicks from page 1 stop at page 2, the last page, at -2160.
        Assert.Equal(2, scroll.GetNearestPage());
        Assert.Equal(-2160f, scroll.container.anchoredPosition.x);
    }
}
