/*
 * Reads the user profile reply under user.get: login streak counts, coin balance, a purchase
 * counter, the user id, the last login and language strings, and the owned lights and backgrounds.
 * Lights nest one level further, each with its own list of colours. Lights, colours and
 * backgrounds each carry a current_select integer. Missing or null values in the reply leave the
 * field initializers in place, so after deserialization the lists are not null and the strings are
 * empty rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

using ComponentModel = System.ComponentModel;
using Newtonsoft.Json;

using static Librarys;
using static Lib_Cmn;

//ユーザー情報取得
[JsonObject("User_Get")]
[System.Serializable]
public class User_Get : ErrorManager
{
    [JsonProperty("user", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();
    public class type
    {
        [JsonProperty("get", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();
        public class function
        {

            /// <summary>
            /// The streak counters, coin and purchase_battery_count read as 0 when the reply leaves
            /// them out.
            /// </summary>
            [JsonProperty("current_continue_login_num", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int current_continue_login_num;
            [JsonProperty("max_continue_login_num", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int max_continue_login_num;
            [JsonProperty("coin", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int coin;
            [JsonProperty("purchase_battery_count", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int purchase_battery_count;


            [JsonProperty("isError", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(false)]
            public bool isError;

            /// <summary>
            /// user_id starts at -1 rather than 0, so a reply without user_id can be told apart
            /// from one that sends 0. With Ignore and DefaultValue(-1), the value -1 is also left
            /// out when serializing.
            /// </summary>
            [JsonProperty("user_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(-1)]
            public int user_id = -1;
            /// <summary>
            /// The date is kept as the raw string from the reply; nothing here parses it.
            /// </summary>
            [JsonProperty("last_login_date", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
            public string last_login_date = string.Empty;
            [JsonProperty("language", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
            public string language = string.Empty;

            /// <summary>
            /// Each LightData carries its own nested colour list, unlike backgrounds, which are
            /// flat entries.
            /// </summary>
            [JsonProperty("lights", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            public List<LightData> lights = new List<LightData>();

            [JsonProperty("backgrounds", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            public List<BGData> backgrounds = new List<BGData>();

            public class LightData
            {
                [JsonProperty("light_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int light_id;
                [JsonProperty("brightness_level", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int brightness_level;
                [JsonProperty("keeping_level", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int keeping_level;
                /// <summary>
                /// current_select is an int at all three levels (light, colour, background) and
                /// defaults to 0 when absent.
                /// </summary>
                [JsonProperty("current_select", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int current_select;

                /// <summary>
                /// Colours belong to one light, so reading a light's colours means first finding
                /// its LightData, for example by light_id.
                /// </summary>
                [JsonProperty("has_colors", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
                public List<ColorData> has_colors = new List<ColorData>();

                public class ColorData
                {
                    [JsonProperty("color_no", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                    public int color_no;
                    [JsonProperty("current_select", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                    public int current_select;
                }
            }

            /// <summary>
            /// BGData holds only the background id and its current_select value.
            /// </summary>
            public class BGData
            {
                [JsonProperty("background_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int background_id;
                [JsonProperty("current_select", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
                public int current_select;
            }
        }
    }

    /// <summary>
    /// Hands the reply's isError and the code "3-1" to the inherited ErrorView.
    /// </summary>
    public bool ErrorCheck()
    {
        return this.ErrorView(this.Type.Function.isError, "3-1");
    }
}
