/*
 * Defines the JSON shapes for two badge calls. Badge_Get sends
 * {"badge":{"masterGet":{...},"userGet":{...}}}, where both parts share one function type carrying
 * a user id list, a master list of badge ids, reward coins and name keys, and an error flag, and
 * each part checks its own error. Badge_Update nests an update count and an error flag under
 * "badge" then "update" and checks the error at the top level. Fields marked
 * DefaultValueHandling.Ignore are dropped from output while they hold their defaults, so a fresh
 * Badge_Get serializes both parts as empty objects.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

/// <summary>
/// BadgeGet送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("Badge_Get")]
public class Badge_Get
{
    /// <summary>
    /// BadgeGet_Type型
    /// </summary>
    [JsonProperty("badge", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();

    /// <summary>
    /// BadgeGet_Type実装部
    /// </summary>
	public class type
	{
        /// <summary>
        /// 全てのユーザデータ取得
        /// </summary>
		[JsonProperty("masterGet", DefaultValueHandling = DefaultValueHandling.Include)]
		public function masterGet = new function();

		/// <summary>
		/// 本人データ取得
		/// </summary>
		[JsonProperty("userGet", DefaultValueHandling = DefaultValueHandling.Include)]
		public function userGet = new function();


        /// <summary>
        /// BadgeGet_Function型
        /// </summary>
        public class function : ErrorManager
        {
            /// <summary>
            /// ユーザリスト
            /// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			public List<int> users;

			/// <summary>
			/// マスタリスト
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			public List<Master> masters;

            /// <summary>
            /// エラーチェック
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue(false)]
            public bool isError;


            /// <summary>
            /// Lives on each function part rather than on Badge_Get, so masterGet and userGet are
            /// checked separately; it passes that part's own isError with "3-1" to ErrorView and
            /// returns the result.
            /// </summary>
            public bool ErrorCheck()
            {
                return ErrorView(isError, "3-1");
            }

            /// <summary>
            /// One master entry. All three fields are omitted from output at their defaults of 0, 0
            /// and "". badge_term_localize starts as string.Empty, and NullValueHandling.Ignore
            /// skips JSON nulls, so it is not null when the reply lacks it or sends null.
            /// </summary>
            public class Master
            {
                /// <summary>
                /// バッジＩＤ
                /// </summary>
                [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
                [DefaultValue(0)]
                public int badge_id;

                /// <summary>
                /// 報酬コイン
                /// </summary>
                [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
                [DefaultValue(0)]
                public int reward_coin;

                /// <summary>
                /// バッジ名称ローカライズ
                /// </summary>
                [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
                [DefaultValue("")]
                public string badge_term_localize = string.Empty;
            }
        }
	};
};

/// <summary>
/// BadgeUpdate送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("Badge_Update")]
public class Badge_Update : ErrorManager
{
    /// <summary>
    /// BadgeUpdate_Type型
    /// </summary>
    [JsonProperty("badge", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();


    /// <summary>
    /// Badge_Update has no constructor taking data, so updateCount stays 0 unless set directly, and
    /// at 0 it is left out of the serialized body; this check passes the inner isError with "3-1"
    /// to ErrorView.
    /// </summary>
    public bool ErrorCheck()
    {
        return ErrorView(Type.Function.isError, "3-1");
    }

    /// <summary>
    /// BadgeUpdate_Type実装部
    /// </summary>
    public class type
    {
        /// <summary>
        /// BadgeUpdate_Function型
        /// </summary>
        [JsonProperty("update", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();

        /// <summary>
        /// BadgeUpdate_Function実装部
        /// </summary>
        public class function
        {
            /// <summary>
            /// 更新数
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue(0)]
            public int updateCount;

            /// <summary>
            /// エラーチェック
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue(false)]
            public bool isError;
        }
    }
}
