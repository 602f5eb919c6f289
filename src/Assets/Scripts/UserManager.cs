/*
 * Keeps the player's account and inventory state and runs the network steps that follow login.
 * Each request method starts a Common.SendData coroutine with a request object and a matching
 * ...Request callback. The callback deserializes the JSON reply with Json.NET, returns early when
 * ErrorCheck reports an error, and otherwise copies data into the static userdata, into SaveData
 * or into fields of this component. LogInCor chains these requests in order, waiting on
 * ConnectingManager between them. HomeLogInEvent then uses the stored results to show the login
 * bonus, event screens, news, a random game banner and a battery warning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.Events;
using UnityEngine.UI;

public class UserManager : MonoBehaviour
{
    /// <summary>
    /// Key names for EncryptedPlayerPrefs. Whether TOKEN_KEY is present decides if UserAdd
    /// registers a new user, so removing that stored key makes the next Title login create a fresh
    /// account.
    /// </summary>
    public const string USER_ID_KEY = "User_Id_Key";
    public const string TOKEN_KEY = "Token_Key";
    public GameObject LogInBonusPrefab;
    public GameObject EventMessagePrefab;
    public GameObject EventStatusPrefab;

    /// <summary>
    /// Set only by a successful login reply and cleared once the game banner has been handled, so
    /// the banner is offered at most once per successful login.
    /// </summary>
    private bool bAnotherGamesView = false;

    /// <summary>
    /// Client-side copy of the server's account data. UserGetRequest rebuilds it from each reply,
    /// and the lookups below return 0 or false for ids the player does not own.
    /// </summary>
    public class UserData
    {
        /// <summary>
        /// ユーザーのID.
        /// </summary>
        public int UserId;

        /// <summary>
        /// 認証に使用するトークン.
        /// </summary>
        public string Token = string.Empty;

        /// <summary>
        /// コイン数.
        /// </summary>
        public int nCoin;

        /// <summary>
        /// コイン数(見た目).
        /// </summary>
        public int ViewCoin;

        /// <summary>
        /// 背景種別.
        /// </summary>
        public int NowBG = 1;

        /// <summary>
        /// ライトの種別.
        /// </summary>
        public int NowLight = 1;

        /// <summary>
        /// ライトの色.
        /// </summary>
        public int NowLightColor;

        /// <summary>
        /// パワー.
        /// </summary>
        public int NowPower;

        /// <summary>
        /// バッテリー.
        /// </summary>
        public int NowBattery;

        /// <summary>
        /// 持っているライトの種別.
        /// </summary>
        public Dictionary<int, bool> HaveLightModel = new Dictionary<int, bool>();

        /// <summary>
        /// 持っているライトの色.
        /// </summary>
        public Dictionary<int, List<int>> HaveLightColor = new Dictionary<int, List<int>>();

        /// <summary>
        /// パワー.
        /// </summary>
        public Dictionary<int, int> HaveLightPower = new Dictionary<int, int>();

        /// <summary>
        /// バッテリー.
        /// </summary>
        public Dictionary<int, int> HaveLightBattery = new Dictionary<int, int>();

        /// <summary>
        /// 買ったバッテリー回数
        /// </summary>
        public int nPurchase_Battery;

        /// <summary>
        /// 背景.
        /// </summary>
        public Dictionary<int, bool> HaveBG = new Dictionary<int, bool>();

        /// <summary>
        /// Server coin count plus coins earned locally but not yet sent. For example, 120 on the
        /// server and 30 pending in nAddCoin gives 150; after CoinAddRequest succeeds, nAddCoin is
        /// 0 and nCoin already holds the new total.
        /// </summary>
        public int nTotalCoin
        {
            get
            {
                return nCoin + SaveData.GetInternalData().nAddCoin;
            }
        }
        /// <summary>
        /// Purchased battery count minus the count already used automatically, read from SaveData.
        /// For example, 5 bought and 2 used gives 3.
        /// </summary>
        public int nPurchase_BatteryGet
        {
            get
            {
                return nPurchase_Battery - SaveData.GetUserData().nAutoBatteryUsed;
            }
        }
        public int GetHaveLightModelCnt
        {
            get
            {
                return HaveLightModel.Count;
            }
        }
        /// <summary>
        /// Returns a new list built from the keys, so changing it does not change HaveLightModel.
        /// </summary>
        public List<int> GetHaveLightModelNoList
        {
            get
            {
                return new List<int>(HaveLightModel.Keys);
            }
        }
        /// <summary>
        /// Uses the dictionary indexer, so an Id that is not owned throws KeyNotFoundException.
        /// GetHaveLightColor is the form that does not throw.
        /// </summary>
        public int GetHaveLightColorCnt(int Id)
        {
            return HaveLightColor[Id].Count;
        }
        /// <summary>
        /// Returns the stored list itself, not a copy, so any change to it changes userdata. A
        /// missing Id throws like the count method above.
        /// </summary>
        public List<int> GetHaveLightColorNoList(int Id)
        {
            return HaveLightColor[Id];
        }
        public int GetHaveBGCnt
        {
            get
            {
                return HaveBG.Count;
            }
        }
        public List<int> GetHaveBGNoList
        {
            get
            {
                return new List<int>(HaveBG.Keys);
            }
        }

        /// <summary>
        /// True only when the Id is present and its value is true. A missing key gives false
        /// instead of throwing.
        /// </summary>
        public bool GetHaveLightModel(int Id)
        {
            bool ret = false;

            if (HaveLightModel.ContainsKey(Id))
            {
                if (HaveLightModel[Id])
                {
                    ret = true;
                }
            }

            return ret;
        }
        /// <summary>
        /// Checks in order that the light is owned, that its list is not null and that it contains
        /// the color number. Any failed step gives false.
        /// </summary>
        public bool GetHaveLightColor(int Id, int color)
        {
            bool ret = false;

            if (HaveLightColor.ContainsKey(Id))
            {
                if (HaveLightColor[Id] != null)
                {
                    if (HaveLightColor[Id].Contains(color))
                    {
                        ret = true;
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// Returns the stored level for an owned light, or 0 when the light is not owned.
        /// </summary>
        public int GetHaveLightPower(int Id)
        {
            int ret = 0;

            if (HaveLightPower.ContainsKey(Id))
            {
                ret = HaveLightPower[Id];
            }

            return ret;
        }
        public int GetHaveLightBattery(int Id)
        {
            int ret = 0;

            if (HaveLightBattery.ContainsKey(Id))
            {
                ret = HaveLightBattery[Id];
            }

            return ret;
        }
        public bool GetHaveBG(int Id)
        {
            bool ret = false;

            if (HaveBG.ContainsKey(Id))
            {
                if (HaveBG[Id])
                {
                    ret = true;
                }
            }

            return ret;
        }
        /// <summary>
        /// Uses the battery level of the given light, or 0 if the light is not owned, as an index
        /// into GameStatusData.BatteryStatus.
        /// </summary>
        public float GetMaxBatteryTime(int maintype)
        {
            return GameStatusData.BatteryStatus[GetHaveLightBattery(maintype)];
        }
    }
    /// <summary>
    /// Static, so every UserManager and any other code share one account state for the whole
    /// session.
    /// </summary>
    public static UserManager.UserData userdata = new UserManager.UserData();

    /// <summary>
    /// Holds the first event from the last event-list reply, or a new EventData when the reply had
    /// none.
    /// </summary>
    public EventData NowEventData = new EventData();
    /// <summary>
    /// Static flag that is true when the last event-list reply contained at least one event.
    /// </summary>
    public static bool isEvnet = false;
    /// <summary>
    /// Event shown by the result screen in HomeLogInEvent, filled by LoginEventRewardRequest.
    /// </summary>
    public EventData ResultEventData = new EventData();

    /// <summary>
    /// Filled by NewsGetRequest and shown by HomeLogInEvent while SaveData's bNotice flag is set.
    /// </summary>
    private List<News_Get.type.function.NewsList> NewsList = new List<News_Get.type.function.NewsList>();
    // 拡張おすすめゲームデータ
    public static List<Company_AnotherGames.type.function.GameList> anotherGamesList = new List<Company_AnotherGames.type.function.GameList>();

    /// <summary>
    /// Filled by a successful login reply. HomeLogInEvent plays the bonus slot when its index is
    /// not -1 and then replaces it with a new Bonus.
    /// </summary>
    private Login_Login.type.function.Bonus LogInBonusData = new Login_Login.type.function.Bonus();

    // Use this for initialization
    void Start()
    {
        // Restores the saved id and token. When either key is missing, userdata keeps its
        // defaults: id 0 and an empty token.
        if (EncryptedPlayerPrefs.HasKey(USER_ID_KEY))
        {
            userdata.UserId = EncryptedPlayerPrefs.LoadInt(USER_ID_KEY);
        }
        if (EncryptedPlayerPrefs.HasKey(TOKEN_KEY))
        {
            userdata.Token = EncryptedPlayerPrefs.LoadString(TOKEN_KEY);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    // ログイン
    public void LogIn()
    {
        // The reply goes to LogInRequest. LogInCor calls this only after the time has been set up
        // and only outside the tutorial.
        StartCoroutine(Common.SendData(new Login_Login(), LogInRequest));
    }
    // ユーザー情報取得
    public void UserGet()
    {
        StartCoroutine(Common.SendData(new User_Get(), UserGetRequest));
    }
    // 新規ユーザー設定
    public bool UserAdd()
    {
        // The check uses the stored key, not userdata.Token, so a first run with nothing saved is
        // what creates an account. Returns whether a request was started, and LogInCor waits only
        // in that case.
        if (!EncryptedPlayerPrefs.HasKey(TOKEN_KEY))
        {
            // Sends the system time zone's standard name and the current language name for the new
            // account.
            StartCoroutine(Common.SendData(new User_Add(System.TimeZone.CurrentTimeZone.StandardName,LocalizeLoad.NowLanguage.ToString()),UserAddRequest));
            return true;
        }
        return false;
    }
    // コイン追加
    public void CoinAdd()
    {
        // Sends nothing when no coins are pending. This also ends the resend loop started by
        // CoinAddRequest once the pending total is zero.
        if (SaveData.GetInternalData().nAddCoin <= 0)
        {
            return;
        }
        // With no network, no request is sent and the game returns to the Title state. The pending
        // coins stay in SaveData for a later attempt.
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                Debug.Log("ネットワークには到達不可");
                SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Title);
                break;
            default:
                Debug.Log("到達可能");
                StartCoroutine(Common.SendData(new Coin_Add(SaveData.GetInternalData().nAddCoin), CoinAddRequest));
                break;
        }
    }
    // 作成したライトを送る
    public void CreatureCapture()
    {
        // Sends the pending nCreatureCapture list. Same reachability rule as CoinAdd: offline
        // returns to Title.
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                Debug.Log("ネットワークには到達不可");
                SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Title);
                break;
            default:
                Debug.Log("到達可能");
                StartCoroutine(Common.SendData(new Creature_Capture_Send(SaveData.GetInternalData().nCreatureCapture), CreatureCaptureRequest));
                break;
        }
    }

    // バッジ獲得状態送信
    public void BadgeUpdate()
    {
        StartCoroutine(Common.SendData(new Badge_Update(), BadgeUpdateRequest));
    }
    // 行動報告
    public static void UserSaveActionSend(User_SaveAction.eAction id)
    {
        // Static entry point. It finds the UserManager on the GameStateManager singleton's
        // GameObject, so this component must be attached to that same object.
        SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<UserManager>()
                .UserSaveAction(id);
    }
    // 行動報告
    public void UserSaveAction(User_SaveAction.eAction id)
    {
        // On success the reply handler calls BadgeUpdateCheck, so each reported action is followed
        // by a badge-status request.
        StartCoroutine(Common.SendData(new User_SaveAction(id), UserSaveActionRequest));
    }
    // コイン加算
    public static void CoinUp(int coin, bool ServerUpdate = false)
    {
        // Coins always build up locally first. They reach the server only when ServerUpdate is
        // true or when LogInCor later sees a positive nAddCoin.
        SaveData.GetInternalData().nAddCoin += coin;

        if (ServerUpdate)
        {
            SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<UserManager>()
                .CoinAdd();
        }
    }

    // 言語送信
    public static void UserLanguageChangeSend(string language)
    {
        // Static entry point that forwards to the instance on the GameStateManager object, like
        // UserSaveActionSend.
        SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<UserManager>()
        .UserLanguageChange(language);
    }
    // 言語送信
    public void UserLanguageChange(string language)
    {
        StartCoroutine(Common.SendData(new User_LanguageChange(language), UserLanguageChangeRequest));
    }
    //ニュース取得
    public void NewsGet()
    {
        // NewsGet, EventEventGet and LoginEventReward all send the time zone's standard name with
        // the request.
        StartCoroutine(Common.SendData(new News_Get(System.TimeZone.CurrentTimeZone.StandardName), NewsGetRequest));
    }
    //イベント取得
    public void EventEventGet()
    {
        StartCoroutine(Common.SendData(new Event_EventGet(System.TimeZone.CurrentTimeZone.StandardName), EventEventGetRequest));
    }
    //ログインイベント報酬
    public void LoginEventReward()
    {
        StartCoroutine(Common.SendData(new Login_EventReward(System.TimeZone.CurrentTimeZone.StandardName),LoginEventRewardRequest));
    }
    //拡張おすすめゲーム
    public void CompanyAnotherGames()
    {
        StartCoroutine(Common.SendData(new Company_AnotherGames(),CompanyAnotherGamesRequest));
    }

    // ログインレスポンス.
    public void LogInRequest(string Request)
    {
        // Every handler below follows the same pattern: deserialize the reply into the request's
        // own type, then stop with no state change when ErrorCheck is true.
        Login_Login res = JsonConvert.DeserializeObject<Login_Login>(Request);

        // エラーチェック.
        if (res.ErrorCheck() == true)
        {
            return;
        }

        LogInBonusData = new Login_Login.type.function.Bonus();

        // The bonus from the reply replaces the new Bonus made just above.
        LogInBonusData = res.Type.Function.bonus;

        // A successful login arms three things for the next home screen: the news notice, one more
        // step of the ads counter, and one banner showing.
        SaveData.GetInternalData().bNotice = true;
        SaveData.GetInternalData().nGameAdsCnt++;
        bAnotherGamesView = true;
        SaveData.Save();
    }

    // ユーザー情報取得レスポンス.
    public void UserGetRequest(string Request)
    {
        // The reply is authoritative. Coins, battery purchases and every ownership dictionary are
        // replaced, not merged.
        User_Get res = JsonConvert.DeserializeObject<User_Get>(Request);

        // エラーチェック.
        if (res.ErrorCheck() == true)
        {
            return;
        }

        userdata.nCoin = res.Type.Function.coin;
        // The displayed coin count is reset to match the real count.
        userdata.ViewCoin = res.Type.Function.coin;
        userdata.nPurchase_Battery = res.Type.Function.purchase_battery_count;

        // New dictionaries are built before filling them. The Add calls below would throw
        // ArgumentException if the reply listed the same id twice.
        userdata.HaveLightModel = new Dictionary<int, bool>();
        userdata.HaveLightColor = new Dictionary<int, List<int>>();
        userdata.HaveLightBattery = new Dictionary<int, int>();
        userdata.HaveLightPower = new Dictionary<int, int>();
        userdata.HaveBG = new Dictionary<int, bool>();

        // These flags record whether the reply marked a selection, so the defaults further down
        // apply only when nothing was marked.
        bool color = false;
        bool model = false;
        bool bg = false;

        for (int i = 0; i < res.Type.Function.backgrounds.Count; i++)
        {
            userdata.HaveBG.Add(res.Type.Function.backgrounds[i].background_id, true);
            // If more than one background is marked current_select == 1, the last one in the list
            // wins.
            if (res.Type.Function.backgrounds[i].current_select == 1)
            {
                userdata.NowBG = res.Type.Function.backgrounds[i].background_id;
                bg = true;
            }

        }

        for (int i = 0; i < res.Type.Function.lights.Count; i++)
        {
            int type = res.Type.Function.lights[i].light_id;
            userdata.HaveLightModel.Add(type, true);

            var list = new List<int>();
            // Collects the owned colors of this light. NowLightColor takes any selected color
            // across all lights, so the last light with a selected color wins.
            for (int j = 0; j < res.Type.Function.lights[i].has_colors.Count; j++)
            {
                list.Add(res.Type.Function.lights[i].has_colors[j].color_no);
                if (res.Type.Function.lights[i].has_colors[j].current_select == 1)
                {
                    userdata.NowLightColor = res.Type.Function.lights[i].has_colors[j].color_no;
                    color = true;
                }
            }
            userdata.HaveLightColor.Add(type, list);

            // keeping_level becomes the battery level and brightness_level becomes the power
            // level, both keyed by light id.
            userdata.HaveLightBattery.Add(type, res.Type.Function.lights[i].keeping_level);
            userdata.HaveLightPower.Add(type, res.Type.Function.lights[i].brightness_level);

            if (res.Type.Function.lights[i].current_select == 1)
            {
                userdata.NowLight = type;
                model = true;
            }
        }

        // Defaults when nothing was marked as selected: light 1, color 0, background 1.
        if (!model)
        {
            userdata.NowLight = 1;
        }
        if (!color)
        {
            userdata.NowLightColor = 0;
        }
        if (!bg)
        {
            userdata.NowBG = 1;
        }

        // Power and battery come from the selected light's levels. If that light is not owned, as
        // when the default light 1 is not in the reply, both become 0.
        userdata.NowPower = userdata.GetHaveLightPower(userdata.NowLight);
        userdata.NowBattery = userdata.GetHaveLightBattery(userdata.NowLight);

        // Matches the server's language string against the names of the first 8 values of
        // LocalizeLoad.eLanguage. If none match, the stored nLanguage is left as it was.
        for (int i = 0; i < 8; i++)
        {
            if (((LocalizeLoad.eLanguage)i).ToString() == res.Type.Function.language)
            {
                SaveData.GetUserData().nLanguage = i;
                break;
            }
                
        }

        SaveData.Save();
    }

    // ユーザー新規設定レスポンス.
    public void UserAddRequest(string Request)
    {
        User_Add res = JsonConvert.DeserializeObject<User_Add>(Request);

        // エラーチェック.
        if (res.ErrorCheck() == true)
        {
            return;
        }

        // バッテリー初期値化（とりあえず）
        float battery = SaveData.GetInternalData().fBatteryNowTime;
        // The value read just above is overwritten. The new user starts at three quarters of the
        // level-0 battery time, clamped to the range from 0 to BatteryStatus[0]. With a level-0
        // time of 100, it starts at 75.
        battery = GameStatusData.BatteryStatus[0] * 0.75f;
        if (battery >= GameStatusData.BatteryStatus[0])
        {
            battery = GameStatusData.BatteryStatus[0];
        }
        if (battery <= 0f)
        {
            battery = 0f;
        }
        SaveData.GetInternalData().fBatteryNowTime = battery;

        userdata.UserId = res.Type.Function.user_id;
        // The id and token are saved to EncryptedPlayerPrefs, so Start restores them on the next
        // launch and UserAdd will not register again.
        EncryptedPlayerPrefs.SaveInt(USER_ID_KEY, res.Type.Function.user_id);

        userdata.Token = res.Type.Function.token;
        EncryptedPlayerPrefs.SaveString(TOKEN_KEY, res.Type.Function.token);

        // A new account always begins the tutorial from its first state. LogInCor therefore skips
        // the login and data requests after this.
        SingletonMonoBehaviour<TutorialManager>.Instance.bTutorialActive = true;
        SaveData.GetInternalData().nTutorialNo = (int)TutorialManager.eTutorialState.Start;

        SaveData.Save();
    }

    // コイン追加.
    public void CoinAddRequest(string Request)
    {
        // The reply is read as the coin total after the add.
        Coin_Add res = JsonConvert.DeserializeObject<Coin_Add>(Request);

        // エラーチェック.
        if (res.ErrorCheck() == true)
        {
            // 接続が切れたため再送
            CoinAdd();
            return;
        }

        userdata.nCoin = res.Type.Function.coin;
        userdata.ViewCoin = res.Type.Function.coin;

        // Pending coins are cleared only after the server confirms them, so nTotalCoin does not
        // count them twice.
        SaveData.GetInternalData().nAddCoin = 0;

        SaveData.Save();

        // Updates whichever of the main or shop coin display is present on the current UI
        // instance.
        var UIobj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);
        if (UIobj.GetComponent<Main_UI>())
        {
            UIobj.GetComponent<Main_UI>().CoinViewUpdate(userdata.ViewCoin);
        }
        if (UIobj.GetComponent<Shop_UI>())
        {
            UIobj.GetComponent<Shop_UI>().CoinViewUpdate(userdata.ViewCoin);
        }
    }
    // ライト作成送信.
    public void CreatureCaptureRequest(string Request)
    {
        Creature_Capture_Response res = JsonConvert.DeserializeObject<Creature_Capture_Response>(Request);

        // エラーチェック.
        if (res.ErrorCheck() == true)
        {
            return;
        }

        // Confirmed captures are cleared so LogInCor does not send them again.
        SaveData.GetInternalData().nCreatureCapture = new List<int>();

        SaveData.Save();
    }

    // バッジ獲得状態送信
    public void BadgeUpdateRequest(string Request)
    {
        Badge_Update res = JsonConvert.DeserializeObject<Badge_Update>(Request);

        // エラーチェック.
        if (res.ErrorCheck() == true)
        {
            return;
        }

        // バッジ獲得！
        if (res.Type.Function.updateCount > 0)
        {
            SingletonMonoBehaviour<MessageManager>.Instance.TitleBadgeGetView();
        }
    }

    // 行動報告
    public void UserSaveActionRequest(string Request)
    {
        User_SaveAction res = JsonConvert.DeserializeObject<User_SaveAction>(Request);

        // エラーチェック.
        if (res.ErrorCheck() == true)
        {
            return;
        }
        BadgeUpdateCheck();
    }

    // 言語送信
    public void UserLanguageChangeRequest(string Request)
    {
        // Only the error check runs. A successful reply changes no state here.
        User_LanguageChange res = JsonConvert.DeserializeObject<User_LanguageChange>(Request);

        // エラーチェック.
        if (res.ErrorCheck() == true)
        {
            return;
        }
    }
    // ニュース取得
    public void NewsGetRequest(string Request)
    {
        News_Get res = JsonConvert.DeserializeObject<News_Get>(Request);
        if (res.ErrorCheck() == true)
        {
            return;
        }
        // The list from the reply replaces the old one.
        NewsList = res.Type.Function.newsList;
    }
    //イベント取得
    public void EventEventGetRequest(string Request)
    {
        Event_EventGet res = JsonConvert.DeserializeObject<Event_EventGet>(Request);
        if (res.ErrorCheck() == true)
        {
            return;
        }

        NowEventData = new EventData();
        // Only the first event in the list is used. team_id == -1 sets bEventStart, and
        // HomeLogInEvent then shows the event message once and clears it.
        if (res.Type.Function.eventList.Count>0)
        {
            isEvnet = true;
            NowEventData = res.Type.Function.eventList[0];
            if (NowEventData.team_id == -1)
            {
                SaveData.GetInternalData().bEventStart = true;
                SaveData.Save();
            }
            else
            {
                SaveData.GetInternalData().bEventStart = false;
                SaveData.Save();
            }
        }
        else
        {
            // With no event, both isEvnet and bEventStart are turned off, so no event message is
            // shown.
            isEvnet = false;
            SaveData.GetInternalData().bEventStart = false;
            SaveData.Save();
        }
    }
    //ログインイベント報酬
    public void LoginEventRewardRequest(string Request)
    {
        Login_EventReward res = JsonConvert.DeserializeObject<Login_EventReward>(Request);
        if (res.ErrorCheck() == true)
        {
            return;
        }

        ResultEventData = new EventData();
        //イベント終了時にデータが来たら、結果を見せるフラグを建てる
        if (res.Type.Function.eventList.Count > 0)
        {
            ResultEventData = res.Type.Function.eventList[0];
            // The result screen is armed only when the first event has a team_id other than -1. An
            // empty list clears the flag.
            if (ResultEventData.team_id != -1)
            {
                SaveData.GetInternalData().bEventResult = true;
            }
            else
            {
                SaveData.GetInternalData().bEventResult = false;
            }
        }
        else
        {
            SaveData.GetInternalData().bEventResult = false;
        }
        // Saved once for all three branches.
        SaveData.Save();
    }
    //拡張おすすめゲーム
    public void CompanyAnotherGamesRequest(string Request)
    {
        Company_AnotherGames res = JsonConvert.DeserializeObject<Company_AnotherGames>(Request);
        if (res.ErrorCheck() == true)
        {
            return;
        }

        anotherGamesList = new List<Company_AnotherGames.type.function.GameList>();

        // Replaces the static list. HomeLogInEvent picks one random entry from it.
        anotherGamesList = res.Type.Function.gameList;

    }


    // ゲームのホームBGMを再生（言語設定の関係でHome通る度に再取得で再生）  
    public void HomeBGMPlay()
    {
        // nBGMNo from the user's save data is used as an index into GameStatusData.HomeBGMList.
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_BGM(GameStatusData.HomeBGMList[SaveData.GetUserData().nBGMNo]);
    }

    /// <summary>
    /// Static form of BadgeUpdate, used by UserSaveActionRequest and reachable from any caller.
    /// </summary>
    public static void BadgeUpdateCheck()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<UserManager>().BadgeUpdate();
    }

    /// <summary>
    /// Runs the login sequence one request at a time. After each request it waits while
    /// ConnectingManager reports a connection, and it stops when ConnectingCancel is set. The
    /// account, time and login steps run only when the previous state was Title.
    /// </summary>
    public IEnumerator LogInCor()
    {
        if (SingletonMonoBehaviour<GameStateManager>.Instance.GetOldState() == GameStateManager.eGameState.Title)
        {
            // 新規作成時
            if (UserAdd())
            {
                yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
                if (ConnectingManager.ConnectingCancel) yield break;//接続に失敗

            }
            else if (SaveData.GetInternalData().nTutorialNo >= 0)
            {
                // チュートリアルフラグをONにする
                SingletonMonoBehaviour<TutorialManager>.Instance.bTutorialActive = true;
            }
            // 時間取得初期化
            if (SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<TimeManager>().InitTime())
            {
                yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
                if (ConnectingManager.ConnectingCancel) yield break;//接続に失敗
            }
            // チュートリアルは通信しない
            if (!SingletonMonoBehaviour<TutorialManager>.Instance.bTutorialActive)
            {
                // ログイン処理
                LogIn();
                yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
                if (ConnectingManager.ConnectingCancel) yield break;//接続に失敗

                // CoinEvnetボーナスを加算する
                if (SaveData.GetInternalData().nAddCoin > 0)
                {
                    CoinAdd();
                    yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
                    if (ConnectingManager.ConnectingCancel) yield break;//接続に失敗
                }
                // 作成したライト送る
                if (SaveData.GetInternalData().nCreatureCapture.Count > 0)
                {
                    // Not waited for here. The waits that follow cover the connection until
                    // ConnectingManager reports it idle.
                    CreatureCapture();
                }
            }
        }

        // Skipped during the tutorial, so a new account has no userdata, news or event data until
        // a later login.
        if (!SingletonMonoBehaviour<TutorialManager>.Instance.bTutorialActive)
        {
            // データを取得する
            UserGet();
            yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
            if (ConnectingManager.ConnectingCancel) yield break;//接続に失敗

            NewsGet();
            yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
            if (ConnectingManager.ConnectingCancel) yield break;//接続に失敗

            EventEventGet();
            yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
            if (ConnectingManager.ConnectingCancel) yield break;//接続に失敗

            LoginEventReward();
            yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
            if (ConnectingManager.ConnectingCancel) yield break;//接続に失敗

            CompanyAnotherGames();
            yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
            if (ConnectingManager.ConnectingCancel) yield break;//接続に失敗
        }

        // A final wait, so the coroutine does not finish while a request is still reported as
        // connecting.
        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
        if (ConnectingManager.ConnectingCancel) yield break;//接続に失敗
    }


    //ホームに来た際の動作
    public IEnumerator HomeLogInEvent(bool isBattery)
    {
        // Multi-touch is turned off for the whole home sequence and turned back on only at the
        // end. If the coroutine is stopped early, it stays off.
        Input.multiTouchEnabled = false;
        if (SingletonMonoBehaviour<TutorialManager>.Instance.bTutorialActive)
        {
            // Inside the tutorial, only an entry from Title does anything. It waits for the state
            // change to finish, plays the home music and resumes the saved tutorial step.
            if (SingletonMonoBehaviour<GameStateManager>.Instance.GetOldState() == GameStateManager.eGameState.Title)
            {
                // 初期化
                ButtonSystem.nTutorialId = 0;
                // ゲーム画面の準備をする
                yield return new WaitWhile(() => SingletonMonoBehaviour<GameStateManager>.Instance.GetisStateChange());
                // Homeの画面
                HomeBGMPlay();
                SingletonMonoBehaviour<TutorialManager>.Instance.TutorialStateChange(SaveData.GetInternalData().nTutorialNo);
            }
        }
        else
        {
            // Plays the login bonus slot with slot music. The wait ends when the slot reports it
            // is finished or when the LogInBonus object has been destroyed.
            if(LogInBonusData.index != -1)
            {
                var LogInBonusObj = Instantiate(LogInBonusPrefab);
                var logInBonus = LogInBonusObj.GetComponent<LogInBonus>();
                StartCoroutine(logInBonus.BonusStart(LogInBonusData));
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_BGM("BGM_Slot");
                yield return new WaitWhile(() => logInBonus && logInBonus.GetisSlot());
                LogInBonusData = new Login_Login.type.function.Bonus();
            }
            // Home music starts again after the bonus slot's music.
            HomeBGMPlay();

            if (SaveData.GetInternalData().bEventResult)
            {
                var EventResultObj = Instantiate(EventStatusPrefab);
                EventResultObj.GetComponent<EventStatus>().Init(1, ResultEventData);
                // A UnityEngine.Object converts to false once destroyed, so this waits until the
                // result screen removes itself. The flag is then cleared and saved so the screen
                // shows once.
                yield return new WaitWhile(()=>EventResultObj);
                SaveData.GetInternalData().bEventResult = false;
                SaveData.Save();
            }

            if (SaveData.GetInternalData().bEventStart)
            {
                var EventMessageObj = Instantiate(EventMessagePrefab);
                // Same destroy-based wait for the event message. The start flag is then cleared
                // and saved.
                yield return new WaitWhile(() => EventMessageObj);
                SaveData.GetInternalData().bEventStart = false;
                SaveData.Save();
            }

            if (SaveData.GetInternalData().bNotice)
            {
                // The notice is cleared even when the news list is empty. It opens again only
                // after another successful login.
                if (NewsList.Count > 0)
                {
                    var instance = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);
                    instance.GetComponent<Main_UI>().NoticeOpen(NewsList);
                    yield return new WaitWhile(() => instance.GetComponent<Main_UI>().NoticeObj.activeSelf);
                }
                SaveData.GetInternalData().bNotice = false;
                SaveData.Save();
            }

            // Picks a random game. Random.Range with int arguments excludes the maximum, so the
            // index runs from 0 to Count - 1.
            if (bAnotherGamesView && anotherGamesList.Count > 0)
            {
                var adsObj = Instantiate(Resources.Load<GameObject>("OurCompanyAds"));
                int rnd = UnityEngine.Random.Range(0, anotherGamesList.Count);

                // Downloads the banner frame by frame. If the download fails, the ad object is
                // destroyed and the final wait ends once Unity removes it.
                WWW www = new WWW(anotherGamesList[rnd].banner);
                while (!www.isDone)
                    yield return null;
                if (!string.IsNullOrEmpty(www.error))
                {
                    Destroy(adsObj);
                }
                else
                {
                    adsObj.transform.Find("Ads").gameObject.SetActive(true);
                    string URL = string.Empty;
                    Texture2D tex = new Texture2D(1024, 1024, TextureFormat.ETC2_RGBA8, false);

                    // Only the Google Play link is used. The URL is captured by the click handler
                    // below.
                    URL = anotherGamesList[rnd].google;
                    adsObj.transform.Find("Ads").Find("GooglePlay").gameObject.SetActive(true);

                    adsObj.transform.Find("Ads").Find("GooglePlay").GetComponent<SpriteChange>().Change((int)LocalizeLoad.NowLanguage);
                    // The downloaded image is loaded into the texture that was created, which is
                    // then shown on the Ads RawImage.
                    www.LoadImageIntoTexture(tex);
                    adsObj.transform.Find("Ads").GetComponent<RawImage>().texture = tex;

                    adsObj.transform.Find("Ads").GetComponent<ButtonSystem>().Event.AddListener(() =>
                    {
                        GetComponent<StateMoveButton>().GameIconButton(URL);
                    });

                    adsObj.transform.Find("Close").gameObject.SetActive(true);
                    // Closing destroys both the ad object and the texture.
                    // ButtonSystem.ButtonEventEnd is then called.
                    adsObj.transform.Find("Close").GetComponent<ButtonSystem>().Event.AddListener(() =>
                    {
                        Destroy(adsObj);
                        Destroy(tex);
                        ButtonSystem.ButtonEventEnd();
                    });
                }
                www.Dispose();
                bAnotherGamesView = false;
                // Blocks the rest of the home sequence until the ad is closed or destroyed.
                yield return new WaitWhile(() => adsObj != null);
            }

            // When isBattery is true, shows a localized OK message that the battery is empty and
            // suggests a mini game to recharge.
            if (isBattery == true)
            {
                var task = new MessageManager.MessageTask(
                    "確認".localize(),
                    "バッテリーが切れています。".localize() + "\n" + "ミニゲームをして充電しよう！".localize(),
                    MessageManager.eMessageType.OK,
                    null);
                SingletonMonoBehaviour<MessageManager>.Instance.MessageView(task);
            }

            var GameObj = GameStateManager.GetGameInstans(GameStateManager.eGameState.Non);
            // Turning on isHomeActive is the last step of the normal branch, after every pop-up
            // above has been dismissed.
            GameObj.GetComponent<Main>().isHomeActive = true;
        }
        Input.multiTouchEnabled = true;
    }


    #region エラーハンドリング

    void OnEnable()
    {
        // The handler is added on enable and removed on disable, so it only receives log messages
        // while this component is enabled.
        Application.logMessageReceived += HandleException;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= HandleException;
    }

    private void HandleException(string logString, string stackTrace, LogType type)
    {
        // Only exceptions are shown. The dialog uses the raw log text as its message and ignores
        // the stack trace.
        if (type == LogType.Exception)
        {
            var task = new MessageManager.MessageTask(
                "エラー".localize(),
                logString,
                MessageManager.eMessageType.OK,
                null);
            SingletonMonoBehaviour<MessageManager>.Instance.MessageView(task);
        }
    }

    #endregion
}
