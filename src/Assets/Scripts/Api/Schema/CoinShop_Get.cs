/*
 * Maps the coin shop listing, shaped as {"coinShop":{"get":{...}}}, onto nested classes for
 * Newtonsoft.Json, so a deserialized instance exposes the error flag, the grouped product lists
 * and the background list under Type.Function. The two wrapper properties use
 * DefaultValueHandling.Include, so serializing an empty instance still writes both nesting levels.
 * Every inner field uses Ignore, so a value equal to its DefaultValue attribute is left out of
 * outgoing JSON. Once the reply has been deserialized into an instance, ErrorCheck hands isError
 * to the inherited ErrorView.
 */
using System.Collections.Generic;
using UnityEngine;

using ComponentModel = System.ComponentModel;
using Newtonsoft.Json;

using static Librarys;
using static Lib_Cmn;

//コインショップ情報取得
[JsonObject("CoinShop_Get")]
[System.Serializable]
public class CoinShop_Get : ErrorManager
{
    /// <summary>
    /// Type and Function start as new objects, so a reply that lacks the "coinShop" or "get" key
    /// leaves an empty object chain in place, and Type.Function can still be dereferenced.
    /// </summary>
    [JsonProperty("coinShop", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();
    public class type
    {
        [JsonProperty("get", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();
        public class function
        {

            /// <summary>
            /// A missing isError, or one sent as null, is skipped by NullValueHandling.Ignore, so
            /// the field stays false and ErrorCheck passes false on.
            /// </summary>
            [JsonProperty("isError", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(false)]
            public bool isError;

            /// <summary>
            /// Each outer element is itself a list of products, so the JSON carries an array of
            /// arrays; a missing or null value keeps the empty list from the initializer instead of
            /// null.
            /// </summary>
            [JsonProperty("shopLists", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            public List<List<shopListData>> shopLists = new List<List<shopListData>>();

            /// <summary>
            /// Backgrounds are a single flat list, unlike the grouped product lists above.
            /// </summary>
            [JsonProperty("backgroundLists", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            public List<shopBGListData> backgroundLists = new List<shopBGListData>();

            /// <summary>
            /// shopListData and shopBGListData share the product_id, purchase_limit, buy_coin,
            /// buy_type, product_name and product_explain keys; this one adds light_id and
            /// color_no, while the background entry adds background_id instead.
            /// </summary>
            public class shopListData
            {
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

                /// <summary>
                /// Strings start as string.Empty, so a null or missing name or explanation still
                /// reads as an empty string, and with Ignore an empty one is left out when
                /// serializing.
                /// </summary>
                [JsonProperty("product_name", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
                public string product_name = string.Empty;
                [JsonProperty("product_explain", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
                public string product_explain = string.Empty;
            }

            public class shopBGListData
            {
                [JsonProperty("product_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int product_id;
                [JsonProperty("purchase_limit", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int purchase_limit;
                [JsonProperty("buy_coin", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int buy_coin;
                [JsonProperty("buy_type", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int buy_type;

                [JsonProperty("background_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int background_id;
                [JsonProperty("product_name", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
                public string product_name = string.Empty;
                [JsonProperty("product_explain", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
                public string product_explain = string.Empty;
            }
        }
    }

    /// <summary>
    /// Returns whatever the inherited ErrorView gives for isError together with the fixed code
    /// "3-1"; it only reflects the reply after deserialization has filled Type.Function.
    /// </summary>
    public bool ErrorCheck()
    {
        return this.ErrorView(this.Type.Function.isError, "3-1");
    }
}
