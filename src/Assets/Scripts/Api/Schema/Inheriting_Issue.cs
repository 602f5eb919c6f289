/*
 * Reads the handover password issue reply under inheriting.issue, which holds the issued password
 * and the isError flag; ErrorCheck passes that flag to ErrorView.
 */
using UnityEngine;

using ComponentModel = System.ComponentModel;
using Newtonsoft.Json;

using static Librarys;
using static Lib_Cmn;

//引き継ぎパスワード発行
[JsonObject("Inheriting_Issue")]
[System.Serializable]
public class Inheriting_Issue : ErrorManager
{
    [JsonProperty("inheriting", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();
    public class type
    {
        [JsonProperty("issue", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();
        public class function
        {

            [JsonProperty("isError", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(false)]
            public bool isError;


            /// <summary>
            /// With Ignore, an empty password is omitted when this object is serialized. A null or
            /// missing password in the reply leaves string.Empty.
            /// </summary>
            [JsonProperty("password", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
            public string password = string.Empty;
        }
    }

    public bool ErrorCheck()
    {
        return this.ErrorView(this.Type.Function.isError, "3-1");
    }
}
