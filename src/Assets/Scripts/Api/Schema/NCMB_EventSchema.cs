/*
 * Defines four event-related JSON bodies that follow one pattern. An outer object ("event" or
 * "login") wraps a function object named for the call ("eventGet", "eventReward", "join",
 * "scoreSave"). The constructor with arguments writes the inputs into that inner object, and
 * ErrorCheck passes the inner isError with "3-1" to ErrorView from ErrorManager. Inputs carry
 * DefaultValueHandling.Include so they are sent even at their defaults, while reply fields such as
 * eventList, resultCode and updateScore use Ignore. Event_EventGet and Login_EventReward share the
 * same inner fields but are wrapped under different outer and inner names.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

/// <summary>
/// Event_Get送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("Event_EventGet")]
public class Event_EventGet : ErrorManager
{
	/// <summary>
	/// オブジェクト
	/// </summary>
	[JsonProperty("event", DefaultValueHandling = DefaultValueHandling.Include)]
	public type Type = new type();

	/// <summary>
	/// With no timezone given, timezone stays string.Empty and is still written, because Include
	/// keeps default values in the output.
	/// </summary>
	public Event_EventGet() { }

	public Event_EventGet(string timezone)
	{
		// A null timezone is left out of the JSON altogether, since NullValueHandling.Ignore still
		// skips nulls under Include.
		Type.Function.timezone	= timezone;
	}

	/// <summary>
	/// eventList starts as an empty list rather than null, and Ignore only drops a field equal to
	/// its default (null here), so an empty [] goes out with the request; JSON nulls are skipped on
	/// reading, so the list stays non-null.
	/// </summary>
	public bool ErrorCheck()
	{
		return ErrorView( Type.Function.isError, "3-1" );
	}

	/// <summary>
	/// Event_EventGet_Typeスキーマ
	/// </summary>
	public class type
	{
		/// <summary>
		/// Event_EventGet_Function型
		/// </summary>
		[JsonProperty("eventGet", DefaultValueHandling = DefaultValueHandling.Include)]
		public function Function = new function();

		/// <summary>
		/// Event_EventGet_Function実装部
		/// </summary>
		public class function
		{
			/// <summary>
			/// エラー確認
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue( false )]
			public bool isError;

			/// <summary>
			/// タイムゾーン
			/// </summary>
			[JsonProperty( DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore )]
			[DefaultValue("")]
			public string timezone = string.Empty;

			/// <summary>
			/// イベントリスト
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			public List<EventData> eventList = new List<EventData>();
		}
	};
};

/// <summary>
/// Login_EventReward送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("Login_EventReward")]
public class Login_EventReward : ErrorManager
{
	/// <summary>
	/// オブジェクト
	/// </summary>
	[JsonProperty("login", DefaultValueHandling = DefaultValueHandling.Include)]
	public type Type = new type();

	public Login_EventReward() { }

	/// <summary>
	/// Takes the same input as Event_EventGet, but serializes as
	/// {"login":{"eventReward":{"timezone":...}}}, so only the outer and inner names differ from
	/// that body.
	/// </summary>
	public Login_EventReward(string timezone)
	{
		Type.Function.timezone = timezone;
	}

	public bool ErrorCheck()
	{
		return ErrorView(Type.Function.isError, "3-1");
	}

	/// <summary>
	/// Login_EventReward_Typeスキーマ
	/// </summary>
	public class type
	{
		/// <summary>
		/// Login_EventReward_Function型
		/// </summary>
		[JsonProperty("eventReward", DefaultValueHandling = DefaultValueHandling.Include)]
		public function Function = new function();

		/// <summary>
		/// Login_EventReward_Function実装部
		/// </summary>
		public class function
		{
			/// <summary>
			/// エラー確認
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(false)]
			public bool isError;

			/// <summary>
			/// タイムゾーン
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue("")]
			public string timezone = string.Empty;

			/// <summary>
			/// イベントリスト
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			public List<EventData> eventList = new List<EventData>();
		}
	};
};

/// <summary>
/// Event_Join送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("Event_Join")]
public class Event_Join : ErrorManager
{
	/// <summary>
	/// オブジェクト
	/// </summary>
	[JsonProperty("event", DefaultValueHandling = DefaultValueHandling.Include)]
	public type Type = new type();

	/// <summary>
	/// Without arguments both ids stay -1 and, under Include, are sent as -1 rather than omitted.
	/// </summary>
	public Event_Join() { }

	public Event_Join(int eventId, int teamId)
	{
		// eventId and teamId are both written into the inner join object. resultCode stays -1 and
		// is left out of the request, because Ignore drops it at its -1 default.
		Type.Function.eventId	= eventId;
		Type.Function.teamId	= teamId;
	}

	public bool ErrorCheck()
	{
		return ErrorView(Type.Function.isError, "3-1");
	}

	/// <summary>
	/// Event_Join_Typeスキーマ
	/// </summary>
	public class type
	{
		/// <summary>
		/// Event_Join_Function型
		/// </summary>
		[JsonProperty("join", DefaultValueHandling = DefaultValueHandling.Include)]
		public function Function = new function();

		/// <summary>
		/// Event_Join_Function実装部
		/// </summary>
		public class function
		{
			/// <summary>
			/// エラー確認
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(false)]
			public bool isError;

			/// <summary>
			/// イベントId
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(-1)]
			public int eventId = -1;

			/// <summary>
			/// チームＩＤ
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(-1)]
			public int teamId = -1;

			/// <summary>
			/// 結果コード
			/// ※-1:システムエラー　0:イベント期間外　1:エントリー済　2:エントリー成功
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(-1)]
			public int resultCode = -1;
		}
	};
};

/// <summary>
/// Event_ScoreSave送信用スキーマ
/// </summary>
[System.Serializable]
[JsonObject("Event_ScoreSave")]
public class Event_ScoreSave : ErrorManager
{
	/// <summary>
	/// オブジェクト
	/// </summary>
	[JsonProperty("event", DefaultValueHandling = DefaultValueHandling.Include)]
	public type Type = new type();

	/// <summary>
	/// The parameterless form sends score as -1, since Include writes the default.
	/// </summary>
	public Event_ScoreSave() { }

	public Event_ScoreSave(int score)
	{
		// score goes out with the request. updateScore is omitted while it equals its -1 default,
		// so a reply value of -1 and an absent value read back the same.
		Type.Function.score = score;
	}

	public bool ErrorCheck()
	{
		return ErrorView(Type.Function.isError, "3-1");
	}

	/// <summary>
	/// Event_ScoreSave_Typeスキーマ
	/// </summary>
	public class type
	{
		/// <summary>
		/// Event_ScoreSave_Function型
		/// </summary>
		[JsonProperty("scoreSave", DefaultValueHandling = DefaultValueHandling.Include)]
		public function Function = new function();

		/// <summary>
		/// Event_ScoreSave_Function実装部
		/// </summary>
		public class function
		{
			/// <summary>
			/// エラー確認
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(false)]
			public bool isError;

			/// <summary>
			/// イベント開始からの取得スコア
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(-1)]
			public int score = -1;

			/// <summary>
			/// 今回の取得スコア
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			[DefaultValue(-1)]
			public int updateScore = -1;
		}
	};
};
