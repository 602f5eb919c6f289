/*
 * Carries the handover password check under inheriting.accept. The two-argument constructor sets
 * password and userId for the request, and the reply fills user_id, token and isError in the same
 * object.
 */
using UnityEngine;

using ComponentModel = System.ComponentModel;
using Newtonsoft.Json;

using static Librarys;
using static Lib_Cmn;

//引き継ぎパスワード認証
[JsonObject("Inheriting_Accept")]
[System.Serializable]
public class Inheriting_Accept : ErrorManager
{
    [JsonProperty("inheriting", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();
    public class type
    {
        [JsonProperty("accept", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();
        public class function
        {

            /// <summary>
            /// userId and user_id are separate keys. Because both use Include, a request always
            /// carries user_id as 0 alongside the userId the constructor set.
            /// </summary>
            [JsonProperty("userId", DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int userId;
            [JsonProperty("user_id", DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(0)]
            public int user_id;
            [JsonProperty("isError", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue(false)]
            public bool isError;
            [JsonProperty("password", DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
            public string password = string.Empty;
            /// <summary>
            /// Include also applies here, so an outgoing request contains "token":"" until a reply
            /// has filled the field.
            /// </summary>
            [JsonProperty("token", DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore), ComponentModel.DefaultValue("")]
            public string token = string.Empty;
        }
    }

    public Inheriting_Accept()
    {

    }

    /// <summary>
    /// Sets only password and userId; user_id, token and isError keep their initializers until a
    /// reply is read into this object.
    /// </summary>
    public Inheriting_Accept(string password, int userId)
    {
        this.Type.Function.password = password;
        this.Type.Function.userId = userId;
    }

    /// <summary>
    /// Hands the reply's isError and the code "3-1" to the inherited ErrorView.
    /// </summary>
    public bool ErrorCheck()
    {
        return this.ErrorView(this.Type.Function.isError, "3-1");
    }
}
