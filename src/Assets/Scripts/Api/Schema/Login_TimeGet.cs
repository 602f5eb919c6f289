/*
 * Carries the time get call in JSON nested as login, then timeGet, then the fields. The
 * six-argument constructor copies a year, month, day, hour, minute and second into the short
 * fields y, m, d, h, i and s. The response side adds isNoon, a date string and elapsed hours,
 * minutes and seconds. ErrorCheck passes isError to ErrorView with support code 3-1.
 */
using Newtonsoft.Json;
using System.ComponentModel;

// アプリ起動時　時刻取得 login_TimeGet API:Schema

[System.Serializable, JsonObject("Login_TimeGet")]
public class Login_TimeGet : ErrorManager
{
	[JsonProperty("login", DefaultValueHandling = DefaultValueHandling.Include)]
	public type Type = new type();

	/// <summary>
	/// Leaves every int at -1, so serialization writes only the empty login and timeGet objects.
	/// </summary>
	public Login_TimeGet()
	{

	}

	public Login_TimeGet(int Year, int Month, int Day, int Hour, int Minute, int Second)
	{

		Type.Function.y = Year;
		Type.Function.m = Month;
		Type.Function.d = Day;
		Type.Function.h = Hour;
		Type.Function.i = Minute;
		Type.Function.s = Second;
	}

	public bool ErrorCheck()
	{
		return ErrorView(Type.Function.isError, "3-1");
	}

	public class type
	{

		[JsonProperty("timeGet", DefaultValueHandling = DefaultValueHandling.Include)]
		public function Function = new function();

		public class function
		{
			[JsonProperty("isError", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(false)]
			public bool isError;
			[JsonProperty("isNoon", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(false)]
			public bool isNoon;
			/// <summary>
			/// -1 marks an unset part: it matches DefaultValue, so it is not written, while a real
			/// value such as an hour of 0 differs from -1 and is written.
			/// </summary>
			[JsonProperty("y", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
			public int y = -1;
			[JsonProperty("m", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
			public int m = -1;
			[JsonProperty("d", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
			public int d = -1;
			[JsonProperty("h", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
			public int h = -1;
			[JsonProperty("i", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
			public int i = -1;
			[JsonProperty("s", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
			public int s = -1;

			[JsonProperty("date", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue("")]
			public string date = System.String.Empty;
			
			/// <summary>
			/// A response missing one of these elapsed keys keeps -1, so a reader can tell an
			/// absent value from zero.
			/// </summary>
			[JsonProperty("elapsedHour", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
			public int elapsedHour = -1;
			[JsonProperty("elapseMinutes", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
			public int elapseMinutes = -1;
			[JsonProperty("elapsedSeconds", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(-1)]
			public int elapsedSeconds = -1;

		}

	}
}
