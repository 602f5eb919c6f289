/*
 * Holds the exit routines for the game's states, one coroutine per state, each logging its name
 * and then yielding so the caller can step through it or wait on it. The Main exit saves data,
 * resets the pause mode, turns off Main's buttons and calls the coin and creature updates on
 * UserManager. It then waits for ConnectingManager to stop connecting before a badge check, and
 * stops early if the connection was cancelled. BGSelect and LightSelect push the user's current
 * choice through their UI objects and wait the same way, while the mini-game exits request an
 * interstitial ad. The GetComponent calls expect ApplicationPause and UserManager to sit on this
 * same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステートの終了処理を定義する
/// </summary>
public class CloseUp : MonoBehaviour
{
    // Title時の終了処理
    public IEnumerator Title_CloseUp()
    {
        Debug.Log("Title_CloseUp");
        // Yielding null suspends for one frame, so a caller waiting on this coroutine resumes on
        // the next frame.
        yield return null;
    }

    // Main時の終了処理
    public IEnumerator Main_CloseUp()
    {
        Debug.Log("Main_CloseUp");

        // セーブ
        SaveData.Save();

        // AttachedモードをHomeに戻しておく
        this.GetComponent<ApplicationPause>().OnPauseMove();

        // 現在のステートのインスタンスを取得
        GameObject inst = GameStateManager.GetGameInstans(GameStateManager.eGameState.Non);

        // Main画面がハンドリングするボタンを無効にする
        inst.GetComponent<Main>().isHomeActive = false;

        // These two run back to back with no wait between them, and only after both does the
        // coroutine poll ConnectingManager.
        this.GetComponent<UserManager>().CoinAdd();
        this.GetComponent<UserManager>().CreatureCapture();

        // WaitWhile re-checks the lambda once per frame and resumes on the first frame that
        // isConnecting returns false.
        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());

        // A cancelled connection ends the coroutine here, so the badge check and the second wait
        // are skipped.
        if (ConnectingManager.ConnectingCancel)
        {
            yield break;
        }
        // This runs only after the first wait has finished without a cancel.
        UserManager.BadgeUpdateCheck();

        // A second wait keeps the coroutine from finishing while a connection is still active
        // after the badge check.
        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());

        if (ConnectingManager.ConnectingCancel)
        {
            yield break;
        }

        yield return null;
    }

    // Photo時の終了処理
    public IEnumerator Photo_CloseUp()
    {
        Debug.Log("Photo_CloseUp");
        // ぶっこわす
        Destroy(ScreenShot.screenShot);
        // Unity's Destroy takes effect at the end of the current frame, so the object is gone by
        // the time this yield resumes.
        yield return null;
    }

    // Shop時の終了処理
    public IEnumerator Shop_CloseUp()
    {
        Debug.Log("Shop_CloseUp");
        yield return null;
    }

    // MiniGame_1時の終了処理
    public IEnumerator MiniGame_1_CloseUp()
    {
        Debug.Log("MiniGame_1_CloseUp");

        // The same call is repeated in the five mini-game exits, and because it comes before the
        // single-frame yield, the coroutine does not wait for the ad to close.
        MovieInterstitialManager.Instance.ShowInterstitialAd(MovieInterstitialManager.eAdsType.Interstitial);

        yield return null;
    }

    // MiniGame_2時の終了処理
    public IEnumerator MiniGame_2_CloseUp()
    {
        Debug.Log("MiniGame_2_CloseUp");

        MovieInterstitialManager.Instance.ShowInterstitialAd(MovieInterstitialManager.eAdsType.Interstitial);

        yield return null;
    }

    // MiniGame_3時の終了処理
    public IEnumerator MiniGame_3_CloseUp()
    {
        Debug.Log("MiniGame_3_CloseUp");

        MovieInterstitialManager.Instance.ShowInterstitialAd(MovieInterstitialManager.eAdsType.Interstitial);

        yield return null;
    }

    // MiniGame_4時の終了処理
    public IEnumerator MiniGame_4_CloseUp()
    {
        Debug.Log("MiniGame_4_CloseUp");

        MovieInterstitialManager.Instance.ShowInterstitialAd(MovieInterstitialManager.eAdsType.Interstitial);

        yield return null;
    }

    // MiniGame_5時の終了処理
    public IEnumerator MiniGame_5_CloseUp()
    {
        Debug.Log("MiniGame_5_CloseUp");

        MovieInterstitialManager.Instance.ShowInterstitialAd(MovieInterstitialManager.eAdsType.Interstitial);

        yield return null;
    }

    // Menu時の終了処理
    public IEnumerator Menu_CloseUp()
    {
        Debug.Log("Menu_CloseUp");
        
        yield return null;
    }

    // BGSelect時の終了処理
    public IEnumerator BGSelect_CloseUp()
    {
        Debug.Log("BGSelect_CloseUp");
        // ローカルだけ、マップを変更する
        GameObject instance = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);
        // The background stored in userdata.NowBG is applied through the UI object before the
        // connection wait.
        instance.GetComponent<BGSelect_UI>().UserBgChange(UserManager.userdata.NowBG);

        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
        // If cancelled, the coroutine ends before BGSet, so the Main scene is not refreshed with
        // the new background.
        if (ConnectingManager.ConnectingCancel)
        {
            yield break;
        }

        // ローカルだけ変更したので、変更点をシーンに反映
        GameStateManager.GetGameInstans(GameStateManager.eGameState.Main).GetComponent<Main>().BGSet();

        yield return null;
    }

    // LightSelect時の終了処理
    public IEnumerator LightSelect_CloseUp()
    {
        Debug.Log("LightSelect_CloseUp");
        GameObject instance = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);
        //変更する
        instance.GetComponent<LightSelect_UI>().isChange();
        // isChange runs first, then UserLightChange receives both the light and its colour from
        // userdata.
        instance.GetComponent<LightSelect_UI>().UserLightChange(UserManager.userdata.NowLight, UserManager.userdata.NowLightColor);

        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
        // A cancel here only decides whether the final frame yield runs, since nothing else
        // follows the wait.
        if (ConnectingManager.ConnectingCancel)
        {
            yield break;
        }
        yield return null;
    }

    // Item時の終了処理
    public IEnumerator Item_CloseUp()
    {
        Debug.Log("Item_CloseUp");
        yield return null;
    }

    // Configuration時の終了処理
    public IEnumerator Configuration_CloseUp()
    {
        Debug.Log("Configuration_CloseUp");
        yield return null;
    }

    // Other時の終了処理
    public IEnumerator Other_CloseUp()
    {
        Debug.Log("Other_CloseUp");
        yield return null;
    }

    // PictureMenu時の終了処理
    public IEnumerator PictureMenu_CloseUp()
    {
        Debug.Log("PictureMenu_CloseUp");
        yield return null;
    }

    // CreaturePicture時の終了処理
    public IEnumerator CreaturePicture_CloseUp()
    {
        Debug.Log("CreaturePicture_CloseUp");
        yield return null;
    }

    // LightPicture時の終了処理 
    public IEnumerator LightPicture_CloseUp()
    {
        Debug.Log("LightPicture_CloseUp");
        yield return null;
    }

    // MiniGameSelect時の終了処理
    public IEnumerator MiniGameSelect_CloseUp()
    {
        Debug.Log("MiniGameSelect_CloseUp");
        // This is the same OnPauseMove call as in Main_CloseUp, but without the save or the
        // connection waits.
        this.GetComponent<ApplicationPause>().OnPauseMove();

        yield return null;
    }


    // TitleBadge時の終了処理
    public IEnumerator TitleBadge_CloseUp()
    {
        Debug.Log("TitleBadge_CloseUp");
        yield return null;
    }

    /// <summary>
    /// The Notice and Help exits only log and yield one frame, like the other empty exits.
    /// </summary>
    public IEnumerator Notice_CloseUp()
    {
        Debug.Log("Notice_CloseUp");
        yield return null;
    }

    public IEnumerator Help_CloseUp()
    {
        Debug.Log("Help_CloseUp");
        yield return null;
    }
}
