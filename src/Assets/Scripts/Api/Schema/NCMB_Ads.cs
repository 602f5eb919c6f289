/*
 * Describes the JSON body for an ad-show call. Newtonsoft.Json nests the fields under "ads" and
 * then "show", so an instance built with an id serializes as {"ads":{"show":{"adsId":N}}}. The
 * reply fields total_ads_view_count and isError sit in the same inner object, and ErrorCheck
 * reports on isError, which only a read-in value can make true.
 */
using System.ComponentModel;
using Newtonsoft.Json;

/// <summary>
/// Ads_Show送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("Ads_Show")]
public class Ads_Show : ErrorManager
{
	/// <summary>
	/// オブジェクト
	/// </summary>
	[JsonProperty("ads", DefaultValueHandling = DefaultValueHandling.Include)]
    public type Type = new type();

    public Ads_Show()
    {

    }

    /// <summary>
    /// adsId is always written, even when 0, because its property uses
    /// DefaultValueHandling.Include, while total_ads_view_count and isError are left out of the
    /// output at their defaults.
    /// </summary>
    public Ads_Show(int adsId)
    {
        Type.Function.adsId = adsId;
    }


    public bool ErrorCheck()
    {
        // Nothing shown here sets isError, so it holds false until a JSON value is read into it;
        // that flag and the code "3-1" go to ErrorView from ErrorManager, whose result is
        // returned.
        return ErrorView(Type.Function.isError, "3-1");
    }

    /// <summary>
    /// Ads_Show_Typeスキーマ
    /// </summary>
    public class type
    {
        /// <summary>
        /// Ads_Show_Function型
        /// </summary>
        [JsonProperty("show", DefaultValueHandling = DefaultValueHandling.Include)]
        public function Function = new function();

        /// <summary>
        /// Ads_Show_Function実装部
        /// </summary>
        public class function
        {
            /// <summary>
            /// 広告種類ＩＤ
            /// </summary>
            [JsonProperty(DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
            [DefaultValue(0)]
            public int adsId;

            /// <summary>
			/// サーバー集計上映された広告回数
            /// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(0)]
			public int total_ads_view_count;

            /// <summary>
            /// エラーチェック
            /// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(false)]
			public bool isError;
        }
    };
};
