using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class ShopItem : MonoBehaviour { public enum eItemType { BackGround, Light, Color, Power, Battery } public eItemType type; public class ItemData { public int ProductId; public bool isSoldOut; public int ItemId; } public List<ItemData> ItemDataList; public int CoinNum; public int BuyNum; public GameObject NotLight; public Shop_UI UIManager; public void ShopSetting(){} }
