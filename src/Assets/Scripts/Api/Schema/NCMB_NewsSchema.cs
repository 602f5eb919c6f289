/*
 * Describes the news-fetch JSON body {"news":{"get":{"timezone":...}}} and the reply that fills
 * newsList with entries holding start and end dates, title and content as strings. The timezone is
 * the only input and is always written. isError and newsList use DefaultValueHandling.Ignore, and
 * ErrorCheck passes the inner isError with "3-1" to ErrorView.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

/// <summary>
/// News_Get送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("News_Get")]
public class News_Get : ErrorManager
{
	/// <summary>
	/// オブジェクト
	/// </summary>
	[JsonProperty("news", DefaultValueHandling = DefaultValueHandling.Include)]
	public type Type				= new type();

	public News_Get(){ }

	/// <summary>
	/// A null timezone drops the field from the body, since NullValueHandling.Ignore still skips
	/// nulls under Include.
	/// </summary>
	public News_Get(string timezone)
	{
		Type.Function.timezone		= timezone;
	}

	/// <summary>
	/// newsList starts empty and is sent as []. Each NewsList field starts as string.Empty, and
	/// NullValueHandling.Ignore skips JSON nulls, so the dates, title and content are never null
	/// after reading. The dates stay plain strings and are not parsed here.
	/// </summary>
	public bool ErrorCheck()
	{
		return ErrorView( Type.Function.isError, "3-1" );
	}

	/// <summary>
	/// News_Get_Typeスキーマ
	/// </summary>
	public class type
	{
		/// <summary>
		/// News_Get_Function型
		/// </summary>
		[JsonProperty("get", DefaultValueHandling = DefaultValueHandling.Include)]
		public function Function	= new function();

		/// <summary>
		/// News_Get_Function実装部
		/// </summary>
		public class function
		{
			/// <summary>
			/// エラー確認
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue( false)]
			public bool			isError;

			/// <summary>
			/// タイムゾーン
			/// </summary>
			[JsonProperty( DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue("")]
			public string		timezone = string.Empty;

			/// <summary>
			/// 現在のニュースリスト
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			public List<NewsList>	newsList	= new List<NewsList>();

			/// <summary>
			/// ニュースリスト型
			/// </summary>
			public class NewsList
			{
				/// <summary>
				/// 期間開始日
				/// </summary>
				[JsonProperty( DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
				[DefaultValue("")]
				public string post_start_date = string.Empty;

				/// <summary>
				/// 期間終了日
				/// </summary>
				[JsonProperty( DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
				[DefaultValue("")]
				public string post_end_date = string.Empty;

				/// <summary>
				/// ニュースタイトル
				/// </summary>
				[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
				[DefaultValue("")]
				public string news_title = string.Empty;

				/// <summary>
				/// ニュース内容
				/// </summary>
				[JsonProperty( DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
				[DefaultValue("")]
				public string news_content = string.Empty;
			}
		}
	};
};
