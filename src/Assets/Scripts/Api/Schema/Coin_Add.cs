/*
 * Holds the request and response body of the coin add call, nested in JSON as coin, then add, then
 * its fields; the int constructor fills the amount, and ErrorCheck passes the response's isError
 * flag to ErrorView.
 */
using Newtonsoft.Json;
using System.ComponentModel;

// コイン増減 Coin_AddAPI:Schema

[System.Serializable, JsonObject("Coin_Add")]
public class Coin_Add:ErrorManager
{
	[JsonProperty("coin", DefaultValueHandling = DefaultValueHandling.Include)]
	public type Type = new type();

	public Coin_Add(){

	}
    
    public Coin_Add(int coin)
	{

		Type.Function.coin = coin;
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

			/// <summary>
			/// Include writes coin even when it is 0.
			/// </summary>
			[JsonProperty("coin", DefaultValueHandling = DefaultValueHandling.Include, NullValueHandling = NullValueHandling.Ignore), DefaultValue(0)]
			public int coin;
			[JsonProperty("isError", DefaultValueHandling = DefaultValueHandling.Ignore, NullValueHandling = NullValueHandling.Ignore), DefaultValue(false)]
			public bool isError;
		}

	}
}
