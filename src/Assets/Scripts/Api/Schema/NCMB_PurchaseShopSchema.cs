/*
 * Carries a purchase id and a store receipt in {"purchaseShop":{"pay":{...}}} and holds the reply
 * fields: remaining battery count, a response code, an error flag and a failure reason. Unlike the
 * other schemas in these files, ErrorCheck returns isError directly rather than passing it through
 * ErrorView.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// PurchaseShop_Pay送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("PurchaseShop_Pay")]
public class PurchaseShop_Pay : ErrorManager
{
	/// <summary>
	/// オブジェクト
	/// </summary>
	[JsonProperty("purchaseShop", DefaultValueHandling = DefaultValueHandling.Include)]
	public type Type				= new type();

    public PurchaseShop_Pay()
    {
    }
    /// <summary>
    /// receipt is taken as object and cast to string, so a non-string value throws
    /// InvalidCastException here. A null value casts through and is then left out of the JSON by
    /// NullValueHandling.Ignore.
    /// </summary>
    public PurchaseShop_Pay(string purchaseId, object receipt)
    {
        // purchaseId and receipt use Include, so empty strings are still sent, while code, reason
        // and purchase_battery_count are omitted at their defaults of 0, "" and 0.
        Type.Function.purchaseId = purchaseId;
        Type.Function.receipt = (string)receipt;
    }

    /// <summary>
    /// Returns the raw flag, so the caller gets true only when isError was set, with no ErrorView
    /// call and no "3-1" code.
    /// </summary>
    public bool ErrorCheck()
    {
        return Type.Function.isError;
    }

    /// <summary>
    /// PurchaseShop_Pay_Typeスキーマ
    /// </summary>
    public class type
    {
        /// <summary>
        /// PurchaseShop_Pay_Function型
        /// </summary>
        [JsonProperty("pay", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();

        /// <summary>
        /// PurchaseShop_Pay_Function実装部
        /// </summary>
        public class function
        {
            /// <summary>
            /// 購入後残りバッテリー数
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue(0)]
            public int purchase_battery_count;

            /// <summary>
            /// レスポンスコード
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue(0)]
            public int code;

            /// <summary>
            /// エラーチェック
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue(false)]
            public bool isError;

            /// <summary>
            /// 購入種類Id
            /// ※NCBM通信は本Idで判定して応答する。
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue("")]
            public string purchaseId = string.Empty;

            /// <summary>
            /// 購入時レシート
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue("")]
            public string receipt = string.Empty;

            /// <summary>
            /// 失敗理由
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue("")]
            public string reason = string.Empty;
        }
    };
};
