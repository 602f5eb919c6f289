/*
 * Keeps three save-data objects in static memory and stores each as a JSON string under its own
 * PlayerPrefs key using Json.NET. GetData replaces the cached objects with what is stored, Save
 * writes all three and then reloads them, and SaveDataReset wipes PlayerPrefs and starts again
 * from fresh objects. Callers reach the data through the three getters, and changes last only
 * after Save is called.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// With DefaultValueHandling.Include every field is written even when it equals its default; on
/// load, a missing property keeps the field's initializer value, not the DefaultValue attribute.
/// </summary>
[JsonObject("UserData")]
public class UserData
{
	/// <summary>
	/// 言語番号
	/// </summary>
	[JsonProperty("Language", DefaultValueHandling = DefaultValueHandling.Include)]
	[DefaultValue(0)]
	public int nLanguage;
	/// <summary>
	/// プッシュ通知可否
	/// </summary>
	[JsonProperty("PushNotification", DefaultValueHandling = DefaultValueHandling.Include)]
	[DefaultValue(true)]
	public bool bPushNotification = true;
	/// <summary>
	/// BGM番号
	/// </summary>
	[JsonProperty("BGMNo", DefaultValueHandling = DefaultValueHandling.Include)]
	public int nBGMNo;
	[JsonProperty("AutoBatteryUsed", DefaultValueHandling = DefaultValueHandling.Include)]
	public int nAutoBatteryUsed;
}

/// <summary>
/// Progress state; its isData flag is set by Save, marking that data has been written at least
/// once.
/// </summary>
[JsonObject("InternalSaveData")]
public class InternalSaveData
{
	/// <summary>
	/// バッテリー残り時間
	/// </summary>
	[JsonProperty("BatteryNowTime", DefaultValueHandling = DefaultValueHandling.Include)]
	public float fBatteryNowTime { get; set; }

	[JsonProperty("FlowOfTime", DefaultValueHandling = DefaultValueHandling.Include)]
	public float fFlowOfTime { get; set; }

	[JsonProperty("FlowOfTimeVector", DefaultValueHandling = DefaultValueHandling.Include)]
	public bool bFlowOfTimeVector { get; set; }
	[JsonProperty("AdsCreature", DefaultValueHandling = DefaultValueHandling.Include)]
	public bool bAdsCreature { get; set; }
	[JsonProperty("AdsCreatureTime", DefaultValueHandling = DefaultValueHandling.Include)]
	public float fAdsCreatureTime { get; set; }

	[JsonProperty("FeverTime", DefaultValueHandling = DefaultValueHandling.Include)]
	public float fFeverTime { get; set; }
	[JsonProperty("LogInBonus", DefaultValueHandling = DefaultValueHandling.Include)]
	[DefaultValue(false)]
	public bool bLogInBonus { get; set; }
	[JsonProperty("Notice", DefaultValueHandling = DefaultValueHandling.Include)]
	[DefaultValue(false)]
	public bool bNotice { get; set; }

	[JsonProperty("EventResult", DefaultValueHandling = DefaultValueHandling.Include)]
	[DefaultValue(false)]
	public bool bEventResult { get; set; }

	[JsonProperty("EventStart", DefaultValueHandling = DefaultValueHandling.Include)]
	[DefaultValue(false)]
	public bool bEventStart { get; set; }

	[JsonProperty("AddCoin", DefaultValueHandling = DefaultValueHandling.Include)]
	public int nAddCoin;

	/// <summary>
	/// ゲーム中に広告を見た回数.
	/// </summary>
	[JsonProperty("GameAdsCnt", DefaultValueHandling = DefaultValueHandling.Include)]
	[DefaultValue(0)]
	public int nGameAdsCnt;

	/// <summary>
	/// セーブ済みフラグ
	/// </summary>
	[JsonProperty("isData", DefaultValueHandling = DefaultValueHandling.Include)]
	[DefaultValue(false)]
	public bool isData;

	/// <summary>
	/// キャプチャした超常現象を保存する空間.
	/// 捕まえた場合は1、捕まえていない場合は0.
	/// </summary>
	[JsonProperty("SwarmList", DefaultValueHandling = DefaultValueHandling.Include)]
	public List<int> SwarmList = new List<int>();

	/// <summary>
	/// チュートリアルUI番号
	/// </summary>
	[JsonProperty("TutorialNo", DefaultValueHandling = DefaultValueHandling.Include)]
	[DefaultValue(-1)]
	public int nTutorialNo = -1;

	/// <summary>
	/// ゲット数
	/// </summary>
	[JsonProperty("CreatureCapture", DefaultValueHandling = DefaultValueHandling.Include)]
	[DefaultValue(0)]
	public List<int> nCreatureCapture = new List<int>();

	/// <summary>
	/// 引き継ぎコード
	/// </summary>
	[JsonProperty("InheritingCode", DefaultValueHandling = DefaultValueHandling.Include)]
	[DefaultValue("--------")]
	public string InheritingCode = "--------";

	/// <summary>
	/// フィーバータイム
	/// </summary>
	[JsonProperty("FeverWaitTime", DefaultValueHandling = DefaultValueHandling.Include)]
	[DefaultValue("")]
	public string FeverWaitTime = string.Empty;
}


/// <summary>
/// A 100 by 3 grid of scores, which Json.NET writes as 100 nested arrays of 3 values.
/// </summary>
[JsonObject("MiniGameSaveData")]
public class MiniGameSaveData
{
	//スコアデータ
	[JsonProperty("MiniGame", DefaultValueHandling = DefaultValueHandling.Include)]
	public int[,] MiniGame_Score = new int[100, 3];
}

public static class SaveData
{
	//PlayerPrefsのキー
	private const string USER_DATA_KEY = "User_Data_key";
	private const string INTERNAL_DATA_KEY = "Internal_Data_key";
	private const string MINIGAME_DATA_KEY = "MiniGame_Data_key";
	/// <summary>
	/// Cached objects handed out by the getters. Save and GetData replace them with newly
	/// deserialized instances, so a reference taken earlier no longer tracks the saved data.
	/// </summary>
	private static UserData userData = new UserData();
	private static InternalSaveData internalSaveData = new InternalSaveData();
	private static MiniGameSaveData miniGameSaveData = new MiniGameSaveData();

	public static bool isData = false;

	public static void Save()
	{
		//フラグ書き換え、セーブ前に、データと書き込む
		if (!internalSaveData.isData)
		{
			// Before the first save, any stored data is loaded over the cached objects; when no
			// keys are stored yet, GetData serializes the cached objects and reads them back, so
			// their values are kept.
			GetData();
		}
		internalSaveData.isData = true;

		PlayerPrefs.SetString(USER_DATA_KEY, JsonConvert.SerializeObject(userData));
		PlayerPrefs.SetString(INTERNAL_DATA_KEY, JsonConvert.SerializeObject(internalSaveData));
		PlayerPrefs.SetString(MINIGAME_DATA_KEY, JsonConvert.SerializeObject(miniGameSaveData));
		PlayerPrefs.Save();
		// Reloads from the strings just written, replacing the cached objects with fresh copies of
		// the same data.
		GetData();
	}
	/// <summary>
	/// データ読み込み
	/// </summary>
	public static void GetData()
	{
		// When a key is missing, the current cached object is serialized as the fallback, so a
		// first load keeps the in-memory defaults: nTutorialNo stays -1 and InheritingCode stays
		// eight dashes.
		userData = JsonConvert.DeserializeObject<UserData>(PlayerPrefs.GetString(USER_DATA_KEY, JsonConvert.SerializeObject(userData)));
		internalSaveData = JsonConvert.DeserializeObject<InternalSaveData>(PlayerPrefs.GetString(INTERNAL_DATA_KEY, JsonConvert.SerializeObject(internalSaveData)));
		miniGameSaveData = JsonConvert.DeserializeObject<MiniGameSaveData>(PlayerPrefs.GetString(MINIGAME_DATA_KEY, JsonConvert.SerializeObject(miniGameSaveData)));
	}
	public static UserData GetUserData()
	{
		return userData;
	}
	public static InternalSaveData GetInternalData()
	{
		return internalSaveData;
	}
	public static MiniGameSaveData GetMiniGameData()
	{
		return miniGameSaveData;
	}
	/// <summary>
	/// タブレットを接続してセーブデータを初期化したい時に呼び出し
	/// </summary>
	public static void SaveDataReset()
	{
		// DeleteAll removes every PlayerPrefs key, including ones used outside this class, such as
		// Purchaser's saved receipt and product ID.
		PlayerPrefs.DeleteAll();
		userData = new UserData();
		internalSaveData = new InternalSaveData();
		miniGameSaveData = new MiniGameSaveData();
		// With every key gone, GetData only round-trips the fresh objects; nothing is written to
		// disk until Save is called.
		GetData();
	}
}
