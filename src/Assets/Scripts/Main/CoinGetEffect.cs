/*
 * Adds coins to the user at once, then moves a copy of a hidden "+N" text from a screen point to
 * the coin counter over half a second. When the coins were not sent to the server, the shown coin
 * count rises only after the flight ends, so the counter changes as the coin lands.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// コインが画面の位置からコイン表示へ飛ぶ演出。コインはここで加算する
/// </summary>
public class CoinGetEffect : SingletonMonoBehaviour<CoinGetEffect>
{
    // 飛ぶ時間
    private const float EFFECT_TIME = 0.5f;

    // 飛ぶコイン(枚数のテキスト)
    public Text CoinObj;

    void Awake()
    {
        CoinObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// コインを加算して飛ばす
    /// </summary>
    /// <param name="pos">画面の位置</param>
    /// <param name="coin">枚数</param>
    /// <param name="ServerUpdate">すぐサーバーに送るか</param>
    public void GetEffectStart(Vector2 pos, int coin, bool ServerUpdate)
    {
        // Coins are added before the animation starts, so the data is already updated even if the
        // effect is cut short.
        UserManager.CoinUp(coin, ServerUpdate);
        StartCoroutine(EffectCor(pos, coin, ServerUpdate));
    }

    IEnumerator EffectCor(Vector2 pos, int coin, bool ServerUpdate)
    {
        Text obj = Instantiate(CoinObj, transform);
        obj.text = "+" + coin.ToString("N0");
        obj.gameObject.SetActive(true);

        GameObject ui = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);
        Main_UI main = ui ? ui.GetComponent<Main_UI>() : null;
        // Without the main UI, the coin flies straight up to the top edge above its starting
        // point.
        Vector3 target = main ? main.CoinText.transform.position : new Vector3(pos.x, Screen.height, 0);

        // time goes from 0 to 1 in steps of deltaTime/0.5, so at 60 fps the flight takes about 30
        // frames.
        for (float time = 0; time < 1f; time += Time.deltaTime / EFFECT_TIME)
        {
            obj.transform.position = Vector3.Lerp(pos, target, Curve.Bezier3(0, 0, 1, 1, time));
            yield return null;
        }
        Destroy(obj.gameObject);

        // 送っていないコインは見た目に足す(送ったコインはサーバーの返事で表示される)
        if (!ServerUpdate)
        {
            UserManager.userdata.ViewCoin += coin;
            if (main)
            {
                main.CoinViewUpdate(UserManager.userdata.ViewCoin);
            }
        }
    }
}
