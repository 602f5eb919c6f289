/*
 * Defines five user and shop JSON bodies that share one layout. An outer "user" or "purchaseShop"
 * object wraps an inner object named for the call ("saveAction", "useItem", "languageChange",
 * "lightChange", "bgChange"). The constructor with arguments writes its inputs there, and
 * ErrorCheck passes the inner isError with "3-1" to ErrorView from ErrorManager. User_SaveAction
 * takes its id from the nested eAction enum. Inputs are written even at their defaults, except
 * useNum, which like the reply fields is dropped at 0.
 */
using System.ComponentModel;
using Newtonsoft.Json;

/// <summary>
/// User_SaveAction送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("User_SaveAction")]
public class User_SaveAction : ErrorManager
{
	/// <summary>
	/// オブジェクト
	/// </summary>
	[JsonProperty("user", DefaultValueHandling = DefaultValueHandling.Include)]
	public type Type				= new type();

	/// <summary>
	/// With no action given, actionId stays 0 and is still sent, although no eAction member has the
	/// value 0.
	/// </summary>
	public User_SaveAction() { }

	public User_SaveAction(eAction actionId)
	{
		// The enum is cast to its int value, so SNS_SHARE goes out as "actionId":1 and
		// CAUSED_FEVER_TIME as 4; renumbering a member changes what is sent.
		Type.Function.actionId	= (int)actionId;
	}

	/// <summary>
	/// isError is omitted from the request at false, and nothing shown here sets it true. That
	/// value, with "3-1", goes to ErrorView, whose result is returned.
	/// </summary>
	public bool ErrorCheck()
	{
		return ErrorView(Type.Function.isError, "3-1");
	}

	/// <summary>
	/// User_SaveAction_Typeスキーマ
	/// </summary>
	public class type
	{
		/// <summary>
		/// User_SaveAction_Function型
		/// </summary>
		[JsonProperty("saveAction", DefaultValueHandling = DefaultValueHandling.Include)]
		public function Function	= new function();

		/// <summary>
		/// User_SaveAction_Function実装部
		/// </summary>
		public class function
		{
			/// <summary>
			/// アクションIＤ
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(0)]
			public int actionId;

			/// <summary>
			/// エラーチェック
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(false)]
			public bool			isError;
		}
	};

	/// <summary>
	/// User_SaveAction_Action
	/// ※サーバー側と共有の値
	/// </summary>
    public enum eAction
    {
        /// <summary>
        /// SNS拡散をした
        /// </summary>
        SNS_SHARE = 1,

        /// <summary>
        /// バトル時に1/2位になったらミニゲーム報酬
        /// </summary>
        PLAY_MINI_GAME = 2,

        /// <summary>
        /// 鳩演出から広告を見た場合
        /// </summary>
        SHOW_ADF_FROM_PIGEONS = 3,

        /// <summary>
        /// フィーバータイムを発動した時
        /// </summary>
        CAUSED_FEVER_TIME = 4,
    }
};

