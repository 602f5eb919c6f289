/*
 * Keeps the light's remaining battery in the saved data and shows it as hours:minutes and as a
 * gauge against the current light's maximum. It drains one second per second while its own screen
 * is the current game UI. Resume subtracts elapsed time and turns the home light and fever effect
 * off at zero. PercentSave and BatteryTimePercent carry the battery's fraction over when the light
 * type changes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ライトのバッテリー(残り時間、秒は InternalSaveData.fBatteryNowTime)
/// ホーム(Main_UI)とミニゲームセレクトで使う。表示中の画面にいる間は時間で減り、0でライトが消える
/// </summary>
public class BatteryManager : MonoBehaviour
{
    // 残り時間(時:分)とゲージ
    public Text BatteryTimeText;
    public Image BatteryGauge;

    // ライトの種別
    [HideInInspector]
    public int MainType;

    // ホームのライト(ミニゲームセレクトではなし)
    [HideInInspector]
    public MainObject mainObj;

    // ライト変更前のバッテリーの割合
    private float fPercent;

    private IEnumerator BatteryCor;

    /// <summary>
    /// バッテリーの残り時間(秒)
    /// </summary>
    public float GetBatteryTime()
    {
        return SaveData.GetInternalData().fBatteryNowTime;
    }

    /// <summary>
    /// 残り時間を表示する
    /// </summary>
    public void SetBatteryTime()
    {
        // Minutes round up, so 3601 s shows as 1:01 and any time above 0 shows at least 0:01.
        int minute = Mathf.CeilToInt(GetBatteryTime() / 60f);
        BatteryTimeText.text = string.Format("{0}:{1:00}", minute / 60, minute % 60);
        BatteryGauge.fillAmount = GetBatteryTime() / UserManager.userdata.GetMaxBatteryTime(MainType);
    }

    /// <summary>
    /// バッテリーの自動減少を始める
    /// </summary>
    public void BatteryControllerStart()
    {
        // Stopping the old coroutine first keeps a second start from draining two seconds per
        // second.
        if (BatteryCor != null)
        {
            StopCoroutine(BatteryCor);
        }
        BatteryCor = BatteryController();
        StartCoroutine(BatteryCor);
    }

    IEnumerator BatteryController()
    {
        while (true)
        {
            SetBatteryTime();
            yield return new WaitForSeconds(1f);

            // 別の画面(メニューなど)にいる間は減らさない：戻った時にTimeManagerがResumeで引く
            if (GetBatteryTime() > 0 && GameStateManager.GetGameUIInstans() == transform.root.gameObject)
            {
                Resume(1);
            }
        }
    }

    /// <summary>
    /// 経過した時間(秒)だけバッテリーを減らす(増えることはない)
    /// </summary>
    public void Resume(double Sub)
    {
        // The clamp never lets the value rise or go below 0: with 100 s left, Sub 30 gives 70, Sub
        // 200 gives 0 and Sub -5 gives 100.
        float time = Mathf.Clamp(GetBatteryTime() - (float)Sub, 0f, GetBatteryTime());
        SaveData.GetInternalData().fBatteryNowTime = time;
        SaveData.Save();

        //バッテリー切れ：ライトを消してフィーバーの演出も止める
        if (time <= 0 && mainObj)
        {
            mainObj.LightOff();
            mainObj.FeverEffectOff();
        }
    }

    /// <summary>
    /// 今のライトのバッテリーの割合を覚える(ライト変更前)
    /// </summary>
    public void PercentSave()
    {
        // Call this while MainType still names the old light; e.g. 900 of 1800 s gives 0.5, and
        // BatteryTimePercent then gives a 3600 s light 1800 s.
        fPercent = GetBatteryTime() / UserManager.userdata.GetMaxBatteryTime(MainType);
    }

    /// <summary>
    /// 覚えた割合で、新しいライトのバッテリーにする
    /// </summary>
    public void BatteryTimePercent(int type)
    {
        SaveData.GetInternalData().fBatteryNowTime = UserManager.userdata.GetMaxBatteryTime(type) * fPercent;
        SaveData.Save();
    }
}
