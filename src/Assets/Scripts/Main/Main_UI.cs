/*
 * Drives a HUD with a coin counter, a day/night dial, a news notice list, rewarded-ad prompts, a
 * fever timer or fever button, and a slide-out menu tab. Update finds a Main component through
 * GameStateManager and then polls it each frame to turn the dial. Update also refreshes the fever
 * widgets each frame until the static bFeverUpdate flag turns off. The ad buttons open
 * MessageManager dialogs, and answers to the dialogs that pass this object come back through
 * OnYES, OnNO and OnOK, where the id picks the coin or fever ad. Opening and closing the menu run
 * as coroutines that animate MenuTab's width and share the isMenuOpen flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

public class Main_UI : MonoBehaviour 
    , IYESNOMessage
    , IOKMessage {

    public BatteryManager batteryManager;
    public Text CoinText;

    /// <summary>
    /// The tab's width slides between 0 when closed and 600 when open over 0.25 seconds, while its
    /// height stays at 270.
    /// </summary>
    private const float MENU_MOVE_TIME = 0.25f;
    private const float MENU_OPEN_X = 600;
    private const float MENU_CLOSE_X = 0;
    private const float MENU_Y = 270;

    public RectTransform MenuTab;
    public GameObject BookObj;

    public GameObject FeverObj;
    public Text FeverTimeText;

    public GameObject FeverButtonObj;

    public GameObject NoticeObj;

    public Transform NewsContent;
    public GameObject NewsObj;

    public Transform DayAndNightIcon;

    public SpriteChange DayAndNight;

    /// <summary>
    /// True only from the end of MenuOpen until the start of MenuClose; Update uses it to close the
    /// menu on any mouse-button release.
    /// </summary>
    private bool isMenuOpen = false;

    /// <summary>
    /// Found by FeverTimeView; while it is null, Update skips the day/night dial and the fever
    /// widgets.
    /// </summary>
    private Main main;

    /// <summary>
    /// Static so other code can re-arm the fever widgets; FeverTimeView sets it false once neither
    /// the timer nor the button should show, and from then on the widgets stay as they are until it
    /// is set true again, as Start does.
    /// </summary>
    public static bool bFeverUpdate = true;

    // Use this for initialization
    void Start () {
        bFeverUpdate = true;
    }
    
    public void CoinViewUpdate(int num)
    {
        // N0 gives group separators and no decimals, e.g. 1234567 becomes 1,234,567 under a
        // culture that groups with commas.
        CoinText.text = num.ToString("N0");
    }

    // Update is called once per frame
    void Update()
    {
        // A release anywhere closes an open menu; MenuClose clears isMenuOpen at once, so later
        // releases during the slide don't start a second close.
        if (Input.GetMouseButtonUp(0) && isMenuOpen)
        {
            StartCoroutine(MenuClose());
        }

        FeverTimeView();

        if (main)
        {
            // The angle adds 180 times the ratio of GetFlowOfTime to Main.FLOW_OF_TIME to a base
            // of 180 when GetBrightness is true, or 0 when it is false.
            DayAndNightIcon.SetLocalEulerAnglesZ(((main.GetBrightness())?180:0) + ((main.GetFlowOfTime() / Main.FLOW_OF_TIME) * 180));
            // The sprite index is 0 while GetNowFlowOfTime is true and 1 otherwise.
            DayAndNight.Change((main.GetNowFlowOfTime() == true) ? 0 : 1);
        }
    }

    public void NoticeOpen(System.Collections.Generic.List<News_Get.type.function.NewsList> data)
    {
        // Destroy is deferred to the end of the frame, so the old children stay in place and
        // childCount doesn't shrink while this loop walks them.
        for (int i = 0; i < NewsContent.childCount; i++)
        {
            Destroy(NewsContent.GetChild(i).gameObject);
        }

        for (int i = 0; i < data.Count; i++)
        {
            // Each entry is a clone of the NewsObj template parented under NewsContent and filled
            // through its Title and Text children; it is activated afterwards, so it shows whether
            // or not the template is active.
            var obj = Instantiate(NewsObj, NewsContent);

            var Title = obj.transform.Find("Title").GetComponent<Text>();
            var Text = obj.transform.Find("Text").GetComponent<Text>();

            Title.LocalizeFontSet();
            Title.text = data[i].news_title;
            Text.LocalizeFontSet();
            Text.text = data[i].news_content;

            obj.SetActive(true);
        }

        // An empty list still opens the notice, just with no entries.
        NoticeObj.SetActive(true);
    }

    public void NoticeClose()
    {
        NoticeObj.SetActive(false);

        ButtonSystem.ButtonEventEnd();
    }

    public void CoinAdButton()
    {
        // When no rewarded movie is ready, an OK dialog replaces the ad prompt; either way the
        // button event is ended.
        if (AdfurikunMovieRewardUtility.instance.isPreparedMovieReward())
        {
            SingletonMonoBehaviour<MessageManager>.Instance.MessageView(
                new MessageManager.MessageTask("", "",
                MessageManager.eMessageType.ADS_Coin, this.gameObject));
        }
        else
        {
            SingletonMonoBehaviour<MessageManager>.Instance.MessageView(
                new MessageManager.MessageTask("ごめんね".localize(), "今は広告が見れないよ！".localize(),
                MessageManager.eMessageType.OK, this.gameObject));
        }

        ButtonSystem.ButtonEventEnd();
    }

    public void FeverAdButton()
    {
        // The fever ad is offered only while the battery has time left; otherwise an OK notice is
        // shown without a receiver object.
        if (batteryManager.GetBatteryTime() > 0)
        {
 

            // Id 1 sends a YES answer to the fever case in OnYES.
            SingletonMonoBehaviour<MessageManager>.Instance.MessageView(
            new MessageManager.MessageTask("", "",
                MessageManager.eMessageType.ADS_Fever, this.gameObject, 1));
        }
        else
        {
            SingletonMonoBehaviour<MessageManager>.Instance.MessageView(
            new MessageManager.MessageTask("確認".localize(), "バッテリーが切れています。".localize() + "\n" + "ミニゲームをして充電しよう！".localize(),
            MessageManager.eMessageType.OK));
        }

        ButtonSystem.ButtonEventEnd();
    }

    public void OnYES(int id)
    {
        // The prompt is closed before the ad is requested; if ShowRewardedAd returns false, an
        // apology dialog with this object as receiver follows, and its OK lands in OnOK. Ids other
        // than 0 and 1 only close the prompt.
        SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();

        switch (id)
        {
            case 0:
                if (!SingletonMonoBehaviour<MovieRewardManager>.Instance
                    .ShowRewardedAd(MovieRewardManager.eAdsType.Coin))
                {
                    SingletonMonoBehaviour<MessageManager>.Instance.MessageView(
                        new MessageManager.MessageTask("ごめんね".localize(), "今は広告が見れないよ！".localize(),
                        MessageManager.eMessageType.OK, this.gameObject));
                }
                break;

            case 1:
                if (!SingletonMonoBehaviour<MovieRewardManager>.Instance
                    .ShowRewardedAd(MovieRewardManager.eAdsType.Fever))
                {
                    SingletonMonoBehaviour<MessageManager>.Instance.MessageView(
                        new MessageManager.MessageTask("ごめんね".localize(), "今は広告が見れないよ！".localize(),
                        MessageManager.eMessageType.OK, this.gameObject));
                }
                break;
        }
    }

    public void OnNO(int id)
    {
        SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();
    }

    public void OnOK(int id)
    {
        SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();
    }

    public void FeverTimeView()
    {
        // Nothing else runs until a Main is found on the instance GameStateManager returns for
        // eGameState.Non; the frame that finds it doesn't refresh the widgets, so refreshing
        // starts on the next frame.
        if (!main)
        {
            var GmInstance = GameStateManager.GetGameInstans(GameStateManager.eGameState.Non);
            if (GmInstance.GetComponent<Main>())
            {
                main = GmInstance.GetComponent<Main>();
            }

        }
        else
        {
            // 常に表示は良くないので
            if (bFeverUpdate)
            {

                // フィーバー中の場合 

                if (main.GetFever())
                {
                    // The activeSelf checks keep SetActive from being called every frame when the
                    // state hasn't changed.
                    if (!FeverObj.activeSelf)
                    {
                        FeverObj.SetActive(true);
                    }

                    if (FeverButtonObj.activeSelf)
                    {
                        FeverButtonObj.SetActive(false);
                    }

                    // Shows a whole number, so a fractional time such as 12.6 is rounded to 13.
                    FeverTimeText.text = main.GetFeverTime().ToString("0");
                }
                else
                {
                    // フィーバー中でない
                    // 条件あり フィーバー中ではなく、
                    // 時間経過やボタン押下で、フィーバータイムが起動していない時に
                    // ボタン表示
                    if (AdfurikunMovieRewardUtility.instance.isPreparedMovieReward() && SaveData.GetInternalData().FeverWaitTime == string.Empty)
                    {
                        if (FeverObj.activeSelf)
                        {
                            FeverObj.SetActive(false);
                        }

                        if (!FeverButtonObj.activeSelf)
                        {
                            FeverButtonObj.SetActive(true);
                        }
                    }
                    else
                    {
                        if (FeverObj.activeSelf)
                        {
                            FeverObj.SetActive(false);
                        }

                        if (FeverButtonObj.activeSelf)
                        {
                            FeverButtonObj.SetActive(false);
                        }

                        // Both widgets now stay hidden until bFeverUpdate is set true again, so a
                        // fever that starts later doesn't appear until then.
                        bFeverUpdate = false;
                    }
                }
            }

        }
    }

    public void BookButton()
    {
        // A press while the menu is open only ends the button event; the close comes from Update's
        // mouse-release check.
        if (isMenuOpen)
        {
            ButtonSystem.ButtonEventEnd();
            return;
        }

        StartCoroutine(MenuOpen());
    }

    /// <summary>
    /// メニューが開いてる間のコルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator MenuOpen()
    {
        // GetComponents returns the MotionSetting components in their order on BookObj; the first
        // plays when opening, and the second plays after closing in MenuClose.
        BookObj.GetComponents<MotionSetting>()[0].StartMove();
        //開く処理
        float time = 0;

        MenuTab.sizeDelta = new Vector2(MENU_CLOSE_X, MENU_Y);

        // The control points repeat each end value. time grows by deltaTime / 0.25 per frame,
        // which is about 15 frames at 60 fps. The loop can exit with time below 1, so the width is
        // snapped to exactly MENU_OPEN_X afterwards.
        while (time <= 1)
        {
            MenuTab.sizeDelta = new Vector2(Curve.Bezier3(MENU_CLOSE_X, MENU_CLOSE_X, MENU_OPEN_X, MENU_OPEN_X, time), MENU_Y);

            time += Time.deltaTime / MENU_MOVE_TIME;
            yield return null;
        }

        MenuTab.sizeDelta = new Vector2(MENU_OPEN_X, MENU_Y);

        // Set only after the slide finishes, so a mouse release during opening doesn't trigger a
        // close.
        isMenuOpen = true;

        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// メニューが閉じるコルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator MenuClose()
    {
        // Cleared before the slide, so Update won't start another close on later releases and
        // BookButton can open the menu again.
        isMenuOpen = false;
        //閉じる処理

        float time = 0;

        MenuTab.sizeDelta = new Vector2(MENU_OPEN_X, MENU_Y);

        while (time <= 1)
        {
            MenuTab.sizeDelta = new Vector2(Curve.Bezier3(MENU_OPEN_X, MENU_OPEN_X, MENU_CLOSE_X, MENU_CLOSE_X, time), MENU_Y);

            time += Time.deltaTime / MENU_MOVE_TIME;
            yield return null;
        }

        MenuTab.sizeDelta = new Vector2(MENU_CLOSE_X, MENU_Y);

        BookObj.GetComponents<MotionSetting>()[1].StartMove();

        ButtonSystem.ButtonEventEnd();
    }
}
