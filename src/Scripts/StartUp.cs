/*
 * Provides one coroutine per game state that prepares that state's objects when it is entered.
 * Most of them fetch the current game or UI object from GameStateManager with eGameState.Non,
 * configure components on it, and end by setting Input.multiTouchEnabled. Some steps start a
 * server request. Each of those is followed by a wait while ConnectingManager reports a connection
 * in progress, and the coroutine stops early if ConnectingCancel is set after that wait.
 * Title_StartUp is the only one that clears that flag. Several states share static values:
 * MiniGameManager.BatteryCureRate is reset by Main_StartUp and read by MiniGameSelect_StartUp to
 * restore battery after a mini game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// パス：InGame/Scripts/StartUp
/// StartUpの処理
/// </summary>

/// <summary>
/// StartUp管理クラス
/// </summary>
public class StartUp : MonoBehaviour
{
    /// <summary>
    /// タイトルスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator Title_StartUp()
    {
        Debug.Log("Title_StartUp");

        // Clears the cancel flag that later startups test after each connection wait. While it
        // stays true, those startups stop right after their waits.
        ConnectingManager.ConnectingCancel = false;

        //チュートリアル作成
        SingletonMonoBehaviour<TutorialManager>.Instance.Init();

        // Music is stopped here only when the logo flag on Title_UI is set. The 0.9f is the same
        // value every StopBGM call in this class uses.
        if (Title_UI.isGarrirelLogoView)
        {
            //音楽が鳴っていたら、辞める
            SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0.9f);
        }

        //セーブ
        SaveData.Save();

        //ゲームオブジェクト一回取得
        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        //タイトルUIの取得
        Title_UI titleUI = obj.GetComponent<Title_UI>();

        //タイトルオブジェクト停止
        titleUI.TitleObj.SetActive(false);

        // Waits one frame after hiding the title object. It then keeps waiting frame by frame
        // until the asset bundle manager reports no load running, so the title music download
        // below starts only after that.
        yield return null;

        while(SingletonMonoBehaviour<AssetBundleManager>.Instance.isAssetBundleLoad)
        {
            yield return null;
        }

        //Title音楽の読み込み
        yield return StartCoroutine(SingletonMonoBehaviour<AudioManager>.Instance.InAdvanceDownload("BGM_Title"));

        //Title処理初期化
        titleUI.Init();
        //言語処理初期化
        bool LanguageView = titleUI.InitLanguage();

        //データユーザーロゴ確認、制作中ロゴ確認、
        titleUI.TitleLogChange();

        //データユーザーロゴ表示
        yield return StartCoroutine(titleUI.GarrirelLogoView());

        // The result of InitLanguage decides whether the language selection object is shown. It is
        // shown only after the logo coroutine above has finished.
        if (LanguageView)
        {
            //言語選択処理
            titleUI.LanguageSelectObj.SetActive(true);
        }

        //Title音楽の再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_BGM("BGM_Title", 1f);

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// メインスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator Main_StartUp()
    {
        Debug.Log("Main_StartUp");

        //セーブ
        SaveData.Save();

        //ログイン
        yield return StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<UserManager>().LogInCor());

        // Waits until the login request has finished. A cancel during the wait ends the startup
        // before time is resumed or any scene object is set up.
        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
        //キャンセルを押したら抜ける
        if (ConnectingManager.ConnectingCancel)
        {
            yield break;
        }

        //時間の再開
        SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<TimeManager>().ResumeTime();

        // Same wait and cancel check, this time for the request started by ResumeTime. None of the
        // setup below runs if the user cancels here.
        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
        //キャンセルを押したら抜ける
        if (ConnectingManager.ConnectingCancel)
        {
            yield break;
        }

        //ゲームオブジェクト一回取得
        GameObject obj = GameStateManager.GetGameInstans(GameStateManager.eGameState.Non);

        //メインスクリプトを取得
        Main main = obj.GetComponent<Main>();

        //ライトモデルのセット
        main.LightModelSet();

        //背景のセット
        main.BGSet();

        //スワームキャラをスタート
        main.swarmManager.SwarmControllerStart();

        //アドクリーチャの取得
        AdsCreature ads = main.swarmManager.GetComponent<AdsCreature>();

        //メインオブジェクトスクリプトの取得
        MainObject mainobj = main.mainObject;

        //UIを一回取得
        obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        //UIのメインスクリプトを取得
        Main_UI main_UI = obj.GetComponent<Main_UI>();

        //バッテリーでLightを光らせるか
        bool isBattery = false;

        //ライトセレクトから来た場合
        if (SingletonMonoBehaviour<GameStateManager>.Instance.GetOldState() == GameStateManager.eGameState.LightSelect)
        {
            // When returning from light selection, PercentSave and then BatteryTimePercent run
            // with the newly chosen light. Both run before MainType below is set to that same
            // light.
            main_UI.batteryManager.PercentSave();
            main_UI.batteryManager.BatteryTimePercent(UserManager.userdata.NowLight);
        }

        main_UI.batteryManager.MainType = UserManager.userdata.NowLight;

        //バッテリー自動減少処理
        main_UI.batteryManager.BatteryControllerStart();

        //スワーム側にバッテリーマネージャーを送る
        main.swarmManager.batteryManager = main_UI.batteryManager;

        //アドクリーチャにバッテリーマネージャーを送る
        ads.batteryManager = main_UI.batteryManager;

        //バッテリーマネージャーに送る
        main_UI.batteryManager.mainObj = mainobj;

        //コイン表示の更新
        main_UI.CoinViewUpdate(UserManager.userdata.nTotalCoin);

        //バッテリーが0ならライトオフ
        if (main_UI.batteryManager.GetBatteryTime() == 0)
        {
            // When the battery time is exactly 0, the light and the fever effect are turned off
            // and isBattery becomes true. That value is passed to HomeLogInEvent at the end, so
            // true marks an empty battery.
            mainobj.LightOff();
            mainobj.FeverEffectOff();
            isBattery = true;
        }

        //ミニゲームのライン加算を初期化
        MiniGameSelect_UI.MiniGameSub = 0;
        //バッテリー回復を初期化
        MiniGameManager.BatteryCureRate = 0;
        //チュートリアル
        if (SingletonMonoBehaviour<TutorialManager>.Instance.GetisTutorial() && SingletonMonoBehaviour<TutorialManager>.Instance.GetTutorialState() == (int)TutorialManager.eTutorialState.Start_Photo)
        {
            //メインステートに入ったら、チュートリアルを進める
            SingletonMonoBehaviour<TutorialManager>.Instance.TutorialStateChange(TutorialManager.eTutorialState.End_Photo);
        }

        // FeverWaitTime holds six space-separated integers, read as year, month, day, hour, minute
        // and second for the DateTime constructor. An empty string means nothing is recorded, and
        // the block is skipped.
        if (SaveData.GetInternalData().FeverWaitTime != string.Empty)
        {
            //現在の時間
            System.DateTime NowTime = System.DateTime.Now;
            //記録された時間
            string[] GetWaitTime = SaveData.GetInternalData().FeverWaitTime.Split(' ');

            //データの書き換え
            System.DateTime WaitTime = new System.DateTime(int.Parse(GetWaitTime[0]), int.Parse(GetWaitTime[1]), int.Parse(GetWaitTime[2]), int.Parse(GetWaitTime[3]), int.Parse(GetWaitTime[4]), int.Parse(GetWaitTime[5]));

            // Logs only the Hours component, which runs 0 to 23. The test below uses TotalHours,
            // so a wait of 26 hours logs 2 but compares as 26.
            Debug.Log("Hours:" + NowTime.Subtract(WaitTime).Hours);
            // Once the elapsed time reaches GameStatusData.FeverWaitTime hours, the record is
            // cleared and saved. With a limit of 3, a time stored 5 hours earlier gives 5 >= 3 and
            // is cleared; one stored 2 hours earlier is kept.
            if (NowTime.Subtract(WaitTime).TotalHours >= GameStatusData.FeverWaitTime)
            {
                SaveData.GetInternalData().FeverWaitTime = string.Empty;

                //セーブ
                SaveData.Save();
            }
        }

        //マルチタッチ
        Input.multiTouchEnabled = true;

        //ログインイベント
        StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<UserManager>().HomeLogInEvent(isBattery));

        // HomeLogInEvent is started above without being awaited, so this startup finishes while
        // that event may still be running.
        yield return null;
    }

    /// <summary>
    /// フォトスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator Photo_StartUp()
    {
        Debug.Log("Photo_StartUp");

        //ゲームオブジェクト取得
        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);
        // Shows the sprite for the user's current background, taken from the asset bundle manager.
        obj.GetComponent<Photo_UI>().BG.sprite = SingletonMonoBehaviour<AssetBundleManager>.Instance.BGSpriteGet(UserManager.userdata.NowBG);

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// ショップスタートアップ
    /// /// </summary>
    public IEnumerator Shop_StartUp()
    {
        Debug.Log("Shop_StartUp");

        //ゲームオブジェクト取得
        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        //Shop_UIの取得
        Shop_UI shop = obj.GetComponent<Shop_UI>();

        // The coin count is shown before Init and the stock request. User data is fetched again
        // further down, after the stock request completes.
        shop.CoinViewUpdate(UserManager.userdata.nTotalCoin);

        //ショップの初期化
        shop.Init();

        //在庫データ読み込み
        shop.CoinShopGet();

        // Each request is followed by a connection wait and a cancel check. So the user fetch
        // starts only after the stock request, and the shop music plays only after both.
        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
        //キャンセルを押したら抜ける
        if (ConnectingManager.ConnectingCancel)
        {
            yield break;
        }

        //ユーザー情報の取得
        SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<UserManager>().UserGet();

        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
        //キャンセルを押したら抜ける
        if (ConnectingManager.ConnectingCancel)
        {
            yield break;
        }

        //ショップ音再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_BGM("BGM_Shop_1", 1f);

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// ミニゲーム１のスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator MiniGame_1_StartUp()
    {
        Debug.Log("MiniGame_1_StartUp");
        // Each mini game startup links the MiniGame_N component on the game object to the
        // MiniGameManager on the UI object. It also sets the clear line from
        // GameStatusData.MiniGame_ClearLine. Mini game N uses index N - 1 for both the array and
        // MiniGameNo, so mini game 1 reads element 0 and sets MiniGameNo to 0.
        GameObject obj = GameStateManager.GetGameInstans(GameStateManager.eGameState.Non);
        
        //ミニゲームマネジャーの代入を行う
        GameObject objui = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        obj.GetComponent<MiniGame_1>().miniGameManager = objui.GetComponent<MiniGameManager>();
        objui.GetComponent<MiniGameManager>().ClearLineScoreText.text = GameStatusData.MiniGame_ClearLine[0].ToString();
        objui.GetComponent<MiniGameManager>().MiniGameNo = 0;

        //ミニゲームの音停止
        SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0.9f);

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// ミニゲーム２のスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator MiniGame_2_StartUp()
    {
        Debug.Log("MiniGame_2_StartUp");
        // Only this mini game advances the tutorial. It moves to End_MiniGameSelect whenever a
        // tutorial is active, whatever the current step. MiniGameSelect_StartUp later moves
        // End_MiniGameSelect on to End_MiniGame.
        GameObject obj = GameStateManager.GetGameInstans(GameStateManager.eGameState.Non);

        //ミニゲームマネジャーの代入を行う
        GameObject objui = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        obj.GetComponent<MiniGame_2>().miniGameManager = objui.GetComponent<MiniGameManager>();
        objui.GetComponent<MiniGameManager>().ClearLineScoreText.text = GameStatusData.MiniGame_ClearLine[1].ToString();
        objui.GetComponent<MiniGameManager>().MiniGameNo = 1;

        //ミニゲームの音停止
        SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0.9f);

        //チュートリアル
        if (SingletonMonoBehaviour<TutorialManager>.Instance.GetisTutorial())
        {
            //ミニゲームに入ったら、チュートリアルを進める
            SingletonMonoBehaviour<TutorialManager>.Instance.TutorialStateChange(TutorialManager.eTutorialState.End_MiniGameSelect);
        }

        //マルチタッチ
        Input.multiTouchEnabled = true;

        yield return null;
    }

    /// <summary>
    /// ミニゲーム３のスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator MiniGame_3_StartUp()
    {
        Debug.Log("MiniGame_3_StartUp");
        // Mini games 2, 3 and 5 turn multi-touch on, as does Main_StartUp. Mini games 1 and 4 and
        // every other state here turn it off.
        GameObject obj = GameStateManager.GetGameInstans(GameStateManager.eGameState.Non);

        //ミニゲームマネジャーの代入を行う
        GameObject objui = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        obj.GetComponent<MiniGame_3>().miniGameManager = objui.GetComponent<MiniGameManager>();
        objui.GetComponent<MiniGameManager>().ClearLineScoreText.text = GameStatusData.MiniGame_ClearLine[2].ToString();
        objui.GetComponent<MiniGameManager>().MiniGameNo = 2;

        //ミニゲームの音停止
        SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0.9f);

        //マルチタッチ
        Input.multiTouchEnabled = true;

        yield return null;
    }

    /// <summary>
    /// ミニゲーム４のスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator MiniGame_4_StartUp()
    {
        Debug.Log("MiniGame_4_StartUp");
        GameObject obj = GameStateManager.GetGameInstans(GameStateManager.eGameState.Non);

        //ミニゲームマネジャーの代入を行う
        GameObject objui = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        obj.GetComponent<MiniGame_4>().miniGameManager = objui.GetComponent<MiniGameManager>();
        objui.GetComponent<MiniGameManager>().ClearLineScoreText.text = GameStatusData.MiniGame_ClearLine[3].ToString();
        objui.GetComponent<MiniGameManager>().MiniGameNo = 3;

        //ミニゲームの音停止
        SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0.9f);

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// ミニゲーム５のスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator MiniGame_5_StartUp()
    {
        Debug.Log("MiniGame_5_StartUp");
        GameObject obj = GameStateManager.GetGameInstans(GameStateManager.eGameState.Non);

        //ミニゲームマネジャーの代入を行う
        GameObject objui = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        obj.GetComponent<MiniGame_5>().miniGameManager = objui.GetComponent<MiniGameManager>();
        objui.GetComponent<MiniGameManager>().ClearLineScoreText.text = GameStatusData.MiniGame_ClearLine[4].ToString();
        objui.GetComponent<MiniGameManager>().MiniGameNo = 4;

        //ミニゲームの音停止
        SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0.9f);

        //マルチタッチ
        Input.multiTouchEnabled = true;

        yield return null;
    }

    /// <summary>
    /// メニュースタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator Menu_StartUp()
    {
        // The menu, configuration and picture menu startups only turn multi-touch off.
        Debug.Log("Menu_StartUp");

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// 背景エリアセレクトスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator BGSelect_StartUp()
    {
        Debug.Log("BGSelect_StartUp");
        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        // Finds the position of the current background in the owned list. If it is not in the
        // list, the loop ends with Index equal to have.Count.
        List<int> have = UserManager.userdata.GetHaveBGNoList;
        int Index = 0;
       
        for(Index = 0; Index < have.Count; Index++)
        {
            if(have[Index] == UserManager.userdata.NowBG)
            {
                break;
            }
        }

        // Init receives the position halved with integer division, so position 5 gives 2 and
        // position 4 also gives 2.
        yield return StartCoroutine(obj.GetComponent<BGSelect_UI>().Init(Index / 2));

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// ライトエリアセレクトスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator LightSelect_StartUp()
    {
        Debug.Log("LightSelect_StartUp");

        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        List<int> have = UserManager.userdata.GetHaveLightModelNoList;
        int Index = 0;

        for (Index = 0; Index < have.Count; Index++)
        {
            if (have[Index] == UserManager.userdata.NowLight)
            {
                break;
            }
        }

        // Same lookup as BGSelect_StartUp, but for the current light: position 3 gives Init(1).
        yield return StartCoroutine(obj.GetComponent<LightSelect_UI>().Init(Index / 2));

        // BackNo is set to 1 when arriving from Main and to 0 when arriving from Menu. From any
        // other state it keeps its previous value. It is set only after Init has finished.
        if(SingletonMonoBehaviour<GameStateManager>.Instance.GetOldState() ==  GameStateManager.eGameState.Main)
        {
            obj.GetComponent<LightSelect_UI>().BackNo = 1;
        }
        else if(SingletonMonoBehaviour<GameStateManager>.Instance.GetOldState() == GameStateManager.eGameState.Menu)
        {
            obj.GetComponent<LightSelect_UI>().BackNo = 0;
        }

            //マルチタッチ
            Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// アイテムスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator Item_StartUp()
    {
        Debug.Log("Item_StartUp");
        // Hides the item-use child objects before ItemInit runs.
        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        //アイテム使用子供オブジェクトの消滅
        obj.GetComponent<Item_UI>().ItemUsedObjSetActive(false);

        //アイテムの初期化
        obj.GetComponent<Item_UI>().ItemInit();

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// 設定スタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator Configuration_StartUp()
    {
        Debug.Log("Configuration_StartUp");

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// 他メニュースタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator Other_StartUp()
    {
        Debug.Log("Other_StartUp");
        // Hides both the inheriting panel and the BGM selection panel on each entry.
        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        //他メニュー子供の消滅
        obj.GetComponent<Other_UI>().InheritingObjSetActive(false);

        //他メニュー子供の消滅(BGMセレクト)
        obj.GetComponent<Other_UI>().BGMObjSetActive(false);

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// 図鑑メニュースタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator PictureMenu_StartUp()
    {
        Debug.Log("PictureMenu_StartUp");

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// クリーチャ図鑑スタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator CreaturePicture_StartUp()
    {
        // The owned creature list is requested first, and the connection wait must finish before
        // Init(0) loads the page. A cancel leaves the page unloaded.
        Debug.Log("CreaturePicture_StartUp");

        //UIオブジェクトの取得
        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        //クリーチャ所持リストの取得
        obj.GetComponent<CreaturePicture_UI>().CreatureGetList();

        //ローディング
        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
        //キャンセルを押したら抜ける
        if (ConnectingManager.ConnectingCancel)
        {
            yield break;
        }

        //ページの読み込み
        yield return StartCoroutine(obj.GetComponent<CreaturePicture_UI>().Init(0));

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// ライト図鑑スタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator LightPicture_StartUp()
    {
        Debug.Log("LightPicture_StartUp");

        //UIオブジェクトの取得
        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        // Unlike the creature picture startup, no request is made before Init(0).
        yield return StartCoroutine(obj.GetComponent<LightPicture_UI>().Init(0));

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// ミニゲームセレクトスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator MiniGameSelect_StartUp()
    {
        Debug.Log("MiniGameSelect_StartUp");

        // The event music starts before any waiting, so it plays even if the user cancels the
        // connection below.
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_BGM("BGM_Event", 1f);

        // Battery recovery runs only when arriving from one of the five mini game states, not from
        // Main or any other state.
        GameStateManager.eGameState oldstate = SingletonMonoBehaviour<GameStateManager>.Instance.GetOldState();
        //ミニゲーム１～５から来たら、バッテリーを回復
        if (oldstate == GameStateManager.eGameState.MiniGame_1
            || oldstate == GameStateManager.eGameState.MiniGame_2
            || oldstate == GameStateManager.eGameState.MiniGame_3
            || oldstate == GameStateManager.eGameState.MiniGame_4
            || oldstate == GameStateManager.eGameState.MiniGame_5)
        {
            //時間の再開
            SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<TimeManager>().ResumeTime();

            // Waits for the request started by ResumeTime. Cancelling here skips the recovery, the
            // save and all UI setup below.
            yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
            //キャンセルを押したら抜ける
            if (ConnectingManager.ConnectingCancel)
            {
                yield break;
            }
            
            //時間ゲージ回復
            float battery = SaveData.GetInternalData().fBatteryNowTime;
            // Adds the cure rate's share of the current light's maximum battery time. With a
            // maximum of 3600, a rate of 0.25 and 1000 stored, the result is 1900. With 3000
            // stored it would be 3900, which the check below clamps to 3600.
            battery += UserManager.userdata.GetMaxBatteryTime(UserManager.userdata.NowLight) * MiniGameManager.BatteryCureRate;

            //比較
            if (battery >= UserManager.userdata.GetMaxBatteryTime(UserManager.userdata.NowLight))
            {
                battery = UserManager.userdata.GetMaxBatteryTime(UserManager.userdata.NowLight);
            }
            //比較
            if (battery <= 0)
            {
                // The lower bound keeps the saved value at 0 or above if the stored value or the
                // rate is negative.
                battery = 0;
            }
            SaveData.GetInternalData().fBatteryNowTime = battery;

            // The save runs before SetBatteryTime and BatteryControllerStart below.
            SaveData.Save();
        }

        //UIオブジェクトの取得
        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);


        //バッテリー取得
        obj.GetComponent<MiniGameSelect_UI>().battery.MainType = UserManager.userdata.NowLight;
        // SetBatteryTime runs after MainType is set to the current light and before the controller
        // starts.
        obj.GetComponent<MiniGameSelect_UI>().battery.SetBatteryTime();
        obj.GetComponent<MiniGameSelect_UI>().battery.BatteryControllerStart();

        // After LightModelSet and Init, the tutorial moves from End_BGSelect to End_LightSelect,
        // or from End_MiniGameSelect to End_MiniGame. The two checks run in sequence, and the
        // first leaves the state at End_LightSelect, which the second does not test.
        obj.GetComponent<MiniGameSelect_UI>().LightModelSet();

        //初期化
        obj.GetComponent<MiniGameSelect_UI>().Init();

        //チュートリアル
        if (SingletonMonoBehaviour<TutorialManager>.Instance.GetisTutorial() && SingletonMonoBehaviour<TutorialManager>.Instance.GetTutorialState() == (int)TutorialManager.eTutorialState.End_BGSelect)
        {
            //ミニゲームセレクトステートに入ったら、チュートリアルを進める
            SingletonMonoBehaviour<TutorialManager>.Instance.TutorialStateChange(TutorialManager.eTutorialState.End_LightSelect);
        }
        //チュートリアル
        if (SingletonMonoBehaviour<TutorialManager>.Instance.GetisTutorial() && SingletonMonoBehaviour<TutorialManager>.Instance.GetTutorialState() == (int)TutorialManager.eTutorialState.End_MiniGameSelect)
        {
            //ミニゲームセレクトステートに戻ったら、チュートリアルを進める
            SingletonMonoBehaviour<TutorialManager>.Instance.TutorialStateChange(TutorialManager.eTutorialState.End_MiniGame);
        }

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// タイトル記章スタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator TitleBadge_StartUp()
    {
        Debug.Log("TitleBadge_StartUp");

        //UIオブジェクトの取得
        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        // BadgeGet starts a request, and the startup waits for it. If it is cancelled, the startup
        // stops without changing multi-touch.
        obj.GetComponent<TitleBadge_UI>().BadgeGet();

        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());
        //キャンセルを押したら抜ける
        if (ConnectingManager.ConnectingCancel)
        {
            yield break;
        }

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// お知らせスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator Notice_StartUp()
    {
        Debug.Log("Notice_StartUp");

        //UIオブジェクトの取得
        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        // Waits for the entries in UserManager.anotherGamesList to be loaded before multi-touch is
        // set.
        yield return StartCoroutine(obj.GetComponent<Notice_UI>().CompanyAnotherGamesLoad(UserManager.anotherGamesList));

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }

    /// <summary>
    /// ヘルプスタートアップ
    /// </summary>
    /// <returns></returns>
    public IEnumerator Help_StartUp()
    {
        Debug.Log("Help_StartUp");

        //UIオブジェクトの取得
        GameObject obj = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);

        // Runs HelpManager.Init to completion; that takes at least one frame plus 0.1 seconds.
        yield return StartCoroutine(obj.GetComponent<HelpManager>().Init());

        //マルチタッチ
        Input.multiTouchEnabled = false;

        yield return null;
    }
}
