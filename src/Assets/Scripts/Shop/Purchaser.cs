/*
 * Runs in-app purchases of consumable items through Unity IAP and confirms each one with the game
 * server before crediting it. InitializePurchasing registers the product IDs and starts the store.
 * OnInitialized keeps the controller, fills in localized prices on the Shop_UI of the same object,
 * and resends any receipt still held in PlayerPrefs. BuyProductID opens a store purchase, and
 * ProcessPurchase saves the receipt and product ID to PlayerPrefs before sending them.
 * PurchaseShopPayRequest handles the server's answer and deletes the saved pair once the server
 * has settled it. Two static flags, read through IsPurchaserInitialize and IsPurchasing, track
 * whether a setup or a purchase is under way.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class Purchaser : MonoBehaviour, IStoreListener, IOKMessage
{
	/// <summary>
	/// Static, so the store connection is shared by every instance; it is set only in
	/// OnInitialized, and IsInitialized requires both references.
	/// </summary>
	private static IStoreController m_StoreController = null;
	private static IExtensionProvider m_StoreExtensionProvider;

	/// <summary>
	/// PlayerPrefs keys for the receipt and product ID of a purchase the server has not yet
	/// settled; a resend happens only when both keys exist.
	/// </summary>
	private const string RECEIPT_KEY = "RECEIPT_KEY";
	private const string PRODUCT_KEY = "PRODUCT_KEY";

	// 初期化済みフラグ.
	private static bool isInitialize = false;
	// 購入中フラグ.
	private static bool isPurchasing = false;

	private static Action<bool> fh;

	void Awake()
	{
	}
	/// <summary>
	/// True from the start of InitializePurchasing until the flow ends; it is cleared by
	/// OnInitialized when no receipt is pending, by most server answers, by a failed setup, or by
	/// RestorePurchases.
	/// </summary>
	public static bool IsPurchaserInitialize()
	{
		return isInitialize;
	}
	/// <summary>
	/// True from BuyProductID until the purchase fails, is rejected locally, or the server's answer
	/// clears it.
	/// </summary>
	public static bool IsPurchasing()
	{
		return isPurchasing;
	}

	/// <summary>
	/// サーバーにレシートを送信し課金内容を確認し、
	/// 内容が確認できたら購入可能なポイントを返します
	/// ポイントの付与は別途 Purchase_Complete で行う
	/// </summary>
	public void PurchaseShopPay(string purchaseId, object receipt)
	{
		// Common.SendData runs as a coroutine on this object and hands the server's response text
		// to PurchaseShopPayRequest.
		StartCoroutine(Common.SendData(new PurchaseShop_Pay(purchaseId, receipt), PurchaseShopPayRequest));
	}
	public void PurchaseShopPayRequest(string Request)
	{
		PurchaseShop_Pay _PurchaseShop_Pay;

		_PurchaseShop_Pay = JsonConvert.DeserializeObject<PurchaseShop_Pay>(Request);

		Debug.Log(_PurchaseShop_Pay.Type.Function.reason);

		// When ErrorCheck returns true, the result code is handled by the switch below; when it
		// returns false, the purchase is treated as confirmed.
		if (_PurchaseShop_Pay.ErrorCheck())
		{
			switch (_PurchaseShop_Pay.Type.Function.code)
			{
				// Code 0 changes nothing, leaving both flags and any saved receipt as they are.
				case 0:
					break;
				case 1:
					SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), "purchaseIdなし", MessageManager.eMessageType.OK, gameObject));
					isInitialize = false;
					isPurchasing = false;
					break;
				// Codes 2 and 3 delete the saved receipt so it is not sent again; code 3 also
				// shows a message whose OK returns to the title screen through OnOK id 1.
				case 2:
					PlayerPrefs.DeleteKey(RECEIPT_KEY);
					PlayerPrefs.DeleteKey(PRODUCT_KEY);
					PlayerPrefs.Save();
					isInitialize = false;
					isPurchasing = false;
					break;
				case 3:
					SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("不正な購入です。"), MessageManager.eMessageType.OK, gameObject,1));
					PlayerPrefs.DeleteKey(RECEIPT_KEY);
					PlayerPrefs.DeleteKey(PRODUCT_KEY);
					PlayerPrefs.Save();
					isInitialize = false;
					isPurchasing = false;
					break;
				// Resends the saved pair. Each further code 4 sends it again, so this repeats as
				// long as the server keeps answering 4 and both keys are present.
				case 4:
					if (PlayerPrefs.HasKey(RECEIPT_KEY) && PlayerPrefs.HasKey(PRODUCT_KEY))
					{
						PurchaseShopPay(PlayerPrefs.GetString(PRODUCT_KEY), PlayerPrefs.GetString(RECEIPT_KEY));
					}
					break;
			}
		}
		else
		{
			PlayerPrefs.DeleteKey(RECEIPT_KEY);
			PlayerPrefs.DeleteKey(PRODUCT_KEY);
			PlayerPrefs.Save();

			// On success the saved pair is deleted first, then the server's purchase battery count
			// replaces the user's value and the shop display is refreshed.
			UserManager.userdata.nPurchase_Battery = _PurchaseShop_Pay.Type.Function.purchase_battery_count;


			GetComponent<Shop_UI>().Purchase_BatteryNumSet();

			isInitialize = false;
			isPurchasing = false;
		}
	}

	/// <summary>
	/// Called when an OK message created with this object is closed: id 1 goes to the title state,
	/// id 2 back to the shop state, and any other id only closes the message.
	/// </summary>
	public void OnOK(int id)
	{
		SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();

		switch (id)
		{
			case 1:
				SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Title);
				break;
			case 2:
				SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Shop);
				break;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void InitializePurchasing(List<PurchaseShop_Get.type.function.Item> Purchase)
	{

		//初期化済みフラグを立てる.
		isInitialize = true;
		Debug.Log("課金初期化");
		// StandardUser mode matters only when Unity IAP falls back to its fake store, as in the
		// editor.
		StandardPurchasingModule.Instance().useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// アプリに配置するアイテムのIDを登録.

		for (int i = 0; i < Purchase.Count; i++)
		{
			// Each product is registered as consumable, using its purchase_id as the
			// store-specific ID on both the App Store and Google Play.
			builder.AddProduct(Purchase[i].purchase_id, ProductType.Consumable, new IDs()
			{
				{ Purchase[i].purchase_id, AppleAppStore.Name },
				{ Purchase[i].purchase_id, GooglePlay.Name },
			});
		}

		// Initialization is asynchronous; the result arrives later through OnInitialized or
		// OnInitializeFailed on this listener.
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	//購入ボタンが押された時のメソッド登録.
	public void BuyProductID(string productId)
	{
		Debug.Log("購入処理");
		// The flag is raised before any check, so IsPurchasing reports busy at once. Each failure
		// path here lowers it again; after a started purchase it stays up until OnPurchaseFailed
		// or the server's answer.
		isPurchasing = true;
		// If Purchasing has been initialized ...
		try
		{
			if (IsInitialized())
			{
				// Pass in the product identifier to the Purchase function.
				Product product = m_StoreController.products.WithID(productId);

				// If the product exists and is available to purchase...
				if (product != null && product.availableToPurchase)
				{
					Debug.Log(string.Format("Purchasing product asychronously: '{0}' - '{1}'", product.definition.id, product.definition.storeSpecificId));
					// The user ID is passed as the developer payload of the purchase.
					m_StoreController.InitiatePurchase(product,UserManager.userdata.UserId.ToString());
				}
				else
				{
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
					SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("製品が見つかりません。"), MessageManager.eMessageType.OK, gameObject,1));
					isPurchasing = false;
				}
			}
			else
			{
				Debug.Log("BuyProductID FAIL. Not initialized.");

				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("初期化が成功していません。"), MessageManager.eMessageType.OK, gameObject,1));
				isPurchasing = false;
			}
		}
		// Complete the unexpected exception handling ...
		catch (Exception e)
		{
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
			SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("ストア内で例外が発生しました。"), MessageManager.eMessageType.OK, gameObject,1));
			isPurchasing = false;
		}
	}


	/// <summary>
	/// 再購入処理.
	/// IOS用対応.
	/// </summary>
	public void RestorePurchases()
	{
		// 初期化されていない場合は終了.
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			isInitialize = false;
			isPurchasing = false;
			return;
		}

		// A restore runs only on iOS and macOS players. The callback result is only logged;
		// restored transactions come back through ProcessPurchase.
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions
			(
				(bool result) =>
				{
					//結果は保証されずすぐ返ってくる.
					Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
				}
			);
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
		// Both flags are cleared whether or not a restore was started.
		isInitialize = false;
		isPurchasing = false;
	}

	/// <summary>
	/// 初期化が完了したら呼ばれる関数.
	/// </summary>
	/// <param name="controller">コントローラー.</param>
	/// <param name="extensions">エクステンション.</param>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// コントローラーから取り出す.
		Debug.Log("OnInitialized: PASS");
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		Dictionary<string, string> purchaseMoneyText = new Dictionary<string, string>();
		// Prices are read from the store for each item in Shop_UI.PurchaseItemData; Dictionary.Add
		// throws if two items share a purchase_id.
		List<PurchaseShop_Get.type.function.Item> items = GetComponent<Shop_UI>().PurchaseItemData;
		for (int i = 0; i < items.Count; i++)
		{
			purchaseMoneyText.Add(items[i].purchase_id, controller.products.WithID(items[i].purchase_id).metadata.localizedPriceString);
		}
		
		GetComponent<Shop_UI>().PurchaseMoneyTextSet(purchaseMoneyText);

		GetComponent<Shop_UI>().PurchaseShopObj.SetActive(true);
		// A receipt left from an earlier unsettled purchase is resent now, and isInitialize then
		// stays true until the server's answer clears it.
		if (PlayerPrefs.HasKey(RECEIPT_KEY) && PlayerPrefs.HasKey(PRODUCT_KEY))
		{
			PurchaseShopPay(PlayerPrefs.GetString(PRODUCT_KEY), PlayerPrefs.GetString(RECEIPT_KEY));
		}
		else
		{
			isInitialize = false;
		}
	}

	/// <summary>
	/// 初期化失敗時の関数.
	/// </summary>
	/// <param name="error">エラー内容.</param>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
		// Each listed reason shows a message whose OK returns to the shop through OnOK id 2; other
		// reasons show nothing.
		switch (error)
		{
			case InitializationFailureReason.PurchasingUnavailable:
				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("購入ができない環境になっています。"), MessageManager.eMessageType.OK, gameObject,2));
				break;
			case InitializationFailureReason.NoProductsAvailable:
				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("購入できるアイテムがありません。"), MessageManager.eMessageType.OK, gameObject,2));
				break;
			case InitializationFailureReason.AppNotKnown:
				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("このアプリケーションは不明です。"), MessageManager.eMessageType.OK, gameObject,2));
				break;
			default:
				break;
		}
		isInitialize = false;
		isPurchasing = false;
	}

	/// <summary>
	/// 購入が完了したら呼ばれます.
	/// </summary>
	/// <returns>購入後の処理.</returns>
	/// <param name="args">購入した商品の情報.</param>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		//GooglePlayストアと通信成功 購入処理成功.
		Debug.Log("購入成功");

		//レシートの保存
		PlayerPrefs.SetString(RECEIPT_KEY, args.purchasedProduct.receipt);

		//商品IDの保存
		PlayerPrefs.SetString(PRODUCT_KEY, args.purchasedProduct.definition.id);

		// The pair is written to disk before the server is contacted, so if no answer arrives,
		// OnInitialized resends it at the next setup.
		PlayerPrefs.Save();
		Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		// Returning Complete below tells the store the transaction is finished at once; from then
		// on, only the PlayerPrefs copy lets the server check be repeated.
		PurchaseShopPay(args.purchasedProduct.definition.id, args.purchasedProduct.receipt);

		//購入完了.
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// 購入失敗時.
	/// </summary>
	/// <param name="product">購入した商品情報.</param>
	/// <param name="failureReason">失敗理由.</param>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		// Every reason shows a message without an OnOK id, and only isPurchasing is cleared;
		// isInitialize is left as it is.
		switch (failureReason)
		{
			case PurchaseFailureReason.UserCancelled:
				//キャンセルの失敗.
				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("確認"), TextExtension.localize("購入がキャンセルされました。"), MessageManager.eMessageType.OK, gameObject));
				break;
			case PurchaseFailureReason.DuplicateTransaction:
				//二重取引失敗.
				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("購入に失敗しました。") + "\n(DuplicateTransaction)", MessageManager.eMessageType.OK, gameObject));
				break;
			case PurchaseFailureReason.ExistingPurchasePending:
				//購入中に購入失敗.
				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("新たに購入をリクエストしましたが、すでに購入処理中でした。"), MessageManager.eMessageType.OK, gameObject));
				break;
			case PurchaseFailureReason.PaymentDeclined:
				//支払い拒否.
				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("支払いに問題がありました。"), MessageManager.eMessageType.OK, gameObject));
				break;
			case PurchaseFailureReason.ProductUnavailable:
				//購入不可能.
				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("ストアで購入できる商品ではありません。"), MessageManager.eMessageType.OK, gameObject));
				break;
			case PurchaseFailureReason.PurchasingUnavailable:
				//購入失敗.
				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("購入が許可されていません。") + "\n(PurchasingUnavailable)", MessageManager.eMessageType.OK, gameObject));
				break;
			case PurchaseFailureReason.SignatureInvalid:
				//サインエラー.
				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("購入に失敗しました。") + "\n(SignatureInvalid)", MessageManager.eMessageType.OK, gameObject));
				break;
			case PurchaseFailureReason.Unknown:
				//未知の失敗.
				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("購入に失敗しました。") + "\n(Unknown)", MessageManager.eMessageType.OK, gameObject));
				break;
			default:
				SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("購入に失敗しました。") + "\n(default)", MessageManager.eMessageType.OK, gameObject));
				break;
		}
		//購入処理終了.
		isPurchasing = false;
	}
}
