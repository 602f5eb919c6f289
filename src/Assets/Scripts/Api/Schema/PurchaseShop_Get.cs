/*
 * Reads the purchase shop listing under purchaseShop.get into a flat list of Item entries plus the
 * isError flag. ErrorCheck hands that flag to the inherited ErrorView with the code "3-1".
 */
using System.Collections.Generic;
using UnityEngine;

using ComponentModel = System.ComponentModel;
using Newtonsoft.Json;

using static Librarys;
using static Lib_Cmn;

//購入ショップ情報取得
[JsonObject("PurchaseShop_Get")]
[System.Serializable]
public class PurchaseShop_Get : ErrorManager
{
    [JsonProperty("purchaseShop", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();
    public class type
    {
        [JsonProperty("get", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();
        public class function
        {

            [JsonProperty("isError", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(false)]
            public bool isError;

            /// <summary>
            /// Unlike the coin shop's array of arrays, this list is one level deep. A missing or
            /// null value keeps the empty list from the initializer.
            /// </summary>
            [JsonProperty("shopLists", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            public List<Item> shopLists = new List<Item>();

            /// <summary>
            /// purchase_id is a string key, not an int. price and add_num stay 0 and the strings
            /// stay empty when the reply omits them.
            /// </summary>
            public class Item
            {
                [JsonProperty("price", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int price;
                [JsonProperty("add_num", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int add_num;

                [JsonProperty("purchase_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
                public string purchase_id = string.Empty;
                [JsonProperty("purchase_name", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
                public string purchase_name = string.Empty;
            }
        }
    }

    public bool ErrorCheck()
    {
        return this.ErrorView(this.Type.Function.isError, "3-1");
    }
}
