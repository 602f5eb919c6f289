/*
 * Serves as both the coin purchase request and its reply under coinShop.pay. The two-argument
 * constructor fills the productId and buyType keys that are sent, and the reply's product fields
 * and isError flag are read back into the same object. The send keys use
 * DefaultValueHandling.Include, so they are always written, even as 0 or -1. The reply keys use
 * Ignore, so they stay out of outgoing JSON while they hold their defaults.
 */
using UnityEngine;

using ComponentModel = System.ComponentModel;
using Newtonsoft.Json;

using static Librarys;
using static Lib_Cmn;

//コイン購入
[JsonObject("CoinShop_Pay")]
[System.Serializable]
public class CoinShop_Pay : ErrorManager
{
    [JsonProperty("coinShop", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();
    public class type
    {
        [JsonProperty("pay", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();
        public class function
        {

            /// <summary>
            /// The send fields use camelCase keys and the reply fields use snake_case keys, so
            /// productId and product_id are distinct entries and can both live in one object.
            /// </summary>
            [JsonProperty("productId", DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int Send_productId;
            /// <summary>
            /// -1 is both the initializer and the declared default, so a request built with the
            /// parameterless constructor sends "buyType":-1 rather than 0.
            /// </summary>
            [JsonProperty("buyType", DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(-1)]
            public int Send_buyType = -1;


            [JsonProperty("product_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int product_id;
            [JsonProperty("purchase_limit", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int purchase_limit;
            [JsonProperty("buy_coin", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int buy_coin;
            [JsonProperty("buy_type", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int buy_type;
            [JsonProperty("light_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int light_id;
            [JsonProperty("color_no", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int color_no;
            [JsonProperty("background_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int background_id;

            [JsonProperty("isError", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(false)]
            public bool isError;

            [JsonProperty("product_name", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
            public string product_name = string.Empty;
            [JsonProperty("product_explain", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
            public string product_explain = string.Empty;
        }
    }

    /// <summary>
    /// Leaves Send_productId at 0 and Send_buyType at -1.
    /// </summary>
    public CoinShop_Pay()
    {

    }

    /// <summary>
    /// Example: new CoinShop_Pay(12, 1) serializes as coinShop.pay with "productId":12 and
    /// "buyType":1; product_id, buy_coin and the other reply fields are still 0 or empty, so Ignore
    /// omits them.
    /// </summary>
    public CoinShop_Pay(int productid, int buytype)
    {
        this.Type.Function.Send_productId = productid;
        this.Type.Function.Send_buyType = buytype;
    }

    public bool ErrorCheck()
    {
        return this.ErrorView(this.Type.Function.isError, "3-1");
    }
}
