// Stand-in for the Unity scene "Game_Main": the shop and item screens.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using State = GameStateManager.eGameState;

public static partial class GameMainScene
{
    static (GameObject game, GameObject ui, State[] alive) ShopArea(State state) => state == State.Shop
        ? (null, ShopUI(), new State[0])
        : (null, ItemUI(), new State[0]);

    /// <summary>The shop: the coin shop (tabs, two items a page, the buy view) and the purchase shop (auto-recovery batteries).</summary>
    static GameObject ShopUI() => Prefab("Shop_UI", root =>
    {
        var shop = root.AddComponent<Shop_UI>();
        root.AddComponent<StateMoveButton>();
        root.AddComponent<Purchaser>();
        var t = root.transform;
        shop.CoinText = Label("Coin", t);
        Button("Close", t, shop, nameof(Shop_UI.ShopCloseButton));
        shop.ShopSelectImage = Button("ShopSelect", t, shop, nameof(Shop_UI.ShopSelectChange)).GetComponent<Image>();
        shop.ShopSelectText = Label("ShopSelectText", shop.ShopSelectImage.transform);
        shop.ShopSelectSprite = Sprites("ShopSelect", 2).ToArray();

        // the coin shop: tabs (light pages 1-5 and 6, backgrounds), light buttons, two places and the arrows
        shop.ShopObj = UI("ShopObj", t);
        var st = shop.ShopObj.transform;
        for (int i = 0; i < 2; i++) shop.LightTabButtonImage.Add(Tab("LightTab" + i, st, shop, nameof(Shop_UI.LightTabButton), i));
        shop.BGTabButtonImage = Tab("BGTab", st, shop, nameof(Shop_UI.BGTabButton), null);
        shop.TabImage = Sprites("LightModelTab", 2).ToArray();
        for (int i = 0; i < 2; i++) shop.LightTabParent.Add(UI("LightTabParent" + i, st));
        for (int no = 1; no <= 6; no++)
            shop.LightModelTabList.Add(Button("LightModel" + no, shop.LightTabParent[no < 6 ? 0 : 1].transform, shop, nameof(Shop_UI.LightModelSelectButton), no).GetComponent<Image>());
        shop.BGTabParent = UI("BGTabParent", st, false);
        shop.SetPos = new[] { UI("SetPos0", st), UI("SetPos1", st) };
        shop.LeftArrow = Button("LeftArrow", st, shop, nameof(Shop_UI.LeftArrowButton)).gameObject;
        shop.RightArrow = Button("RightArrow", st, shop, nameof(Shop_UI.RightArrowButton)).gameObject;
        shop.Page = Label("Page", st);

        // the item templates (hidden): Shop_UI fills them in and places copies
        for (int no = 1; no <= 6; no++) shop.LightShop.Add(ShopItemTemplate("LightShop" + no, t, ShopItem.eItemType.Light, 1));
        shop.ColorShop = ShopItemTemplate("ColorShop", t, ShopItem.eItemType.Color, 6);
        shop.PowerShop = ShopItemTemplate("PowerShop", t, ShopItem.eItemType.Power, 1);
        shop.BatteryShop = ShopItemTemplate("BatteryShop", t, ShopItem.eItemType.Battery, 1);
        shop.BGShop = ShopItemTemplate("BGShop", t, ShopItem.eItemType.BackGround, 1);

        // the buy view: one picture a kind (eBuyView order), name, text, price, pay and back
        shop.BuyBlackOut = UI("BuyBlackOut", t, false);
        shop.BuyView = UI("BuyView", t, false);
        var bt = shop.BuyView.transform;
        foreach (Shop_UI.eBuyView view in Enum.GetValues(typeof(Shop_UI.eBuyView)))
            shop.BuyImageList.Add(Child<Image>("BuyImage_" + view, bt, false).gameObject);
        Child<Image>("BGImage", shop.BuyImageList[(int)Shop_UI.eBuyView.BG].transform);
        shop.BuyName = Label("BuyName", bt);
        shop.BuyText = Label("BuyText", bt);
        shop.BuyCoinText = Label("BuyCoin", bt);
        Button("Pay", bt, shop, nameof(Shop_UI.PayButton));
        Button("Back", bt, shop, nameof(Shop_UI.ShopBackButton));

        // the purchase shop: batteries owned, three store items (count, price) and their buy view
        shop.PurchaseShopObj = UI("PurchaseShopObj", t, false);
        var pt = shop.PurchaseShopObj.transform;
        shop.Purchase_BatteryNumText = Label("PurchaseBatteryNum", pt);
        for (int i = 0; i < 3; i++)
        {
            var entry = Button("PurchaseItem" + i, pt, shop, nameof(Shop_UI.BuyViewOpen), i).transform;
            shop.PurchaseNumTextList.Add(Label("PurchaseNum" + i, entry));
            shop.PurchaseMoneyTextList.Add(Label("PurchaseMoney" + i, entry));
        }
        shop.PurchaseBuyViewObj = UI("PurchaseBuyView", t, false);
        var pbt = shop.PurchaseBuyViewObj.transform;
        shop.PurchaseChargesBatteryText = Label("PurchaseCharges", pbt);
        shop.PurchaseBuyViewNameText = Label("PurchaseName", pbt);
        shop.PurchaseBuyViewMoneyText = Label("PurchaseMoney", pbt);
        Button("Purchase", pbt, shop, nameof(Shop_UI.PurchaseButton));
        Button("PurchaseClose", pbt, shop, nameof(Shop_UI.BuyViewClose));
    });

