/*
 * Drives the auto-recovery battery screen, where the player picks a count between zero and the
 * number of batteries owned and adds it to the saved used total. UseNum holds the pending count.
 * The up and down handlers clamp it, and UPDownButtonColorChange greys out whichever direction
 * cannot move. The count is applied either through a server request whose response handler updates
 * the totals, or locally by UseButton. Both paths add UseNum to nAutoBatteryUsed, reset it, save,
 * close the panel and refresh the counters.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class Item_UI : MonoBehaviour
{
    public GameObject ItemUsedObj;

    public Text ItemUsedCnt_1;        // 画面上部の自動回復バッテリー
    public Text ItemUsedCnt_2;        // 自動回復バッテリー画面の表示

    public Text ItemHaveCnt_1;        // 画面上部の自動回復バッテリー
    public Text ItemHaveCnt_2;        // 自動回復バッテリー画面の表示

    public Text ItemUseNum;           // データを使用する数
    public Image UpButton;            // 使用する数を増やすボタン
    public Image DownButton;          // 使用する数を減らすボタン

    /// <summary>
    /// Pending number to use, kept between 0 and UserManager.userdata.nPurchase_BatteryGet by the
    /// up and down handlers; reset to 0 when the panel opens or a use is applied.
    /// </summary>
    private int UseNum = 0;

    private void Start()
    {

    }

    private void Update()
    {

    }

    /// <summary>
    /// アイテム使用処理
    /// </summary>
    /// <param name="num"></param>
    public void PurchaseShopUseItem(int num)
    {
        // The response handler applies the current UseNum, not num, so UseNum must still hold the
        // chosen count when the response arrives.
        StartCoroutine(Common.SendData(new PurchaseShop_UseItem(num),
                                       PurchaseShopUseItemRequest));
    }

    /// <summary>
    /// データ更新処理
    /// </summary>
    /// <param name="Request"></param>
    public void PurchaseShopUseItemRequest(string Request)
    {
        PurchaseShop_UseItem data = JsonConvert.DeserializeObject<PurchaseShop_UseItem>(Request);

        // On an error response nothing is saved and UseNum keeps its value.
        if (data.ErrorCheck())
        {
            ButtonSystem.ButtonEventEnd();
            return;
        }

        SaveData.GetUserData().nAutoBatteryUsed += UseNum;
        UseNum = 0;
        SaveData.Save();

        ItemUsedObjSetActive(false);
        ItemInit();
        MessageManager.Instance.MessageView(new MessageManager.MessageTask("確認".localize(), "自動回復バッテリーを使用しました。".localize(), MessageManager.eMessageType.OK));

        // Takes the purchased battery count from the response's Type.Function data.
        UserManager.userdata.nPurchase_Battery = data.Type.Function.purchase_battery_count;

        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// アイテム使用のUPとDOWNボタンの文字色変更
    /// </summary>
    private void UPDownButtonColorChange()
    {
        int getCnt = UserManager.userdata.nPurchase_BatteryGet;

        // Grey (0.5) marks a direction that cannot change the count and white marks an active one.
        // Example with 3 owned: UseNum 0 greys Down, UseNum 3 greys Up, and 1 or 2 leaves both
        // white.
        if (getCnt == 0)
        {
            // 増減できないようにする
            UpButton.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            DownButton.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }
        else
        {
            // 使用するバッテリーの総数が0以下の場合
            if (0 >= UseNum)
            {
                UpButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                DownButton.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            }
            // 現在使用しようとしているバッテリーの持ってる数より多い
            else if (getCnt <= UseNum)
            {
                UpButton.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
                DownButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
            else
            {
                UpButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                DownButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
        }
        ItemUseNum.text = UseNum.ToString();       // テキスト設定
    }

    /// <summary>
    /// アイテム使用の数を増やすボタンを押したとき
    /// </summary>
    public void UseNumUpButton()
    {
        int Up = UseNum + 1;
        int getCnt = UserManager.userdata.nPurchase_BatteryGet;

        // Example: owning 2 with UseNum 2 gives Up 3, which fails the check, so the count stays at
        // 2 and only the colours and text are refreshed.
        if (getCnt >= Up)
        {
            UseNum = Up;
        }
        UPDownButtonColorChange();
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// アイテム使用の数を減らすボタンを押したとき
    /// </summary>
    public void UseNumDownButton()
    {
        int Down = UseNum - 1;

        // Stops at zero; the display is refreshed either way.
        if (0 <= Down)
        {
            UseNum = Down;
        }
        UPDownButtonColorChange();
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// アイテム情報系の初期化処理
    /// </summary>
    public void ItemInit()
    {
        // Refreshes only the counters at the top of the screen; the panel's own counters are set
        // in ItemUsedMove.
        ItemUsedCnt_1.text = SaveData.GetUserData().nAutoBatteryUsed.ToString();
        ItemHaveCnt_1.text = UserManager.userdata.nPurchase_BatteryGet.ToString();
    }

    /// <summary>
    /// 指定数で使用するボタン
    /// </summary>
    public void UseButton()
    {
        // Does nothing while a network request is in progress.
        if (ConnectingManager.Instance.isConnecting() == true)
        {
            ButtonSystem.ButtonEventEnd();
            return;
        }

        if (UseNum == 0)
        {
            MessageManager.Instance.MessageView(new MessageManager.MessageTask("確認".localize(), "使用数を選択してください。".localize(), MessageManager.eMessageType.OK));
            ButtonSystem.ButtonEventEnd();
            return;
        }

        // Applies the count locally without a server request, with the same save, close and
        // refresh steps as the response handler.
        SaveData.GetUserData().nAutoBatteryUsed += UseNum;
        UseNum = 0;
        SaveData.Save();
        ItemUsedObjSetActive(false);
        ItemInit();
        MessageManager.Instance.MessageView(new MessageManager.MessageTask("確認".localize(), "自動回復バッテリーを使用しました。".localize(), MessageManager.eMessageType.OK));
        ButtonSystem.ButtonEventEnd();
    }

    public void ItemUsedObjSetActive(bool flag)
    {
        ItemUsedObj.SetActive(flag);
    }

    public void ItemUsedMove()
    {
        ItemUsedObjSetActive(true);
        // UseNum is reset before the colour update, so the panel opens at zero with Down greyed.
        UseNum = 0;
        UPDownButtonColorChange();

        ItemUsedCnt_2.text = SaveData.GetUserData().nAutoBatteryUsed.ToString();
        ItemHaveCnt_2.text = UserManager.userdata.nPurchase_BatteryGet.ToString();

        ButtonSystem.ButtonEventEnd();
    }
}
