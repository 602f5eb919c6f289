/*
 * Requests the full badge list and the player's earned badges in one call, then adds one row per
 * badge under BadgeListContent showing its name, coin reward and whether it is earned.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

/// <summary>
/// 称号画面UI：全ての称号を、獲得したかどうかと報酬コインと一緒に並べる
/// </summary>
public class TitleBadge_UI : MonoBehaviour
{
    public Transform BadgeListContent;    // 称号リスト
    public GameObject BadgeObj;           // 称号1つ分(子に Name、Coin、Get のテキスト)

    /// <summary>
    /// 称号の取得(全ての称号と、本人の獲得した称号)
    /// </summary>
    public void BadgeGet()
    {
        StartCoroutine(Common.SendData(new Badge_Get(), BadgeGetRequest));
    }

    /// <summary>
    /// 称号の取得レスポンス
    /// </summary>
    /// <param name="Request"></param>
    public void BadgeGetRequest(string Request)
    {
        Badge_Get res = JsonConvert.DeserializeObject<Badge_Get>(Request);

        // Both halves must pass; an error in either adds no rows.
        if (res.Type.masterGet.ErrorCheck() || res.Type.userGet.ErrorCheck())
        {
            return;
        }

        foreach (Badge_Get.type.function.Master master in res.Type.masterGet.masters)
        {
            GameObject obj = Instantiate(BadgeObj, BadgeListContent);
            // A badge counts as earned when its badge_id appears in the user's list.
            bool isGet = res.Type.userGet.users.Contains(master.badge_id);

            obj.transform.Find("Name").GetComponent<Text>().LocalizeTextSet(master.badge_term_localize);
            obj.transform.Find("Coin").GetComponent<Text>().text = master.reward_coin.ToString() + " " + "コイン".localize();
            obj.transform.Find("Get").GetComponent<Text>().LocalizeTextSet(isGet ? "獲得済み" : "未獲得");
            // The copy is activated explicitly, so the BadgeObj template itself can stay inactive.
            obj.SetActive(true);
        }
    }
}
