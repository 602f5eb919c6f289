/*
 * Runs the daily login bonus as a coroutine. It builds one row per bonus day and shows the list
 * until BonusClose hides it. It then turns on the slot, waits for the slot to finish, and destroys
 * its own object. GetisSlot reports true from the start until the slot ends, so callers can wait
 * on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ログインボーナス(その日初めてのログイン)：ボーナスの一覧を見せてから、スロット
/// 一覧の報酬はログイン時にサーバーが渡している。スロットのコインはSlotManagerがCoinGetEffectで加算する
/// </summary>
public class LogInBonus : MonoBehaviour
{
    // 報酬の種類(kind)の名前
    private static readonly string[] RewardName = { "", "コイン", "自動回復バッテリー" };

    // ボーナスの一覧
    public GameObject BonusObj;
    // 一日分を並べる所
    public Transform BonusContent;
    // 一日分(子に Day, Reward, Check)
    public GameObject DayObj;

    public SlotManager slotManager;

    /// <summary>
    /// Starts true, so a caller that checks before BonusStart runs still waits.
    /// </summary>
    private bool isSlot = true;

    /// <summary>
    /// ログインボーナスの開始(スロットが終わるまで)
    /// </summary>
    public IEnumerator BonusStart(Login_Login.type.function.Bonus bonus)
    {
        isSlot = true;

        for (int i = 0; i < bonus.list.Count; i++)
        {
            var obj = Instantiate(DayObj, BonusContent);
            obj.transform.Find("Day").GetComponent<Text>().LocalizeTextSet("日目", 0, new List<float> { i + 1 });
            // kind indexes RewardName directly; only 1 and 2 have names, and 0 gives an empty one.
            obj.transform.Find("Reward").GetComponent<Text>().text = bonus.list[i].num + " " + RewardName[bonus.list[i].kind].localize();
            // 今日の分に印
            obj.transform.Find("Check").gameObject.SetActive(i == bonus.index);
            obj.SetActive(true);
        }
        BonusObj.SetActive(true);

        // The coroutine waits here until BonusClose deactivates the list.
        yield return new WaitWhile(() => BonusObj.activeSelf);

        // スロット
        slotManager.gameObject.SetActive(true);

        // The null check also ends the wait if the slot object is destroyed.
        yield return new WaitWhile(() => slotManager && slotManager.GetisSlot());

        // The flag is cleared before Destroy.
        isSlot = false;
        Destroy(gameObject);
    }

    /// <summary>
    /// 一覧を閉じる
    /// </summary>
    public void BonusClose()
    {
        BonusObj.SetActive(false);
        ButtonSystem.ButtonEventEnd();
    }

    public bool GetisSlot()
    {
        return isSlot;
    }
}
