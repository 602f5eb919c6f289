/*
 * The JSON shape of the recommended-games reply, nested as company → anotherGames → isError and
 * gameList, and read with Newtonsoft.Json. The two outer objects are always written, while the
 * inner fields are left out when they are default or null. Every field starts with a non-null
 * value, so a missing key leaves an empty list or an empty string rather than null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;

// おすすめゲーム取得 Company_AnotherGamesAPI:Schema

[System.Serializable, JsonObject("Company_AnotherGames")]
public class Company_AnotherGames : ErrorManager
{
	[JsonProperty("company", DefaultValueHandling = DefaultValueHandling.Include)]
	public type Type = new type();


	public bool ErrorCheck(){
		// Passes the nested error flag and this API's code to ErrorView, and returns what
		// ErrorView returns.
		return ErrorView(Type.Function.isError, "3-1");
	}

	public class type
	{
		[JsonProperty("anotherGames", DefaultValueHandling = DefaultValueHandling.Include)]
		public function Function = new function();

		public class function
		{
			[JsonProperty("isError", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(false)]
			public bool isError;

			[JsonProperty("gameList", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore)]
			public List<GameList> gameList = new List<GameList>();

			public class GameList
			{
				[JsonProperty("icon", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue("")]
				public string icon = System.String.Empty;
				[JsonProperty("google", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue("")]
				public string google = System.String.Empty;
				[JsonProperty("banner", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue("")]
				public string banner = System.String.Empty;

			}

		}

	}
}