/// <summary>
/// PurchaseShop_UseItem送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("PurchaseShop_UseItem")]
public class PurchaseShop_UseItem : ErrorManager
{
    /// <summary>
    /// オブジェクト
    /// </summary>
    [JsonProperty("purchaseShop", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();

    /// <summary>
    /// Without a count, useNum stays 0 and is omitted, so the body is
    /// {"purchaseShop":{"useItem":{}}}.
    /// </summary>
    public PurchaseShop_UseItem()
    {
    }

    /// <summary>
    /// useNum uses DefaultValueHandling.Ignore, so PurchaseShop_UseItem(0) serializes the inner
    /// object with no useNum at all, unlike the other inputs in this file.
    /// </summary>
    public PurchaseShop_UseItem(int useNum)
    {
        // purchase_battery_count shares the inner object but stays 0 and unsent until a value is
        // read into it.
        Type.Function.useNum = useNum;
    }

    /// <summary>
    /// Same check as User_SaveAction, reading the flag in the useItem object.
    /// </summary>
    public bool ErrorCheck()
    {
        return ErrorView(Type.Function.isError, "3-1");
    }

    /// <summary>
    /// PurchaseShop_UseItem_Typeスキーマ
    /// </summary>
    public class type
    {
        /// <summary>
        /// PurchaseShop_UseItem_Function型
        /// </summary>
        [JsonProperty("useItem", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();

        /// <summary>
        /// PurchaseShop_UseItem_Function実装部
        /// </summary>
        public class function
        {
            /// <summary>
            /// 使用数
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue(0)]
            public int useNum;

            /// <summary>
            /// 購入後残りバッテリー数
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue(0)]
            public int purchase_battery_count;

            /// <summary>
            /// エラーチェック
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue(false)]
            public bool isError;
        }
    };
}

/// <summary>
/// User_LanguageChange送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("User_LanguageChange")]
public class User_LanguageChange : ErrorManager
{
    /// <summary>
	/// オブジェクト
	/// </summary>
    [JsonProperty("user", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();

    /// <summary>
    /// Without a key, language stays string.Empty and is still written as an empty string because
    /// of Include.
    /// </summary>
    public User_LanguageChange()
    {

    }

    /// <summary>
    /// A null languageKey leaves language out of the body, since NullValueHandling.Ignore still
    /// skips nulls; an empty string is still sent.
    /// </summary>
    public User_LanguageChange(string languageKey)
    {
        Type.Function.language = languageKey;
    }


    /// <summary>
    /// Reads isError inside languageChange; the language value itself is not checked here.
    /// </summary>
    public bool ErrorCheck()
    {
        return ErrorView(Type.Function.isError, "3-1");
    }

    /// <summary>
    /// User_LanguageChange_Typeスキーマ
    /// </summary>
    public class type
    {
        /// <summary>
        /// User_LanguageChange_Function型
        /// </summary>
        [JsonProperty("languageChange", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();

        /// <summary>
        /// User_LanguageChange_Function実装部
        /// </summary>
        public class function
        {
            /// <summary>
            /// エラーチェック
            /// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(false)]
			public bool isError;

            /// <summary>
            /// 言語キー
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue("")]
            public string language = string.Empty;
        }
    };
};

/// <summary>
/// User_LightChange送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("User_LightChange")]
public class User_LightChange : ErrorManager
{
    /// <summary>
	/// オブジェクト
	/// </summary>
    [JsonProperty("user", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();

    /// <summary>
    /// The parameterless form sends lightId and colorNo as 0, since both use Include.
    /// </summary>
    public User_LightChange()
    {

    }

    /// <summary>
    /// Both numbers are written unchecked; for example User_LightChange(2, 5) serializes as
    /// {"user":{"lightChange":{"lightId":2,"colorNo":5}}}, with isError left out at false.
    /// </summary>
    public User_LightChange(int lightId, int colorNo)
    {
        Type.Function.lightId = lightId;
        Type.Function.colorNo = colorNo;
    }


    /// <summary>
    /// Reads isError inside lightChange; lightId and colorNo are not examined.
    /// </summary>
    public bool ErrorCheck()
    {
        return ErrorView(Type.Function.isError, "3-1");
    }

    /// <summary>
    /// User_LightChange_Typeスキーマ
    /// </summary>
    public class type
    {
        /// <summary>
        /// User_LightChange_Function型
        /// </summary>
        [JsonProperty("lightChange", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();

        /// <summary>
        /// User_LightChange_Function実装部
        /// </summary>
        public class function
        {
            /// <summary>
            /// 光ＩＤ
            /// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(0)]
			public int lightId;

			/// <summary>
			/// 色ナンバー
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(0)]
			public int colorNo;

			/// <summary>
			/// エラーチェック
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(false)]
			public bool isError;
        }
    };
};

/// <summary>
/// User_BgChange送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("User_BgChange")]
public class User_BgChange : ErrorManager
{
    /// <summary>
	/// オブジェクト
	/// </summary>
    [JsonProperty("user", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();

    /// <summary>
    /// backgroundId defaults to 0 and is sent as 0 from this form.
    /// </summary>
    public User_BgChange()
    {

    }

    /// <summary>
    /// backgroundId is always written, so User_BgChange(0) still sends "backgroundId":0 under
    /// {"user":{"bgChange":...}}.
    /// </summary>
    public User_BgChange(int backgroundId)
    {
        Type.Function.backgroundId = backgroundId;
    }


    /// <summary>
    /// As in the other user schemas, only the inner isError is checked; no other reply field is
    /// defined here.
    /// </summary>
    public bool ErrorCheck()
    {
        return ErrorView(Type.Function.isError, "3-1");
    }

    /// <summary>
    /// User_BgChange_Typeスキーマ
    /// </summary>
    public class type
    {
        /// <summary>
        /// User_BgChange_Function型
        /// </summary>
        [JsonProperty("bgChange", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();

        /// <summary>
        /// User_BgChange_Function実装部
        /// </summary>
        public class function
        {
            /// <summary>
            /// バックグランドＩＤ
            /// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(0)]
			public int backgroundId;

			/// <summary>
			/// エラーチェック
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(false)]
			public bool isError;
        }
    };
}
