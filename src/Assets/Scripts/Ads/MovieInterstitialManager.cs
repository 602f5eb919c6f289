/*
 * Counts minigame plays and arms one interstitial video on every third play. Both the counter and
 * the armed flag live only in this component. NextInterstitialCheck must run once per play, and
 * ShowInterstitialAd spends the armed flag.
 */
using UnityEngine;

/// <summary>
/// 動画インタースティシャル広告(Adfurikun)：ミニゲームを何回か遊ぶごとに、ミニゲームを出る時に流す
/// </summary>
public class MovieInterstitialManager : SingletonMonoBehaviour<MovieInterstitialManager>
{
    public enum eAdsType
    {
        Interstitial,
    }

    // 何回ごとに流すか
    private const int INTERSTITIAL_CNT = 3;

    private int nPlayCnt = 0;
    private bool isNext = false;

    /// <summary>
    /// ミニゲームを1回遊んだ：回数がたまったら次に流す
    /// </summary>
    public void NextInterstitialCheck()
    {
        nPlayCnt++;
        if (nPlayCnt >= INTERSTITIAL_CNT)
        {
            nPlayCnt = 0;
            isNext = true;
        }
    }

    /// <summary>
    /// 流す番なら広告を流す
    /// </summary>
    public void ShowInterstitialAd(eAdsType type)
    {
        // When the video is not ready, the flag stays set, so the ad is tried again at the next
        // call instead of being dropped.
        if (!isNext || !AdfurikunMovieInterstitialUtility.instance.isPreparedMovieInterstitial())
        {
            return;
        }
        isNext = false;
        AdfurikunMovieInterstitialUtility.instance.playMovieInterstitial();
    }
}
