/*
 * Holds button handlers of two kinds. Link handlers open a fixed external page with
 * Application.OpenURL and then call ButtonSystem.ButtonEventEnd. GameIconButton does the same with
 * a URL passed in, but skips the open when the URL is empty. State handlers ask the
 * GameStateManager singleton to change to a single eGameState, always passing -1f and false, and
 * do not call ButtonEventEnd themselves. Start and Update are empty.
 */
using UnityEngine;

/// <summary>
/// パス：InGame/Scripts/部件/StateMoveButton
/// ボタンのステート遷移クラス
/// </summary>

/// <summary>
/// ステート遷移クラス
/// </summary>
public class StateMoveButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    //右の方の処理(URL)
    /// </summary>
    public void RightURLMove()
    {
        // The page is requested first and the button event is ended right after. Every link
        // handler in this class follows this two-step order.
        Application.OpenURL("https://studio.example/glowingCat/copyright");

        //ボタンイベント終了
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    //表記系の処理(URL)
    /// </summary>
    public void NotationURLMove()
    {
        Application.OpenURL("https://studio.example/glowingCat/regulation");

        //ボタンイベント終了
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// Twitterのリンク処理
    /// </summary>
    public void TwitterURLMove()
    {
        // The social link handlers differ only in the address they open. Each ends the button
        // event the same way.
        Application.OpenURL("https://twitter.com/example_studio");

        //ボタンイベント終了
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// Facebookのリンク処理
    /// </summary>
    public void FacebookURLMove()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudio");

        //ボタンイベント終了
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// Youtubeのリンク処理
    /// </summary>
    public void YoutubeURLMove()
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID/featured");

        //ボタンイベント終了
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// LINEのリンク処理
    /// </summary>
    public void LINEURLMove()
    {
        Application.OpenURL("https://line.me/R/ti/p/%40examplestudio");

        //ボタンイベント終了
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    //InstagramのURLのリンク処理
    /// </summary>
    public void InstagramURLMove()
    {
        Application.OpenURL("https://www.instagram.com/example_studio/");

        //ボタンイベント終了
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    //ゲームアイコンボタン
    /// </summary>
    public void GameIconButton(string url)
    {
        // An empty URL skips OpenURL but still ends the button event, so the event is ended on
        // both paths.
        if (url == string.Empty)
        {
            ButtonSystem.ButtonEventEnd();
        }
        else
        {
            Application.OpenURL(url);
            ButtonSystem.ButtonEventEnd();
        }
    }

    /// <summary>
    /// タイトルステートに遷移
    /// </summary>
    public void TitleStateMove()
    {
        // Every state handler passes -1f and false to StateChange unchanged. Unlike the link
        // handlers, none of them calls ButtonEventEnd.
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Title, -1f, false);
    }

    /// <summary>
    /// メインステートに遷移
    /// </summary>
    public void MainStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Main, -1f, false);
    }

    /// <summary>
    /// ショップステートに遷移
    /// </summary>
    public void ShopStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Shop, -1f, false);
    }

    /// <summary>
    /// メニューステートに遷移
    /// </summary>
    public void MenuStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Menu, -1f, false);
    }

    /// <summary>
    /// 背景エリアステートに遷移
    /// </summary>
    public void BGSelectStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.BGSelect, -1f, false);
    }

    /// <summary>
    /// ライトエリアステートに遷移
    /// </summary>
    public void LightSelectStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.LightSelect, -1f, false);
    }

    /// <summary>
    /// アイテムステートに遷移
    /// </summary>
    public void ItemStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Item, -1f, false);
    }

    /// <summary>
    /// 設定ステートに遷移
    /// </summary>
    public void ConfigurationStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Configuration, -1f, false);
    }

    /// <summary>
    /// 他メニューステートに遷移
    /// </summary>
    public void OtherStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Other, -1f, false);
    }

    /// <summary>
    /// お知らせ	ステートに遷移
    /// </summary>
    public void NoticeStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Notice, -1f, false);
    }


    /// <summary>
    /// ミニゲーム１ステートに遷移
    /// </summary>
    public void MiniGame_1_StateMove()
    {
        // There is one handler for each mini game state, 1 to 5. They differ only in the
        // eGameState value passed.
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.MiniGame_1, -1f, false);
    }

    /// <summary>
    /// ミニゲーム２ステートに遷移
    /// </summary>
    public void MiniGame_2_StateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.MiniGame_2, -1f, false);
    }

    /// <summary>
    /// ミニゲーム３ステートに遷移
    /// </summary>
    public void MiniGame_3_StateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.MiniGame_3, -1f, false);
    }

    /// <summary>
    /// ミニゲーム４ステートに遷移
    /// </summary>
    public void MiniGame_4_StateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.MiniGame_4, -1f, false);
    }

    /// <summary>
    /// ミニゲーム５ステートに遷移
    /// </summary>
    public void MiniGame_5_StateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.MiniGame_5, -1f, false);
    }

    /// <summary>
    /// 図鑑メニューステートに遷移
    /// </summary>
    public void PictureMenuStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.PictureMenu, -1f, false);
    }

    /// <summary>
    /// クリーチャ図鑑ステートに遷移
    /// </summary>
    public void CreaturePictureStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.CreaturePicture, -1f, false);
    }

    /// <summary>
    /// ライト図鑑ステートに遷移
    /// </summary>
    public void LightPictureStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.LightPicture, -1f, false);
    }

    /// <summary>
    /// ミニゲームセレクトステートに遷移
    /// </summary>
    public void MiniGameSelectStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.MiniGameSelect, -1f, false);
    }

    /// <summary>
    /// タイトル記章ステートに遷移
    /// </summary>
    public void TitleBadgeStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.TitleBadge, -1f, false);
    }

    /// <summary>
    /// ヘルプステートに遷移
    /// </summary>
    public void HelpStateMove()
    {
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Help, -1f, false);
    }
}
