/*
 * Measures how long the app was away by asking the server for the current date and time, comparing
 * it with a server time stored in PlayerPrefs, and passing the elapsed seconds to the game's
 * resume handlers. timeGet sends a Login_TimeGet request through Common.SendData with GetDate as
 * the callback, and ResumeTime also starts counting the wait for that reply. Update adds frame
 * time to ProgressTime, and to GapTime while a resume is pending. GetDate stores the new server
 * time, restores SaveData.isData and zeroes ProgressTime. PauseTimeSave and BatteryPauseTimeSave
 * push the stored time forward by ProgressTime, so the record tracks the moment the app paused.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

public class TimeManager : MonoBehaviour
{

    /// <summary>
    /// PlayerPrefs keys, each holding a serialized Login_TimeGet; the first is the baseline for the
    /// Main state, the second for MiniGameSelect.
    /// </summary>
    const string PAUSE_TIME_KEY = "Pause_Time_key";
    const string BATTERY_PAUSE_TIME_KEY = "Battery_Pause_Time_key";

    /// <summary>
    /// Seconds of play since the last GetDate that got past its error check; the pause-save methods
    /// add it to the stored server time.
    /// </summary>
    private double ProgressTime = 0;
    /// <summary>
    /// Seconds from ResumeTime until the server reply reaches GetDate, added to the elapsed time so
    /// that wait is counted too.
    /// </summary>
    private double GapTime = 0;
    private bool bGapTime = false;

    /// <summary>
    /// Set from outside; a day change in GetDate shows the dialog and stops only while this is
    /// true, and it is cleared once used.
    /// </summary>
    public bool bApplicationResume = false;

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        // Both counters use scaled Time.deltaTime, so Time.timeScale changes how fast they grow.
        ProgressTime += Time.deltaTime;
        if(bGapTime)
        {
            GapTime += Time.deltaTime;
        }
    }

    //最初のアクセス時の日時取得
    public bool InitTime()
    {
        // A server time request is sent only when no pause time has ever been stored; the reply
        // goes through GetDate.
        if (!PlayerPrefs.HasKey(PAUSE_TIME_KEY))
        {
            timeGet();
            return true;
        }
        return false;
    }

    public void GetDate(string Request)
    {
        // Gap counting stops as soon as the reply arrives.
        bGapTime = false;
        Login_TimeGet req = JsonConvert.DeserializeObject<Login_TimeGet>(Request);
        // On an error reply nothing is stored, ProgressTime is kept and SaveData.isData stays
        // false.
        if (req.ErrorCheck()) { return; }

        if (SingletonMonoBehaviour<GameStateManager>.Instance.GetNowState() == GameStateManager.eGameState.Main)
          {
            //前回終了時の記録
            Login_TimeGet PauseRecord = JsonConvert.DeserializeObject<Login_TimeGet>(PlayerPrefs.GetString(PAUSE_TIME_KEY));
            // With no stored record this block is skipped and the current server time is simply
            // stored below as the first baseline.
            if (PlayerPrefs.HasKey(PAUSE_TIME_KEY))
            {
                System.DateTime NowTime = new System.DateTime(req.Type.Function.y, req.Type.Function.m, req.Type.Function.d, req.Type.Function.h, req.Type.Function.i, req.Type.Function.s);
                System.DateTime PauseTime = new System.DateTime(PauseRecord.Type.Function.y, PauseRecord.Type.Function.m, PauseRecord.Type.Function.d, PauseRecord.Type.Function.h, PauseRecord.Type.Function.i, PauseRecord.Type.Function.s);

                //日が変わっているみたいだから強制的にゲーム終了
                if (NowTime.Day != PauseTime.Day)
                {
                    if(bApplicationResume)
                    {
                        bApplicationResume = false;
                        SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("確認"), TextExtension.localize("日付が変わりました。") + "\n\n" + TextExtension.localize("タイトルに戻ります。"), MessageManager.eMessageType.OK, null, -1, true));
                        return;
                    }
                }


                // Example: server now 12:10:00, stored pause 12:00:00, GapTime 2.5 gives sa = 600
                // + 2.5 = 602.5 seconds.
                double sa = (NowTime - PauseTime).TotalSeconds + GapTime;

                //アイテム自動使用
                float fMaxbtime = SaveData.GetInternalData().fBatteryNowTime;
                int nUseItem = SaveData.GetUserData().nAutoBatteryUsed;
                float timer = (float)sa;
                int i = 0;
                // Spends auto batteries while the elapsed time outlasts the current charge.
                // Example: sa 602.5, fBatteryNowTime 300, max time 200, 5 items: 302.5 > 0 uses
                // one (charge 500), 102.5 > 0 uses another (charge 700), -97.5 stops, so i = 2.
                while (nUseItem > 0)
                {
                    timer = timer - fMaxbtime;
                    if (timer > 0)
                    {
                        nUseItem--;
                        SaveData.GetUserData().nAutoBatteryUsed--;
                        fMaxbtime = UserManager.userdata.GetMaxBatteryTime(UserManager.userdata.NowLight);
                        SaveData.GetInternalData().fBatteryNowTime = SaveData.GetInternalData().fBatteryNowTime + fMaxbtime;
                        i++;
                    }
                    else
                    {
                        break;
                    }
                }

                if (i > 0)
                {
                    // Reports the count of used items to the server; the reply lands in
                    // PurchaseShopUseItemRequest.
                    StartCoroutine(Common.SendData(new PurchaseShop_UseItem(i), PurchaseShopUseItemRequest));
                }

                SaveData.Save();

                Debug.Log($"オートアイテム{i}つ使用");



                //ミニゲーム用
                GameObject Main = GameStateManager.GetGameInstans(GameStateManager.eGameState.Non);
                SwarmManager Swarm = Main.GetComponent<Main>().swarmManager;
                AdsCreature adsCreature = Main.GetComponent<Main>().swarmManager.GetComponent<AdsCreature>();

                Main main = Main.GetComponent<Main>();

                //バッテリーのプログレスバー
                if (Swarm)
                {
                    Swarm.Resume(sa);
                }
                if (adsCreature)
                {
                    adsCreature.Resume(sa);
                }
                if(main)
                {
                    main.Resume(sa, req.Type.Function.isNoon, req.Type.Function.elapsedHour, req.Type.Function.elapseMinutes, req.Type.Function.elapsedSeconds);
                }
              

                GameObject MainUI = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);
                BatteryManager Main_Battery = MainUI.GetComponent<Main_UI>().batteryManager;
                if (Main_Battery)
                {
                    // MiniGameSub is the time already applied in the mini-game select screen,
                    // subtracted here so the battery bar does not receive it twice.
                    Main_Battery.Resume(sa - MiniGameSelect_UI.MiniGameSub);
                }
            }
            // The current server time becomes the Main baseline for the next pause.
            PlayerPrefs.SetString(PAUSE_TIME_KEY, JsonConvert.SerializeObject(req));
            PlayerPrefs.Save();
           
        }

        if (SingletonMonoBehaviour<GameStateManager>.Instance.GetNowState() == GameStateManager.eGameState.MiniGameSelect)
        {
            //前回終了時の記録
            Login_TimeGet PauseRecord = JsonConvert.DeserializeObject<Login_TimeGet>(PlayerPrefs.GetString(BATTERY_PAUSE_TIME_KEY));
            if (PlayerPrefs.HasKey(BATTERY_PAUSE_TIME_KEY))
            {
                System.DateTime NowTime = new System.DateTime(req.Type.Function.y, req.Type.Function.m, req.Type.Function.d, req.Type.Function.h, req.Type.Function.i, req.Type.Function.s);
                System.DateTime PauseTime = new System.DateTime(PauseRecord.Type.Function.y, PauseRecord.Type.Function.m, PauseRecord.Type.Function.d, PauseRecord.Type.Function.h, PauseRecord.Type.Function.i, PauseRecord.Type.Function.s);

                //日が変わっているみたいだから強制的にゲーム終了
                if (NowTime.Day != PauseTime.Day)
                {
                    if (bApplicationResume)
                    {
                        bApplicationResume = false;
                        SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("確認"), TextExtension.localize("日付が変わりました。") + "\n\n" + TextExtension.localize("タイトルに戻ります。"), MessageManager.eMessageType.OK, null, -1, true));
                        return;
                    }
                }

                double sa = (NowTime - PauseTime).TotalSeconds + GapTime;


                //ミニゲーム用
                GameObject MainUI = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);
                BatteryManager Main_Battery = MainUI.GetComponent<MiniGameSelect_UI>().battery;
                if (Main_Battery)
                {
                    Main_Battery.Resume(sa);
                    // Adds the elapsed time applied here to MiniGameSub, which the Main branch
                    // subtracts later.
                    MiniGameSelect_UI.MiniGameSub = MiniGameSelect_UI.MiniGameSub + sa;
                }
            }
         
        }
        // Runs in every state that gets this far, so the battery baseline always moves to the
        // latest server time before ProgressTime is zeroed.
        PlayerPrefs.SetString(BATTERY_PAUSE_TIME_KEY, JsonConvert.SerializeObject(req));
        PlayerPrefs.Save();

        //バッテリー復活完了
        SaveData.isData = true;
        //進行時間はリセット
        ProgressTime = 0;
    }

    //使用報告
    public void PurchaseShopUseItemRequest(string Request)
    {
        // Callback for the item-use report; copies the server's purchased battery count into the
        // user data.
        PurchaseShop_UseItem req = JsonConvert.DeserializeObject<PurchaseShop_UseItem>(Request);
        if (req.ErrorCheck()) { return; }
        UserManager.userdata.nPurchase_Battery = req.Type.Function.purchase_battery_count;
    }

    //アプリを再開した時と終了時にセーブ
    public void PauseTimeSave()
    {
        // Needs PAUSE_TIME_KEY to exist. Example: stored 12:00:00 plus ProgressTime 90.4 gives
        // 12:01:30, since only whole seconds are passed into the new record.
        Login_TimeGet PauseRecord = JsonConvert.DeserializeObject<Login_TimeGet>(PlayerPrefs.GetString(PAUSE_TIME_KEY));
        System.DateTime NowTime = new System.DateTime(PauseRecord.Type.Function.y, PauseRecord.Type.Function.m, PauseRecord.Type.Function.d, PauseRecord.Type.Function.h, PauseRecord.Type.Function.i, PauseRecord.Type.Function.s);
        NowTime = NowTime.AddSeconds(ProgressTime);
        PlayerPrefs.SetString(PAUSE_TIME_KEY, JsonConvert.SerializeObject(new Login_TimeGet(NowTime.Year, NowTime.Month, NowTime.Day, NowTime.Hour, NowTime.Minute, NowTime.Second)));
        PlayerPrefs.Save();
    }

    public void BatteryPauseTimeSave()
    {
        // Same as PauseTimeSave for the battery key; both read ProgressTime, which the next
        // completed GetDate zeroes.
        Login_TimeGet PauseRecord = JsonConvert.DeserializeObject<Login_TimeGet>(PlayerPrefs.GetString(BATTERY_PAUSE_TIME_KEY));
        System.DateTime NowTime = new System.DateTime(PauseRecord.Type.Function.y, PauseRecord.Type.Function.m, PauseRecord.Type.Function.d, PauseRecord.Type.Function.h, PauseRecord.Type.Function.i, PauseRecord.Type.Function.s);
        NowTime = NowTime.AddSeconds(ProgressTime);
        PlayerPrefs.SetString(BATTERY_PAUSE_TIME_KEY, JsonConvert.SerializeObject(new Login_TimeGet(NowTime.Year, NowTime.Month, NowTime.Day, NowTime.Hour, NowTime.Minute, NowTime.Second)));
        PlayerPrefs.Save();
    }

    //アプリケーションレジューム時に呼ぶ
    public void ResumeTime()
    {
        // GapTime is zeroed before the request so only this resume's wait is counted.
        GapTime = 0;
        bGapTime = true;
        timeGet();
    }

    //日時取りに行って
    public void timeGet()
    {
        // isData stays false from here until GetDate finishes its normal path.
        SaveData.isData = false;
        StartCoroutine(Common.SendData(new Login_TimeGet(), GetDate));
    }

}
