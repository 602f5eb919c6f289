/*
 * Settings screen controller. On start it copies the current BGM and SE source volumes into the
 * sliders, redraws the push-notification pair and marks the saved language button. The slider
 * callbacks pass their values to AudioManager. The push and language buttons write the choice into
 * the shared user data and save it at once. Each language button also sends the language name
 * through UserManager and switches to the Title state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Configuration_UI : MonoBehaviour
{
    public Slider BGMSlider;                                      // BGMボリューム
    public Slider SESlider;                                       // SEボリューム

    // ON-OFF
    public Sprite[] OnOffSprite = new Sprite[2];

    // プッシュ通知
    public Image[] PushNotificationButton = new Image[2];

    // 言語切替
    public List<Image> LocalizeButton = new List<Image>();


    private void Start()
    {
        // The sliders start from the live source volumes rather than from saved values, so they
        // match what is playing now.
        BGMSlider.value = AudioManager.Instance.AttachBGMSource.volume;
        SESlider.value = AudioManager.Instance.AttachSESource.volume;

        // Reuses the button handler to draw the saved state; this also writes the same flag back,
        // saves and calls ButtonSystem.ButtonEventEnd.
        PushNotification(SaveData.GetUserData().bPushNotification);

        // 言語切り替え用データがおかしかったら
        if (SaveData.GetUserData().nLanguage == -1)
        {
            // -1 is treated as an unset language and replaced with Japanese before it is used as a
            // list index below.
            SaveData.GetUserData().nLanguage = (int)LocalizeLoad.eLanguage.Japanese;
        }
        // Only marks the saved language; the other buttons keep whatever sprite they already have.
        LocalizeButton[SaveData.GetUserData().nLanguage].sprite = OnOffSprite[0];
    }

    private void Update()
    {

    }

    /// <summary>
    /// プッシュ通知ボタン（ON、OFF）
    /// </summary>
    /// <param name="flag"></param>
    public void PushNotification(bool flag)
    {
        // The sprites are swapped rather than tinted, so the pair shows one on and one off.
        if (flag)
        {
            PushNotificationButton[0].sprite = OnOffSprite[0];
            PushNotificationButton[1].sprite = OnOffSprite[1];
        }
        else
        {
            PushNotificationButton[0].sprite = OnOffSprite[1];
            PushNotificationButton[1].sprite = OnOffSprite[0];
        }

        // The flag is saved as soon as it is pressed, so the setting is kept even if the screen is
        // left without using the close button.
        SaveData.GetUserData().bPushNotification = flag;
        SaveData.Save();
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    public void CloseButton()
    {
        // Takes the first active UI entry whose first state is Title or Main and leaves through
        // it: from Title back to Title, from Main to Menu. If no active entry matches, no state
        // change happens, but the button event still ends.
        for (int i = 0; i < GameStateManager.Instance.GameUIList.Count; i++)
        {
            if (GameStateManager.Instance.GameUIList[i].isActive == true)
            {
                if (GameStateManager.Instance.GameUIList[i].MyState[0] == GameStateManager.eGameState.Title)
                {
                    // Reset before the state change, so the flag is false when the Title state
                    // starts.
                    Title_UI.isGarrirelLogoView = false;
                    GameStateManager.Instance.StateChange(GameStateManager.eGameState.Title);
                    break;
                }
                else if (GameStateManager.Instance.GameUIList[i].MyState[0] == GameStateManager.eGameState.Main)
                {
                    GameStateManager.Instance.StateChange(GameStateManager.eGameState.Menu);
                    break;
                }
            }
        }
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// BGM音量調整
    /// </summary>
    public void BGMVolumeChange()
    {
        // The slider value goes straight to AudioManager; nothing is saved here.
        AudioManager.Instance.BGMChangeVolume(BGMSlider.value);
    }

    /// <summary>
    /// SE音量調整
    /// </summary>
    public void SEVolumeChange()
    {
        AudioManager.Instance.SEChangeVolume(SESlider.value);
    }

    /// <summary>
    /// 言語切替
    /// </summary>
    public void LocalizeChange(int Language)
    {
        // 予期せぬ値が入っていたら日本語に変更
        if (SaveData.GetUserData().nLanguage == -1)
        {
            SaveData.GetUserData().nLanguage = (int)LocalizeLoad.eLanguage.Japanese;
        }
        // Unmarks the previously saved language before marking the new one. Example: saved 1 and
        // Language 3 turns button 1 off, button 3 on and stores 3. If Language equals the saved
        // value, the second assignment turns that button back on.
        LocalizeButton[SaveData.GetUserData().nLanguage].sprite = OnOffSprite[1];

        LocalizeButton[Language].sprite = OnOffSprite[0];

        SaveData.GetUserData().nLanguage = Language;

        SaveData.Save();
    }

    /// <summary>
    /// 日本語
    /// </summary>
    public void JapaneseButton()
    {
        // Every language button follows the same order: set the runtime language, update the saved
        // choice and the buttons, send the enum name from ToString to UserManager, then switch to
        // the Title state.
        LocalizeLoad.NowLanguage = LocalizeLoad.eLanguage.Japanese;

        LocalizeChange((int)LocalizeLoad.NowLanguage);
        UserManager.UserLanguageChangeSend(LocalizeLoad.NowLanguage.ToString());
        GameStateManager.Instance.StateChange(GameStateManager.eGameState.Title);
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// 英語
    /// </summary>
    public void EnglishButton()
    {
        LocalizeLoad.NowLanguage = LocalizeLoad.eLanguage.English;

        LocalizeChange((int)LocalizeLoad.NowLanguage);
        UserManager.UserLanguageChangeSend(LocalizeLoad.NowLanguage.ToString());
        GameStateManager.Instance.StateChange(GameStateManager.eGameState.Title);
        ButtonSystem.ButtonEventEnd();
    }

    public void SimplifiedCharactersButton()
    {
        LocalizeLoad.NowLanguage = LocalizeLoad.eLanguage.ChineseSimplified;

        LocalizeChange((int)LocalizeLoad.NowLanguage);
        UserManager.UserLanguageChangeSend(LocalizeLoad.NowLanguage.ToString());
        GameStateManager.Instance.StateChange(GameStateManager.eGameState.Title);
        ButtonSystem.ButtonEventEnd();
    }

    public void TraditionalChineseButton()
    {
        LocalizeLoad.NowLanguage = LocalizeLoad.eLanguage.ChineseTraditional;

        LocalizeChange((int)LocalizeLoad.NowLanguage);
        UserManager.UserLanguageChangeSend(LocalizeLoad.NowLanguage.ToString());
        GameStateManager.Instance.StateChange(GameStateManager.eGameState.Title);
        ButtonSystem.ButtonEventEnd();
    }

    public void HindiButton()
    {
        LocalizeLoad.NowLanguage = LocalizeLoad.eLanguage.Hindi;

        LocalizeChange((int)LocalizeLoad.NowLanguage);
        UserManager.UserLanguageChangeSend(LocalizeLoad.NowLanguage.ToString());
        GameStateManager.Instance.StateChange(GameStateManager.eGameState.Title);
        ButtonSystem.ButtonEventEnd();
    }

    public void KoreanButton()
    {
        LocalizeLoad.NowLanguage = LocalizeLoad.eLanguage.Korean;

        LocalizeChange((int)LocalizeLoad.NowLanguage);
        UserManager.UserLanguageChangeSend(LocalizeLoad.NowLanguage.ToString());
        GameStateManager.Instance.StateChange(GameStateManager.eGameState.Title);
        ButtonSystem.ButtonEventEnd();
    }

    public void SpanishButton()
    {
        LocalizeLoad.NowLanguage = LocalizeLoad.eLanguage.Spanish;

        LocalizeChange((int)LocalizeLoad.NowLanguage);
        UserManager.UserLanguageChangeSend(LocalizeLoad.NowLanguage.ToString());
        GameStateManager.Instance.StateChange(GameStateManager.eGameState.Title);
        ButtonSystem.ButtonEventEnd();
    }

    public void ArabicButton()
    {
        LocalizeLoad.NowLanguage = LocalizeLoad.eLanguage.Arabic;

        LocalizeChange((int)LocalizeLoad.NowLanguage);
        UserManager.UserLanguageChangeSend(LocalizeLoad.NowLanguage.ToString());
        GameStateManager.Instance.StateChange(GameStateManager.eGameState.Title);
        ButtonSystem.ButtonEventEnd();
    }
}
