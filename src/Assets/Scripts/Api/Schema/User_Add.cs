/*
 * Maps the account add call, nested in JSON as user, then add, then the fields; the two-string
 * constructor sets timezone and language for the request, and the response can fill user_id and
 * token. ErrorCheck passes isError to ErrorView with support code 3-1.
 */
using Newtonsoft.Json;
using System.ComponentModel;

// アカウント追加 User_AddAPI:Schema

[System.Serializable, JsonObject("User_Add")]
public class User_Add:ErrorManager
{
	[JsonProperty("user", DefaultValueHandling = DefaultValueHandling.Include)]
	public type Type = new type();

	public User_Add(){

	}

	/// <summary>
	/// A null or empty argument is left out of the serialized body, since NullValueHandling and
	/// DefaultValueHandling both ignore it.
	/// </summary>
	public User_Add(string timezone, string language)
	{

		Type.Function.timezone = timezone;
		Type.Function.language = language;
	}

	public bool ErrorCheck(){
		return ErrorView(Type.Function.isError, "3-1");
	}
	
	public class type
	{
		[JsonProperty("add", DefaultValueHandling = DefaultValueHandling.Include)]
		public function Function = new function();

		public class function
		{

			[JsonProperty("isError", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(false)]
			public bool isError;
			[JsonProperty("timezone", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue("")]
			public string timezone = System.String.Empty;
			/// <summary>
			/// Stays -1 until a response supplies an id.
			/// </summary>
			[JsonProperty("user_id", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
			public int user_id = -1;

			[JsonProperty("language", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue("")]
			public string language = System.String.Empty;
			[JsonProperty("token", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue("")]
			public string token = System.String.Empty;

		}

	}
}
