/*
 * One shop entry of a given eItemType, holding its product data and price as filled in by Shop_UI.
 * ShopSetting copies the sold-out flags, price, level and, for backgrounds, the picture into the
 * UI. BuyButton maps the tapped entry to a purchase view, a category number from 0 to 4 and the
 * price, then calls Shop_UI.BuyViewOpen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ショップの商品一つ(ライト・色・明るさ・バッテリー・背景)
/// Shop_UIがItemDataListなどを入れて複製し、ShopSettingで表示する
/// 押されたら購入確認(Shop_UI.BuyViewOpen)を開く
/// </summary>
public class ShopItem : MonoBehaviour
{
    public enum eItemType
    {
        BackGround,//背景
        Light,//ライト
        Color,//色
        Power,//明るさ
        Battery,//バッテリーの保ち
    }
    public eItemType type;

    /// <summary>
    /// 商品データ(色は6色ぶん、ほかは1つ)
    /// </summary>
    [System.Serializable]
    public class ItemData
    {
        public int ProductId;//商品ID
        public bool isSoldOut;//売り切れ
        public int ItemId;//ライトNo・背景ID
    }
    public List<ItemData> ItemDataList = new List<ItemData>();

    public int CoinNum;//値段
    public int BuyNum;//買ったレベル(明るさ・バッテリー)
    public GameObject NotLight;//ライトを持っていない時のカバー
    public Shop_UI UIManager;

    public List<GameObject> SoldOutList = new List<GameObject>();//売り切れ表示(ItemDataListと同じ順)
    public Text CoinText;
    public Text BuyNumText;
    public Image BGImage;//背景の絵(背景のみ)

    //ライトNo順の購入確認
    static readonly Shop_UI.eBuyView[] LightBuyView = {
        Shop_UI.eBuyView.LightModel1, Shop_UI.eBuyView.LightModel2, Shop_UI.eBuyView.LightModel3,
        Shop_UI.eBuyView.LightModel4, Shop_UI.eBuyView.LightModel5, Shop_UI.eBuyView.LightModel6,
    };

    /// <summary>
    /// 表示の更新
    /// </summary>
    public void ShopSetting()
    {
        // SoldOutList needs at least as many entries as ItemDataList; entries beyond that count
        // are not touched.
        for (int i = 0; i < ItemDataList.Count; i++)
        {
            SoldOutList[i].SetActive(ItemDataList[i].isSoldOut);
        }
        // N0 adds group separators, e.g. 12500 shows as 12,500 in an English-style culture.
        CoinText.text = CoinNum.ToString("N0");
        BuyNumText.text = BuyNum.ToString();

        if (type == eItemType.BackGround)
        {
            // Backgrounds hold a single item, so its ItemId picks the sprite.
            BGImage.sprite = SingletonMonoBehaviour<AssetBundleManager>.Instance.BGSpriteGet(ItemDataList[0].ItemId);
        }
    }

    /// <summary>
    /// 商品ボタン：購入確認を開く(売り切れ・ライトなしは開かない)
    /// </summary>
    /// <param name="index">ItemDataListの番号(色は0～5)</param>
    public void BuyButton(int index)
    {
        ItemData data = ItemDataList[index];
        // A sold-out item or an active NotLight cover opens no view, but ButtonEventEnd still
        // runs.
        if (!data.isSoldOut && !NotLight.activeSelf)
        {
            switch (type)
            {
                case eItemType.Light:
                    // ItemId 1 to 6 maps to LightModel1 to LightModel6 through the table.
                    UIManager.BuyViewOpen(LightBuyView[data.ItemId - 1], data.ProductId, 0, CoinNum);
                    break;
                case eItemType.Color:
                    // Colors pick the view by offset from Color1, e.g. index 3 gives the value
                    // three past Color1.
                    UIManager.BuyViewOpen(Shop_UI.eBuyView.Color1 + index, data.ProductId, 1, CoinNum);
                    break;
                case eItemType.Power:
                    UIManager.BuyViewOpen(Shop_UI.eBuyView.Power, data.ProductId, 2, CoinNum);
                    break;
                case eItemType.Battery:
                    UIManager.BuyViewOpen(Shop_UI.eBuyView.Battery, data.ProductId, 3, CoinNum);
                    break;
                case eItemType.BackGround:
                    UIManager.BuyViewOpen(Shop_UI.eBuyView.BG, data.ProductId, 4, CoinNum, data.ItemId);
                    break;
            }
        }
        ButtonSystem.ButtonEventEnd();
    }
}
