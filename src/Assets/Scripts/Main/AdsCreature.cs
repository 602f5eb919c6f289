/*
 * Counts how long the player spends on the home screen with the light still on, and after five
 * minutes of that shows a pigeon that stays until used. Time comes from Update while playing and
 * from Resume for time away, and both go through TimeAdd, which stops counting while the pigeon is
 * present. Tapping the pigeon on an active home offers a coin video, and the pigeon leaves only
 * once the ad actually starts.
 */
using UnityEngine;

/// <summary>
/// 広告の生き物(ハト)：明かりのついたホームにしばらくいると来て、タップすると動画広告でコインをくれる
/// 来ているか・待った時間は InternalSaveData.bAdsCreature, fAdsCreatureTime
/// </summary>
public class AdsCreature : MonoBehaviour, IYESNOMessage
{
    // ハトが来るまでの時間(秒)
    private const float ADS_CREATURE_TIME = 5 * 60f;

    // ハト(タップでAdsButton)
    public GameObject AdsObj;

    [HideInInspector]
    public BatteryManager batteryManager;

    private Main main;

    void Start()
    {
        // Needs a SwarmManager on the same object; the saved flag brings back a pigeon that had
        // already arrived.
        main = GetComponent<SwarmManager>().main;
        AdsObj.SetActive(SaveData.GetInternalData().bAdsCreature);
    }

    void Update()
    {
        // ホームで明かりがついている間だけ待つ
        if (main.isHomeActive && batteryManager && batteryManager.GetBatteryTime() > 0)
        {
            TimeAdd(Time.deltaTime);
        }
    }

    /// <summary>
    /// 留守の間、明かりがついていた時間だけ進める
    /// </summary>
    public void Resume(double Sub)
    {
        // Time away counts only up to the battery left, e.g. 600 s away with 120 s left adds 120
        // s; the cap reads fBatteryNowTime as it stands at this call.
        TimeAdd(Mathf.Clamp((float)Sub, 0f, SaveData.GetInternalData().fBatteryNowTime));
        SaveData.Save();
    }

    private void TimeAdd(float time)
    {
        InternalSaveData data = SaveData.GetInternalData();
        if (data.bAdsCreature)
        {
            return;
        }

        data.fAdsCreatureTime += time;
        // The timer restarts at 0, so the next count begins only after this pigeon leaves.
        if (data.fAdsCreatureTime >= ADS_CREATURE_TIME)
        {
            data.bAdsCreature = true;
            data.fAdsCreatureTime = 0;
            AdsObj.SetActive(true);
            SaveData.Save();
        }
    }

    /// <summary>
    /// ハトをタップ：動画を見るか聞く
    /// </summary>
    public void AdsButton()
    {
        if (main.isHomeActive)
        {
            SingletonMonoBehaviour<MessageManager>.Instance.MessageView(
                new MessageManager.MessageTask("", "", MessageManager.eMessageType.ADS_Coin, gameObject));
        }
        ButtonSystem.ButtonEventEnd();
    }

    public void OnYES(int id)
    {
        SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();

        // If no ad can be shown, the pigeon and its saved flag stay.
        if (!SingletonMonoBehaviour<MovieRewardManager>.Instance.ShowRewardedAd(MovieRewardManager.eAdsType.Coin))
        {
            SingletonMonoBehaviour<MessageManager>.Instance.MessageView(
                new MessageManager.MessageTask("ごめんね".localize(), "今は広告が見れないよ！".localize()));
            return;
        }

        UserManager.UserSaveActionSend(User_SaveAction.eAction.SHOW_ADF_FROM_PIGEONS);

        // ハトは帰る
        SaveData.GetInternalData().bAdsCreature = false;
        SaveData.Save();
        AdsObj.SetActive(false);
    }

    public void OnNO(int id)
    {
        SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();
    }
}
