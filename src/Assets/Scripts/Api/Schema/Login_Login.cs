/*
 * Maps the login call's JSON, nested as login, then login, then the fields: a today's-login flag,
 * the last login date, and a bonus with an index and a list of kind and num rewards. It has only
 * the implicit parameterless constructor, so an instance starts empty or comes from
 * deserialization. ErrorCheck then hands isError to ErrorView with support code 3-1.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;

// アプリ起動時　ログイン処理 Login_LoginAPI:Schema

[System.Serializable, JsonObject("Login_Login")]
public class Login_Login : ErrorManager
{
	[JsonProperty("login", DefaultValueHandling = DefaultValueHandling.Include)]
	public type Type = new type();
	
	
	public bool ErrorCheck(){
		return ErrorView(Type.Function.isError, "3-1");
	}
	
	public class type
	{
		[JsonProperty("login", DefaultValueHandling = DefaultValueHandling.Include)]
		public function Function = new function();

		public class function
		{
			[JsonProperty("isTodayLogin", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(false)]
			public bool isTodayLogin;
			[JsonProperty("isError", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(false)]
			public bool isError;
			/// <summary>
			/// Ignore drops the empty string when serializing; a response without this key, or with
			/// null, leaves it empty.
			/// </summary>
			[JsonProperty("lastLoginDate", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue("")]
			public string lastLoginDate = System.String.Empty;

			[JsonProperty("bonus", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			public Bonus bonus = new Bonus();

			public class Bonus
			{

				/// <summary>
				/// Starts at -1, which equals its DefaultValue, so an unset index is not written,
				/// and a missing or null key keeps -1.
				/// </summary>
				[JsonProperty("index", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
				public int index = -1;
				[JsonProperty("list", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
				public List<Reward> list = new List<Reward>();

				public class Reward
				{
					/// <summary>
					/// A kind or num of 0 is left out when serializing.
					/// </summary>
					[JsonProperty("kind", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(0)]
					public int kind;
					[JsonProperty("num", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(0)]
					public int num;

				}

			}

		}

	}
}