    /// <summary>A shop tab: a button whose image switches between selected (0) and not (1).</summary>
    static Image Tab(string name, Transform parent, Shop_UI shop, string method, object argument)
    {
        var image = Button(name, parent, shop, method, argument).GetComponent<Image>();
        image.gameObject.AddComponent<SpriteChange>().SpriteList = Sprites(name, 2);
        return image;
    }

    /// <summary>A hidden shop item: price, level, the "no light" cover, and a buy button ("name_Buy<i>") and sold-out mark an entry.</summary>
    static GameObject ShopItemTemplate(string name, Transform parent, ShopItem.eItemType type, int entries)
    {
        var item = UI(name, parent, false).AddComponent<ShopItem>();
        item.type = type;
        item.CoinText = Label("Price", item.transform);
        item.BuyNumText = Label("Level", item.transform);
        item.BuyNumText.gameObject.SetActive(type == ShopItem.eItemType.Power || type == ShopItem.eItemType.Battery);
        item.NotLight = UI("NotLight", item.transform, false);
        for (int i = 0; i < entries; i++)
        {
            item.ItemDataList.Add(new ShopItem.ItemData());
            Button(name + "_Buy" + i, item.transform, item, nameof(ShopItem.BuyButton), i);
            item.SoldOutList.Add(UI("SoldOut" + i, item.transform, false));
        }
        return item.gameObject;
    }

    /// <summary>The item screen: auto-recovery batteries bought and set, and the panel to set some.</summary>
    static GameObject ItemUI() => Prefab("Item_UI", root =>
    {
        var item = root.AddComponent<Item_UI>();
        var move = root.AddComponent<StateMoveButton>();
        var t = root.transform;
        item.ItemUsedCnt_1 = Label("ItemUsedCnt_1", t);
        item.ItemHaveCnt_1 = Label("ItemHaveCnt_1", t);
        Button("ItemUse", t, item, nameof(Item_UI.ItemUsedMove));
        Button("Back", t, move, nameof(StateMoveButton.MenuStateMove));
        item.ItemUsedObj = UI("ItemUsedObj", t, false);
        var ut = item.ItemUsedObj.transform;
        item.ItemUsedCnt_2 = Label("ItemUsedCnt_2", ut);
        item.ItemHaveCnt_2 = Label("ItemHaveCnt_2", ut);
        item.ItemUseNum = Label("ItemUseNum", ut);
        item.UpButton = Button("Up", ut, item, nameof(Item_UI.UseNumUpButton)).GetComponent<Image>();
        item.DownButton = Button("Down", ut, item, nameof(Item_UI.UseNumDownButton)).GetComponent<Image>();
        Button("Use", ut, item, nameof(Item_UI.UseButton));
    });
}
