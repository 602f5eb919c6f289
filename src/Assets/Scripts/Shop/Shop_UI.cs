/*
 * Drives the shop screen: it fetches coin-shop and purchase-shop catalogs from the server through
 * Common.SendData, turns the coin-shop rows into a list of item templates for the selected light
 * model or for backgrounds, and shows that list two items per page in the SetPos slots. Choosing
 * an item opens a confirmation panel through BuyViewOpen, which stores the product, buy type and
 * price that PayButton and CoinShopPay later send; a successful payment refreshes user data and
 * rebuilds the current view. NowShopView, NowPage and ViewShopList are shared by the tab, page and
 * swipe handlers, and until CoinShopGetRequest has filled CoinShopData the tabs show an empty
 * list. The purchase shop keeps PurchaseItemData, whose order must match the count and price label
 * lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using System;
using UnityEngine.Purchasing;

public class Shop_UI : MonoBehaviour
{
    public GameObject ColorShop;
    public GameObject BatteryShop;
    public GameObject PowerShop;
    public GameObject BGShop;
    public Text Page;
    public GameObject RightArrow;
    public GameObject LeftArrow;
    /// <summary>
    /// Item templates for the current view, in display order; Init clones entries starting at
    /// NowPage*2 into the slots. Light-view entries are shared scene objects such as ColorShop,
    /// while background-view entries are clones made by BGSelectButton and are destroyed when a
    /// view is rebuilt.
    /// </summary>
    [HideInInspector]
    public List<GameObject> ViewShopList = new List<GameObject>();
    /// <summary>
    /// The two on-screen slots of a page; index 0 shows ViewShopList[NowPage*2] and index 1 the
    /// entry after it.
    /// </summary>
    public GameObject[] SetPos = new GameObject[2];
    /// <summary>
    /// One tab image per light model, indexed by model number minus one; TabImage[1] marks the
    /// selected model and TabImage[0] the others.
    /// </summary>
    public List<Image> LightModelTabList = new List<Image>();
    public Sprite[] TabImage = new Sprite[2];

    public List<GameObject> LightTabParent = new List<GameObject>();
    public List<Image> LightTabButtonImage = new List<Image>();
    public GameObject BGTabParent;
    public Image BGTabButtonImage;
    /// <summary>
    /// First light model number opened by each light tab: tab 0 opens model 1 and tab 1 opens model
    /// 6.
    /// </summary>
    int[] LightPageFirstNo = new int[2] { 1, 6 };

    public GameObject BuyView;
    public List<GameObject> BuyImageList = new List<GameObject>();
    public Text BuyName;
    public Text BuyText;
    public Text BuyCoinText;
    public GameObject BuyBlackOut;

    public Text CoinText;

    public Image ShopSelectImage;
    public Sprite[] ShopSelectSprite = new Sprite[2];
    public Text ShopSelectText;
    public GameObject ShopObj;
    public GameObject PurchaseShopObj;
    public Text Purchase_BatteryNumText;

    public List<Text> PurchaseNumTextList = new List<Text>();
    public List<Text> PurchaseMoneyTextList = new List<Text>();

    public GameObject PurchaseBuyViewObj;
    public Text PurchaseChargesBatteryText;
    public Text PurchaseBuyViewNameText;
    public Text PurchaseBuyViewMoneyText;

    /// <summary>
    /// 1-based light model number, used as the light_id filter and, minus one, as the
    /// LightModelTabList index.
    /// </summary>
    private int NowSelectLightModel = 1;
    private int SelectPurchaseId;

    /// <summary>
    /// Order matters: BuyViewOpen casts the value to index BuyImageList, so that list must hold one
    /// panel per value in this order, with LightModel5 and LightModel6 at 13 and 14, after BG.
    /// </summary>
    public enum eBuyView
    {
        Color1,//赤
        Color2,//橙
        Color3,//緑
        Color4,//みずいろ
        Color5,//青
        Color6,//紫
        LightModel1,//犬
        LightModel2,//ハムスター
        LightModel3,//くま
        LightModel4,//ウサギ
        Battery,//電池
        Power,//ライト
        BG,//背景
        LightModel5,//ペンギン
        LightModel6,//ラッコ
    }

    /// <summary>
    /// Flattened rows of every light-model shop list; LightModelSelectButton filters them by
    /// light_id and dispatches on buy_type.
    /// </summary>
    private List<CoinShop_Get.type.function.shopListData> CoinShopData = new List<CoinShop_Get.type.function.shopListData>();
    private List<CoinShop_Get.type.function.shopBGListData> CoinBGShopData = new List<CoinShop_Get.type.function.shopBGListData>();

    /// <summary>
    /// Purchase-shop items in server order; index i pairs with PurchaseNumTextList[i] and
    /// PurchaseMoneyTextList[i], and SelectPurchaseId indexes into it.
    /// </summary>
    public List<PurchaseShop_Get.type.function.Item> PurchaseItemData = new List<PurchaseShop_Get.type.function.Item>();

    /// <summary>
    /// Zero-based page; each page shows two items, so page 2 starts at ViewShopList[4].
    /// </summary>
    private int NowPage;
    /// <summary>
    /// 0 while a light tab is shown, 1 for the background tab, 2 for the purchase shop.
    /// </summary>
    private int NowShopView;

    /// <summary>
    /// Filled by BuyViewOpen and sent by CoinShopPay; SelectCoin is only compared locally with the
    /// user's coins in PayButton.
    /// </summary>
    private int SelectBuyType;
    private int SelectBuyId;
    private int SelectCoin;

    public void CoinShopGet()
    {
        StartCoroutine(Common.SendData(new CoinShop_Get(), CoinShopGetRequest));
    }

    public void CoinShopPay()
    {
        // Sends the product and buy type stored by the last BuyViewOpen call, so that call must
        // come first.
        StartCoroutine(Common.SendData(new CoinShop_Pay(SelectBuyId,SelectBuyType), CoinShopPayRequest));
    }

    public void PurchaseShopGet()
    {
        StartCoroutine(Common.SendData(new PurchaseShop_Get(), PurchaseShopGetRequest));
    }

    public void CoinShopGetRequest(string Request)
    {
        CoinShop_Get Response = JsonConvert.DeserializeObject<CoinShop_Get>(Request);

        // On an error reply the cached shop data and the current view are left as they were.
        if (Response.ErrorCheck())
        {
            return;
        }

        // The nested server lists are flattened into one list in order; for example, lists of 4
        // and 3 rows give 7 entries.
        CoinShopData.Clear();
        for (int i = 0; i < Response.Type.Function.shopLists.Count; i++)
        {
            for(int j = 0;j < Response.Type.Function.shopLists[i].Count;j++)
            {
                CoinShopData.Add(Response.Type.Function.shopLists[i][j]);
            }
        }

        CoinBGShopData.Clear();
        for (int i = 0; i < Response.Type.Function.backgroundLists.Count; i++)
        {
            CoinBGShopData.Add(Response.Type.Function.backgroundLists[i]);
        }

        // Resets to the first page of the first light tab; LightTabButton(0) opens model
        // LightPageFirstNo[0] and builds its view.
        NowPage = 0;

        NowShopView = 0;

        LightTabButton(0);
    }

    public void CoinShopPayRequest(string Request)
    {
        CoinShop_Pay Response = JsonConvert.DeserializeObject<CoinShop_Pay>(Request);

        // The button event is ended here because PayUpDate, which ends it on success, is not
        // started on this path.
        if (Response.ErrorCheck())
        {
            ButtonSystem.ButtonEventEnd();
            return;
        }

        // PayUpDate refreshes user data before rebuilding, so the sold-out flags and coin count
        // reflect the purchase.
        StartCoroutine(PayUpDate());

        //通知バッチの更新
        UserManager.BadgeUpdateCheck();
    }

    public void PurchaseShopGetRequest(string Request)
    {
        PurchaseShop_Get Response = JsonConvert.DeserializeObject<PurchaseShop_Get>(Request);

        if (Response.ErrorCheck())
        {
            return;
        }


        // A new list replaces the old one, so repeated fetches don't duplicate items.
        PurchaseItemData = new List<PurchaseShop_Get.type.function.Item>();

        for (int i = 0; i < Response.Type.Function.shopLists.Count; i++)
        {
            // Only as many count labels as exist are filled; items beyond them are still stored.
            if (PurchaseNumTextList.Count > i)
            {
                PurchaseNumTextList[i].text = string.Format(TextExtension.localize("回分"), Response.Type.Function.shopLists[i].add_num);
                PurchaseNumTextList[i].LocalizeFontSet();
            }
            PurchaseItemData.Add(Response.Type.Function.shopLists[i]);
        }

        Purchase_BatteryNumSet();

        // The Purchaser is given the same list that PurchaseMoneyTextSet later matches price texts
        // against by purchase_id.
        GetComponent<Purchaser>().InitializePurchasing(PurchaseItemData);
    }

    /// <summary>
    /// Takes a map from purchase_id to display price and writes each price into the money label at
    /// the index of the matching item; keys with no matching item are ignored, and items with no
    /// key keep their old text.
    /// </summary>
    public void PurchaseMoneyTextSet(Dictionary<string, string> money)
    {
        foreach(string key in money.Keys)
        {
            for(int i = 0;i < PurchaseItemData.Count;i++)
            {
                if(key == PurchaseItemData[i].purchase_id)
                {
                    PurchaseMoneyTextList[i].text = money[key];
                }
            }
        }
    }

    public void Purchase_BatteryNumSet()
    {
        Purchase_BatteryNumText.text = UserManager.userdata.nPurchase_BatteryGet.ToString();
    }

    /// <summary>
    /// UserGet starts a refresh; waiting while ConnectingManager reports a connection holds the
    /// rebuild until new userdata has arrived, and if the connection was cancelled nothing below
    /// runs.
    /// </summary>
    public IEnumerator PayUpDate()
    {
        GameStateManager.Instance.GetComponent<UserManager>().UserGet();
        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting() == true);
        if (ConnectingManager.ConnectingCancel)
        {
            yield break;
        }

        // Rebuilds whichever coin view is open so isSoldOut and BuyNum read the refreshed
        // userdata.
        switch (NowShopView)
        {
            case 0:
                LightModelSelectButton(NowSelectLightModel);
                break;
            case 1:
                BGSelectButton();
                break;
        }
        CoinViewUpdate(UserManager.userdata.nCoin);

        MessageManager.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("確認"), TextExtension.localize("購入しました。"), MessageManager.eMessageType.OK));
        // Closes the confirmation panel after the success message is queued.
        ShopBackButton();
        ButtonSystem.ButtonEventEnd();
    }

    public void ShopCloseButton()
    {
        // Leaving is refused while the store is initialising or purchasing, or while any request
        // is running.
        if (Purchaser.IsPurchaserInitialize() || Purchaser.IsPurchasing() || ConnectingManager.Instance.isConnecting())
        {
            ButtonSystem.ButtonEventEnd();
            return;
        }

        GameStateManager.Instance.StateChange(GameStateManager.eGameState.Main);
    }

    /// <summary>
    /// Shows light tab Index (0 or 1, the range of LightPageFirstNo), hides the background tab and
    /// opens that tab's first light model; SpriteChange index 0 goes on the chosen tab button and 1
    /// on every other tab button, including the background one.
    /// </summary>
    public void LightTabButton(int Index)
    {
        for(int i = 0; i < LightTabParent.Count;i++)
        {
            LightTabParent[i].SetActive(false);
        }
        LightTabParent[Index].SetActive(true);

        BGTabParent.SetActive(false);

        NowPage = 0;
        NowShopView = 0;

        LightModelSelectButton(LightPageFirstNo[Index]);

        for (int i = 0; i < LightTabButtonImage.Count; i++)
        {
            LightTabButtonImage[i].GetComponent<SpriteChange>().Change(1);
        }
        LightTabButtonImage[Index].GetComponent<SpriteChange>().Change(0);
        BGTabButtonImage.GetComponent<SpriteChange>().Change(1);
    }

    /// <summary>
    /// Switches to the background view on page 0; the light tab buttons and panels are all set to
    /// their unselected state.
    /// </summary>
    public void BGTabButton()
    {
        BGTabParent.SetActive(true);
        for (int i = 0; i < LightTabParent.Count; i++)
        {
            LightTabParent[i].SetActive(false);
        }

        NowPage = 0;
        NowShopView = 1;

        BGSelectButton();

        for (int i = 0; i < LightTabButtonImage.Count; i++)
        {
            LightTabButtonImage[i].GetComponent<SpriteChange>().Change(1);
        }
        BGTabButtonImage.GetComponent<SpriteChange>().Change(0);
    }

    public List<GameObject> LightShop = new List<GameObject>();

    /// <summary>
    /// Builds ViewShopList for light model no (1-based) from CoinShopData, then shows its current
    /// page.
    /// </summary>
    public void LightModelSelectButton(int no)
    {
        LightModelTabList[NowSelectLightModel - 1].sprite = TabImage[0];
        LightModelTabList[no - 1].sprite = TabImage[1];

        NowSelectLightModel = no;

        // Only background clones are destroyed; light views reuse scene objects such as ColorShop,
        // which must survive to be configured again.
        for (int i = 0; i < ViewShopList.Count; i++)
        {
            if (ViewShopList[i].GetComponent<ShopItem>().type == ShopItem.eItemType.BackGround)
            {
                Destroy(ViewShopList[i].gameObject);
            }
        }

        ViewShopList.Clear();

        // Set by the model's own row (buy_type 0); colour, power and battery rows read it to show
        // NotLight, so the model row must precede them in CoinShopData or the overlay behaves as
        // if the model were not owned.
        bool HaveLight = false;

        // buy_type selects the template: 0 the model itself, 1 a colour, 2 power, 3 battery; other
        // values are skipped. The templates themselves are edited, and Init later clones them.
        for (int i = 0; i < CoinShopData.Count; i++)
        {
            if (CoinShopData[i].light_id != NowSelectLightModel)
            {
                continue;
            }

            switch(CoinShopData[i].buy_type)
            {
                case 0:
                    // One light template per model, indexed by light_id minus one.
                    ViewShopList.Add(LightShop[CoinShopData[i].light_id - 1]);
                    ShopItem ViewShopItem_LightBuy = LightShop[CoinShopData[i].light_id - 1].GetComponent<ShopItem>();
                    ViewShopItem_LightBuy.ItemDataList[0].ProductId = CoinShopData[i].product_id;
                    ViewShopItem_LightBuy.ItemDataList[0].isSoldOut = UserManager.userdata.GetHaveLightModel(CoinShopData[i].light_id);
                    ViewShopItem_LightBuy.CoinNum = CoinShopData[i].buy_coin;
                    ViewShopItem_LightBuy.ItemDataList[0].ItemId = CoinShopData[i].light_id;
                    HaveLight = UserManager.userdata.GetHaveLightModel(CoinShopData[i].light_id);
                    break;
                case 1:

                    // All colour rows share the single ColorShop panel, so it is added once and
                    // each row fills its own ItemDataList slot.
                    if(!ViewShopList.Contains(ColorShop))
                    {
                        ViewShopList.Add(ColorShop);
                    }
                    ShopItem ViewShopItem_Color = ColorShop.GetComponent<ShopItem>();
                    int index = 0;
                    int colorNo = CoinShopData[i].color_no;
                    // Maps colour numbers 1 to 6 onto slots 0 to 5; any other number leaves index
                    // at 0.
                    switch (colorNo)
                    {
                        case 1:
                            index = 0;
                            break;
                        case 2:
                            index = 1;
                            break;
                        case 3:
                            index = 2;
                            break;
                        case 4:
                            index = 3;
                            break;
                        case 5:
                            index = 4;
                            break;
                        case 6:
                            index = 5;
                            break;
                    }
                    ViewShopItem_Color.ItemDataList[index].ProductId = CoinShopData[i].product_id;
                    ViewShopItem_Color.ItemDataList[index].isSoldOut = UserManager.userdata.GetHaveLightColor(CoinShopData[i].light_id,colorNo);
                    // CoinNum belongs to the whole panel, so the last colour row's price is the
                    // one kept.
                    ViewShopItem_Color.CoinNum = CoinShopData[i].buy_coin;
                    ViewShopItem_Color.NotLight.SetActive(!HaveLight);
                    break;
                case 2:
                    ViewShopList.Add(PowerShop);
                    ShopItem ViewShopItem_Power = PowerShop.GetComponent<ShopItem>();
                    ViewShopItem_Power.ItemDataList[0].ProductId = CoinShopData[i].product_id;
                    // Sold out once the owned count reaches the limit: a limit of 5 with 5 owned
                    // gives true, with 4 owned false.
                    ViewShopItem_Power.ItemDataList[0].isSoldOut = CoinShopData[i].purchase_limit <= UserManager.userdata.GetHaveLightPower(CoinShopData[i].light_id) ? true : false;
                    ViewShopItem_Power.CoinNum = CoinShopData[i].buy_coin;

                    ViewShopItem_Power.BuyNum = UserManager.userdata.GetHaveLightPower(CoinShopData[i].light_id);
                    ViewShopItem_Power.NotLight.SetActive(!HaveLight);
                    break;
                case 3:
                    ViewShopList.Add(BatteryShop);
                    ShopItem ViewShopItem_Battery = BatteryShop.GetComponent<ShopItem>();
                    ViewShopItem_Battery.ItemDataList[0].ProductId = CoinShopData[i].product_id;
                    ViewShopItem_Battery.ItemDataList[0].isSoldOut = CoinShopData[i].purchase_limit <= UserManager.userdata.GetHaveLightBattery(CoinShopData[i].light_id) ? true : false;
                    ViewShopItem_Battery.CoinNum = CoinShopData[i].buy_coin;
                    ViewShopItem_Battery.BuyNum = UserManager.userdata.GetHaveLightBattery(CoinShopData[i].light_id);
                    ViewShopItem_Battery.NotLight.SetActive(!HaveLight);
                    break;
            }
        }


        // Shown at NowPage, which LightTabButton resets to 0 while a PayUpDate rebuild keeps the
        // current page.
        StartCoroutine(Init(NowPage));
        ButtonSystem.ButtonEventEnd();
    }

    public void BGSelectButton()
    {
        // The light model tab is drawn unselected; NowSelectLightModel is kept so the next light
        // view can reset that tab's image.
        LightModelTabList[NowSelectLightModel - 1].sprite = TabImage[0];

        // Clones from the previous background view are destroyed before new ones are made.
        for (int i = 0; i < ViewShopList.Count; i++)
        {
            if (ViewShopList[i].GetComponent<ShopItem>().type == ShopItem.eItemType.BackGround)
            {
                Destroy(ViewShopList[i].gameObject);
            }
        }

        ViewShopList.Clear();

        for (int i = 0;i < CoinBGShopData.Count;i++)
        {
            // Only rows with buy_type 4 become background items.
            if (CoinBGShopData[i].buy_type != 4)
            {
                continue;
            }
            // Each background gets its own clone because a template carries one item's data in
            // ItemDataList[0].
            GameObject BG = Instantiate(BGShop);
            ViewShopList.Add(BG);
            ShopItem ViewBGItem = BG.GetComponent<ShopItem>();
            ViewBGItem.ItemDataList[0].ProductId = CoinBGShopData[i].product_id;
            ViewBGItem.ItemDataList[0].ItemId = CoinBGShopData[i].background_id;
            ViewBGItem.ItemDataList[0].isSoldOut = UserManager.userdata.GetHaveBG(CoinBGShopData[i].background_id);
            ViewBGItem.CoinNum = CoinBGShopData[i].buy_coin;
        }
        StartCoroutine(Init(NowPage));
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// Moves on only if the next page has at least one item: with 5 items on page 1 the next start
    /// 4 is below 5, so page 2 opens; on page 2 the start 6 is not, so nothing happens.
    /// </summary>
    public void RightArrowButton()
    {
        int nextPage = NowPage + 1;
        int nextViewPos = nextPage * 2;
        if (ViewShopList.Count > nextViewPos)
        {
            StartCoroutine(Init(nextPage));
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_Page", 0);
        }

        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// Any page from 0 up is allowed, so on page 0 the computed start of -2 is refused.
    /// </summary>
    public void LeftArrowButton()
    {
        int nextPage = NowPage - 1;
        int nextViewPos = nextPage * 2;
        if (-1 < nextViewPos)
        {
            StartCoroutine(Init(nextPage));
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_Page", 0);
        }

        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// The left arrow is hidden on page 0; the right arrow is hidden when nothing lies past this
    /// page's two slots, e.g. 4 items on page 1 (slots 2 and 3) gives 3 &lt;= 3, hidden.
    /// </summary>
    void ArrowActiveSet()
    {
        int viewPos = NowPage * 2;
        LeftArrow.SetActive(true);
        RightArrow.SetActive(true);
        
        if (viewPos == 0)
        {
            LeftArrow.SetActive(false);
        }
        if (ViewShopList.Count - 1 <= viewPos + 1)
        {
            RightArrow.SetActive(false);
        }
    }

    /// <summary>
    /// Shows page page: clears both slots, clones up to two templates from ViewShopList into them,
    /// gives each clone this controller and lets it set itself up, then after one frame updates the
    /// arrows and page counter.
    /// </summary>
    public IEnumerator Init(int page)
    {
        NowPage = page;

        int StartIndex = NowPage * 2;
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < SetPos[i].transform.childCount; j++)
            {
                Destroy(SetPos[i].transform.GetChild(j).gameObject);
            }
            // DetachChildren empties the slots at once, since Destroy only removes the objects at
            // the end of the frame.
            SetPos[i].transform.DetachChildren();
        }

        for (int i = 0; i < 2; i++)
        {
            // On the last page of an odd item count the second slot stays empty.
            if (ViewShopList.Count > StartIndex + i)
            {
                // Clones are placed at the slot's origin and activated explicitly, so the
                // templates may be inactive.
                GameObject item = Instantiate(ViewShopList[StartIndex + i], SetPos[i].transform);
                item.transform.localPosition = Vector3.zero;
                item.GetComponent<ShopItem>().UIManager = this;
                item.GetComponent<ShopItem>().ShopSetting();
                item.SetActive(true);
            }


        }

        yield return null;

        ArrowActiveSet();

        // Page counter as current/total, rounding the total up: 5 items on page 0 give 1/3.
        Page.text = string.Concat(NowPage+1 ,"/", Mathf.Ceil(ViewShopList.Count / 2f));



    }

    /// <summary>
    /// Fills the coin-shop confirmation panel for type and stores ProductId, BuyType and coin for
    /// PayButton and CoinShopPay; BackGrandID is read only for eBuyView.BG.
    /// </summary>
    public void BuyViewOpen(eBuyView type, int ProductId, int BuyType ,int coin, int BackGrandID = 0)
    {
        // All preview images are hidden before the one at index (int)type is shown.
        for (int i = 0; i < BuyImageList.Count; i++)
        {
            BuyImageList[i].SetActive(false);
        }
        switch (type)
        {
            case eBuyView.Color1:
                BuyName.LocalizeTextSet("あか");
                BuyText.LocalizeTextSet("赤色説明");
                // N0 formats with group separators and no decimals, e.g. 12000 shows as 12,000
                // under a comma-grouping culture.
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.Color2:
                BuyName.LocalizeTextSet("オレンジ");
                BuyText.LocalizeTextSet("橙色説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.Color3:
                BuyName.LocalizeTextSet("みどり");
                BuyText.LocalizeTextSet("緑色説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.Color4:
                BuyName.LocalizeTextSet("みずいろ");
                BuyText.LocalizeTextSet("水色説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.Color5:
                BuyName.LocalizeTextSet("あお");
                BuyText.LocalizeTextSet("青色説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.Color6:
                BuyName.LocalizeTextSet("むらさき");
                BuyText.LocalizeTextSet("紫色説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.LightModel1:
                BuyName.LocalizeTextSet("イヌ");
                BuyText.LocalizeTextSet("イヌ説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.LightModel2:
                BuyName.LocalizeTextSet("ハムスター");
                BuyText.LocalizeTextSet("ハムスター説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.LightModel3:
                BuyName.LocalizeTextSet("クマ");
                BuyText.LocalizeTextSet("クマ説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.LightModel4:
                BuyName.LocalizeTextSet("ウサギ");
                BuyText.LocalizeTextSet("ウサギ説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.LightModel5:
                BuyName.LocalizeTextSet("ペンギン");
                BuyText.LocalizeTextSet("ペンギン説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.LightModel6:
                BuyName.LocalizeTextSet("ラッコ");
                BuyText.LocalizeTextSet("ラッコ説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.Battery:
                BuyName.LocalizeTextSet("バッテリーの保ち");
                // The battery description is filled with the value 30.
                BuyText.LocalizeTextSet("バッテリーの保ち説明",0, new List<float> { 30 });

                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.Power:
                BuyName.LocalizeTextSet("ライトの明るさ");
                BuyText.LocalizeTextSet("ライトの明るさ説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
            case eBuyView.BG:
                // Background rows come from the BackGround CSV by id; column 1 is the name key,
                // and that key with 説明 appended is the description key.
                string[] CSVData = CSVLoad.CSVData["BackGround"].GetNoData(BackGrandID);
                // The background preview sprite goes on the first child of that preview object.
                BuyImageList[(int)type].transform.GetChild(0).GetComponent<Image>().sprite = SingletonMonoBehaviour<AssetBundleManager>.Instance.BGSpriteGet(BackGrandID);
                BuyName.LocalizeTextSet(CSVData[1]);
                BuyText.LocalizeTextSet(CSVData[1] + "説明");
                BuyCoinText.text = coin.ToString("N0");
                break;
        }

        BuyCoinText.LocalizeFontSet();
        BuyImageList[(int)type].SetActive(true);
        SelectBuyType = BuyType;
        SelectBuyId = ProductId;
        SelectCoin = coin;
        BuyView.SetActive(true);
        BuyBlackOut.SetActive(true);
    }

    /// <summary>
    /// Refuses while a request is running, and checks the stored price against the user's coins
    /// before contacting the server; e.g. a price of 500 with 300 coins shows the shortage message
    /// instead.
    /// </summary>
    public void PayButton()
    {
        if (ConnectingManager.Instance.isConnecting())
        {
            ButtonSystem.ButtonEventEnd();
            return;
        }

        if (SelectCoin > UserManager.userdata.nCoin)
        {
            MessageManager.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("確認"), TextExtension.localize("コインが足りないので購入できません。"), MessageManager.eMessageType.OK));
            ButtonSystem.ButtonEventEnd();
            return;
        }
        else
        {
            CoinShopPay();
        }
    }

    public void ShopBackButton()
    {
        BuyView.SetActive(false);
        BuyBlackOut.SetActive(false);
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// Toggles between the coin shop (views 0 and 1) and the purchase shop (view 2); the button
    /// shows the label of the mode it will switch to.
    /// </summary>
    public void ShopSelectChange()
    {
        if (Purchaser.IsPurchaserInitialize() || Purchaser.IsPurchasing() || ConnectingManager.Instance.isConnecting())
        {
            ButtonSystem.ButtonEventEnd();
            return;
        }

        if (NowShopView == 0 || NowShopView == 1)
        {
            NowShopView = 2;
            ShopSelectImage.sprite = ShopSelectSprite[1];
            ShopSelectText.LocalizeTextSet("通常アイテム");
            ShopObj.SetActive(false);
            // The purchase catalog is fetched again each time this shop is entered.
            PurchaseShopGet();

        }
        else if (NowShopView == 2)
        {
            // Returning restores view 1 if the background tab was last open, else 0, so a later
            // PayUpDate rebuilds the right view.
            NowShopView = BGTabParent.activeSelf ? 1 : 0;
            ShopSelectImage.sprite = ShopSelectSprite[0];
            ShopSelectText.LocalizeTextSet("オートアイテム");
            ShopObj.SetActive(true);
            PurchaseShopObj.SetActive(false);
        }

        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// Purchase-shop overload: copies the count and price already shown for item index into its
    /// confirmation panel and remembers index as SelectPurchaseId for PurchaseButton.
    /// </summary>
    public void BuyViewOpen(int index)
    {
        PurchaseChargesBatteryText.text = PurchaseNumTextList[index].text;
        PurchaseChargesBatteryText.LocalizeFontSet();

        PurchaseBuyViewNameText.text = TextExtension.localize("自動回復バッテリー") + " " + PurchaseNumTextList[index].text;
        PurchaseBuyViewNameText.LocalizeFontSet();

        PurchaseBuyViewMoneyText.text = PurchaseMoneyTextList[index].text;
        PurchaseNumTextList[index].LocalizeFontSet();

        PurchaseBuyViewObj.SetActive(true);
        BuyBlackOut.SetActive(true);

        SelectPurchaseId = index;

        ButtonSystem.ButtonEventEnd();
    }

    public void BuyViewClose()
    {
        PurchaseBuyViewObj.SetActive(false);
        BuyBlackOut.SetActive(false);
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// Each guard ends the button event and returns; otherwise the store is asked to buy the
    /// purchase_id of the item chosen in BuyViewOpen(int).
    /// </summary>
    public void PurchaseButton()
    {
        if (ConnectingManager.Instance.isConnecting())
        {
            ButtonSystem.ButtonEventEnd();
            return;
        }

        if (Purchaser.IsPurchaserInitialize())
        {
            ButtonSystem.ButtonEventEnd();
            return;
        }

        if(Purchaser.IsPurchasing())
        {
            ButtonSystem.ButtonEventEnd();
            return;
        }

        Debug.Log("purchase_id:" + PurchaseItemData[SelectPurchaseId].purchase_id);
        Debug.Log("purchase_name:" + PurchaseItemData[SelectPurchaseId].purchase_name);
        Debug.Log("price:" + PurchaseItemData[SelectPurchaseId].price);
        Debug.Log("add_num:" + PurchaseItemData[SelectPurchaseId].add_num);

        GetComponent<Purchaser>().BuyProductID(PurchaseItemData[SelectPurchaseId].purchase_id);

        ButtonSystem.ButtonEventEnd();
    }

	// Use this for initialization
	void Start ()
    {


    }

    /// <summary>
    /// Puts the screen back in coin-shop mode with the purchase shop hidden; NowShopView is left
    /// unchanged.
    /// </summary>
    public void Init()
    {
        ShopSelectImage.sprite = ShopSelectSprite[0];
        ShopSelectText.LocalizeTextSet("オートアイテム");
        ShopObj.SetActive(true);
        PurchaseShopObj.SetActive(false);
    }

    public void CoinViewUpdate(int num)
    {
        // Same N0 grouping as the confirmation panel's price.
        CoinText.text = num.ToString("N0");
    }

    // Update is called once per frame
    void Update ()
    {
        // Swiping is ignored while the coin confirmation panel is open.
        if(!BuyView.activeSelf)
        {
            Flick();
        }
    }

    private Vector3 touchStartPos = Vector3.zero;   // フリック始点
    private Vector3 touchEndPos = Vector3.zero;     // フリック終点

    /// <summary>
    /// Records where the left mouse button goes down and, on release, compares that point with the
    /// release point to pick a swipe direction.
    /// </summary>
    private void Flick()
    {
        // マウスがクリックされた時
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            // クリックされた位置を保存
            this.touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
        }

        // マウスのクリックが離された時
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            // クリック位置を保存
            this.touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);

            // 解析開始
            GetDirection();
        }
    }

    private void GetDirection()
    {
        // A start at Vector3.zero is treated as no press recorded yet.
        if (this.touchStartPos == Vector3.zero)
        {
            return;
        }

        // 縦方向のフリック
        float y = this.touchEndPos.y - this.touchStartPos.y;

        // 横方向のフリック
        float x = this.touchEndPos.x - this.touchStartPos.x;

        // 結果格納用変数
        string result = string.Empty;

        // 値を比較してどちらの方向のフリックなのか判別
        if (Mathf.Abs(x) < Mathf.Abs(y))
        {
            // 上フリック
            if (30.0f < y)
            {
                result = "up";
            }
            // 下フリック
            else if (-30.0f > y)
            {
                result = "down";
            }
        }
        else if (Mathf.Abs(y) < Mathf.Abs(x))
        {
            // 右フリック
            if (30.0f < x)
            {
                result = "right";
            }
            // 左フリック
            else if (-30.0f > x)
            {
                result = "left";
            }
        }
        else
        {
            // Equal horizontal and vertical movement counts as a tap; 30 pixels or less along the
            // larger axis leaves result empty, which matches no case.
            result = "touch";
        }

        switch (result)
        {
            case "up":
                Debug.Log("上フリック");
                break;
            case "down":
                Debug.Log("下フリック");
                break;
            // A right swipe goes back a page and a left swipe goes forward, as if dragging the
            // page.
            case "right":
                Debug.Log("右フリック");
                LeftArrowButton();
                break;
            case "left":
                Debug.Log("左フリック");
                RightArrowButton();
                break;
            case "touch":
                break;
        }
    }
}
