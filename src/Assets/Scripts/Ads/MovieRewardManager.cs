/*
 * Plays a rewarded video and, only from the player's completion callback, reports the view to the
 * server and grants the reward. The reward is either coins through CoinGetEffect or a fever time
 * on the Main game object. The enum's int value is what goes into Ads_Show, so reordering the enum
 * changes what the server receives.
 */
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 動画リワード広告(Adfurikun)：見終わったら報酬を渡し、見たことをサーバーに報告する(Ads_Show)
/// </summary>
public class MovieRewardManager : SingletonMonoBehaviour<MovieRewardManager>
{
    public enum eAdsType
    {
        Coin,   // コイン
        Fever,  // フィーバータイム
    }

    // 動画を見てもらえるコイン
    private const int ADS_COIN = 100;

    /// <summary>
    /// 動画を再生する
    /// </summary>
    /// <returns>動画の準備ができていなければfalse</returns>
    public bool ShowRewardedAd(eAdsType type)
    {
        if (!AdfurikunMovieRewardUtility.instance.isPreparedMovieReward())
        {
            return false;
        }
        // The reward runs only inside this callback. When the video is not ready, nothing is
        // granted and the method returns false.
        AdfurikunMovieRewardUtility.instance.playMovieReward(() => RewardGet(type));
        return true;
    }

    // 見終わった：報酬
    private void RewardGet(eAdsType type)
    {
        StartCoroutine(Common.SendData(new Ads_Show((int)type), AdsShowRequest));

        switch (type)
        {
            case eAdsType.Coin:
                // Coins fly from the centre of the screen, and true sends them to the server at
                // once.
                SingletonMonoBehaviour<CoinGetEffect>.Instance.GetEffectStart(new Vector2(Screen.width / 2f, Screen.height / 2f), ADS_COIN, true);
                break;
            case eAdsType.Fever:
                // The fever coroutine is started on Main, not on this manager, so it runs and
                // stops with that object.
                Main main = GameStateManager.GetGameInstans(GameStateManager.eGameState.Main).GetComponent<Main>();
                main.StartCoroutine(main.FeverTimeStart());
                UserManager.UserSaveActionSend(User_SaveAction.eAction.CAUSED_FEVER_TIME);
                break;
        }
    }

    // 広告の報告
    public void AdsShowRequest(string Request)
    {
        // The reply is only checked for errors; nothing else in it is used.
        Ads_Show res = JsonConvert.DeserializeObject<Ads_Show>(Request);
        res.ErrorCheck();
    }
}
