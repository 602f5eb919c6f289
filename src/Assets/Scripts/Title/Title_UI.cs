/*
 * Runs the title screen. Init hides the three panels, and InitLanguage picks the language from the
 * device on a first run or from saved user data. The GarrirelLogoView coroutine shows the logo
 * once per app run and then the title. LanguageSelect saves a chosen language and refreshes the
 * title.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトル画面：会社ロゴ(起動して最初の一回)、初回起動の言語選択、タイトル
/// </summary>
public class Title_UI : MonoBehaviour
{
    /// <summary>
    /// 会社ロゴを表示するならtrue(起動して最初のタイトルだけ)
    /// </summary>
    public static bool isGarrirelLogoView = true;

    public GameObject TitleObj;            // タイトル(タップでメインへ)
    public GameObject LanguageSelectObj;   // 言語選択
    public GameObject GarrirelLogoObj;     // 会社ロゴ
    public LocalizeImage TitleLogo;        // タイトルロゴ(言語ごとの画像)
    public Text TapText;                   // タップの案内

    private const float LOGO_VIEW_TIME = 2.0f;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        TitleObj.SetActive(false);
        LanguageSelectObj.SetActive(false);
        GarrirelLogoObj.SetActive(false);
    }

    /// <summary>
    /// 言語の初期化：初回起動(ユーザー未作成)なら端末の言語にして、言語選択を出す(true)
    /// </summary>
    public bool InitLanguage()
    {
        if (!EncryptedPlayerPrefs.HasKey(UserManager.TOKEN_KEY))
        {
            LocalizeLoad.eLanguage language;
            // TryParse succeeds only when the name matches an eLanguage member, such as Korean;
            // any other language falls back to English.
            if (!System.Enum.TryParse(ComManager.GetSystemLanguage().ToString(), out language))
            {
                language = LocalizeLoad.eLanguage.English;
            }
            LocalizeLoad.NowLanguage = language;
            SaveData.GetUserData().nLanguage = (int)language;
            return true;
        }

        // Clamped to 0..7, the eLanguage range, so TitleLogChange cannot index past
        // localizeImages; a saved 9 becomes 7 (Arabic).
        LocalizeLoad.NowLanguage = (LocalizeLoad.eLanguage)Mathf.Clamp(SaveData.GetUserData().nLanguage, 0, 7);
        return false;
    }

    /// <summary>
    /// タイトルのロゴと文字を今の言語にする
    /// </summary>
    public void TitleLogChange()
    {
        // localizeImages must follow the order of eLanguage.
        TitleLogo.GetComponent<Image>().sprite = TitleLogo.localizeImages[(int)LocalizeLoad.NowLanguage];
        TapText.LocalizeTextSet("画面をタップしてスタート");
    }

    /// <summary>
    /// 会社ロゴの表示(一回だけ)のあと、タイトルを出す
    /// </summary>
    public IEnumerator GarrirelLogoView()
    {
        if (isGarrirelLogoView)
        {
            GarrirelLogoObj.SetActive(true);
            yield return new WaitForSeconds(LOGO_VIEW_TIME);
            GarrirelLogoObj.SetActive(false);
            // Cleared only after the wait, so a later title in this run skips the logo; if the
            // coroutine is stopped mid-wait, the flag stays true.
            isGarrirelLogoView = false;
        }

        TitleObj.SetActive(true);
    }

    /// <summary>
    /// 言語選択ボタン
    /// </summary>
    public void LanguageSelect(int language)
    {
        LocalizeLoad.NowLanguage = (LocalizeLoad.eLanguage)language;
        SaveData.GetUserData().nLanguage = language;
        SaveData.Save();

        TitleLogChange();
        LanguageSelectObj.SetActive(false);

        ButtonSystem.ButtonEventEnd();
    }
}
