/*
 * Tracks one current game state and swaps prefab instances as it changes. StateChange starts
 * StateChangeCor. That coroutine may fade out, then runs SETUP.CloseUp for the old state and
 * destroys active GameState and GameUI entries not listed for the new state. It then records the
 * old and new state, instantiates entries whose first listed state is the new one, runs
 * SETUP.StartUp and may fade back in. isStateChange blocks overlapping changes unless one is
 * forced, and statecor lets a forced change stop the running coroutine. The static lookups return
 * the live instance whose first listed state matches the given or current state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// ゲーム全体の状態を管理
/// </summary>
public class GameStateManager : SingletonMonoBehaviour<GameStateManager>
{
    /// <summary>
    /// 列挙型ステート 
    /// </summary>
    public enum eGameState {
        Title,              // タイトル
        Main,               // メイン(トップ)
        Photo,              // 写真
        Shop,               // ショップ
        MiniGame_1,         // ミニゲーム1
        MiniGame_2,         // ミニゲーム2
        MiniGame_3,         // ミニゲーム3
        MiniGame_4,         // ミニゲーム4
        MiniGame_5,         // ミニゲーム5

        Menu,               // メニュー
        BGSelect,           // マップ変更
        LightSelect,        // ライト光源変更
        Item,               // アイテム
        Configuration,      // 設定
        Other,              // その他

        PictureMenu,        // 図鑑メニュー
        CreaturePicture,    // 色違い幻獣図鑑
        LightPicture,       // 光源図鑑

        MiniGameSelect,     // ミニゲームセレクト
        TitleBadge,         // タイトル変更
        Notice,             // 通知
        Help,               // ヘルプ
        /// <summary>
        /// Non is the starting value of both NowState and OldState, and the lookups read it as "use
        /// the current state".
        /// </summary>
        Non,                // 非設定
    };

    // フェードの対象外にするステート
    private List<eGameState> NotFade = new List<eGameState>
    {
          eGameState.Menu
        , eGameState.BGSelect
        , eGameState.LightSelect
        , eGameState.Item
        , eGameState.Configuration
        , eGameState.Other
        , eGameState.PictureMenu
        , eGameState.Notice
    };

    // ステートに応じて生成されるプレーファブオブジェクトの構造体
    [System.Serializable]
    public class GameState
    {
        /// <summary>
        /// Element 0 is the state that creates the instance; any later elements only keep it alive.
        /// The list must not be empty, because element 0 is read directly.
        /// </summary>
        public List<eGameState> MyState = new List<eGameState>(); // このオブジェクトを生成可能なステート
        public GameObject MyObjectPrefab; // オリジナル
        public GameObject MyObjectInstance; // インスタンス
        public bool isActive = false; // インスタンスが生成される場合はtrue

        public void Create()
        {
            // Callers only reach this when isActive is false, so an existing instance is not
            // overwritten.
            MyObjectInstance = Instantiate(MyObjectPrefab);
            isActive = true;
        }

        public void Delete()
        {
            // A destroyed Unity object tests false here, so a missing instance just resets the
            // flag.
            if (MyObjectInstance)
            {
                Destroy(MyObjectInstance);
                MyObjectInstance = null;
            }
            isActive = false;
        }
    }

    /// <summary>
    /// Same create and delete lifecycle as GameState, kept in its own list and found through
    /// GetGameUIInstans.
    /// </summary>
    [System.Serializable]
    public class GameUI
    {
        public List<eGameState> MyState = new List<eGameState>(); // このオブジェクトを生成可能なステート
        public GameObject UIPrefab; // オリジナル
        public GameObject UIInstance; // インスタンス
        public bool isActive = false; // オブジェクトが生成される場合はtrue

        public void Create()
        {
            UIInstance = Instantiate(UIPrefab);
            isActive = true;
        }

        public void Delete()
        {
            if (UIInstance)
            {
                Destroy(UIInstance);
                UIInstance = null;
            }
            isActive = false;
        }
    }

    [HideInInspector]
    [SerializeField]
    public List<GameState> GameStateList = new List<GameState>();

    [HideInInspector]
    public List<GameUI> GameUIList = new List<GameUI>();
    // ステート初期化用クラス
    public StartUp startup;
    // ステート終了処理用クラス
    public CloseUp closeup;
    // タイトル壁紙アセットロード
    public GameObject AssetLoadPrefab;

    // 最初およびリセットシーンに戻ったときの説明
    public GameObject TutorialPrefab;

    private eGameState NowState = eGameState.Non; // 今の状態
    private eGameState OldState = eGameState.Non; // 1つ前の状態
    /// <summary>
    /// Set for the whole run of StateChangeCor; StateChange refuses new requests while it is true
    /// unless forced.
    /// </summary>
    private bool isStateChange; // ステートチェンジアニメーション中ならtrue
    private IEnumerator statecor; // StateChangeCorのコルーチン参照用インスタンス

    /// <summary>
    /// True until the first transition completes, and that first transition skips fade-out,
    /// close-up and destruction.
    /// </summary>
    private bool bInitPlay = true;

    // Use this for initialization
    void Awake()
    {
        // 他につくられていたら
        if (this != SingletonMonoBehaviour<GameStateManager>.Instance)
        {
            // 破棄する
            Destroy(this.gameObject);
            // A duplicate manager returns here before reaching DontDestroyOnLoad or the tutorial
            // instantiation below.
            return;
        }

        // 生成
        DontDestroyOnLoad(this.gameObject);

        Instantiate(TutorialPrefab);
    }

    void Start()
    {
        CSVLoad.CSVAllLoad();

        // The first transition into Title runs with bInitPlay true, so nothing is torn down and no
        // fade runs.
        StateChange(eGameState.Title, -1, false);

    }

    /// <summary>
    /// 今のステートを取得する
    /// </summary>
    /// <returns>現在のステートを返す</returns>
    public eGameState GetNowState()
    {
        return NowState;
    }

    /// <summary>
    /// 一個前のステートを取得
    /// </summary>
    /// <returns>一個前のステートを返す</returns>
    public eGameState GetOldState()
    {
        return OldState;
    }

    /// <summary>
    /// シーンチェンジ中かを取得
    /// </summary>
    /// <returns>シーンチェンジ中ならtrue</returns>
    public bool GetisStateChange()
    {
        return isStateChange;
    }

    /// <summary>
    /// ステートをチェンジする場合
    /// </summary>
    /// <param name="NewState">新しいステート</param>
    public void StateChange(eGameState NewState, float FadeTime = -1f, bool bForced = false)
    {
        // A forced request always proceeds, even mid-transition, and stops the running coroutine
        // wherever it has reached.
        if (!isStateChange || bForced)
        {
            if (statecor != null)
            {
                StopCoroutine(statecor);
                statecor = null;
            }

            statecor = StateChangeCor(NewState, FadeTime, bForced);

            StartCoroutine(statecor);
        }else
        {
            // A rejected request still calls ButtonEventEnd, as every finished path in this class
            // does.
            ButtonSystem.ButtonEventEnd();
        }
    }

    /// <summary>
    /// ステートをチェンジする場合(コルーチン用)
    /// </summary>
    /// <param name="NewState">新しいステート</param>
    private IEnumerator StateChangeCor(eGameState NewState, float FadeTime = -1f, bool bForced = false)
    {
        // ステートチェンジアニメーション中ならtrue
        isStateChange = true;

        // フェードするかどうかのフラグ
        bool bFade = true;

        // フェードの対象外ならフェードしない
        if (NotFade.Contains(NewState) || NotFade.Contains(NowState))
        {
            // Fading is skipped if either side is listed, e.g. Main to Menu and Menu to Item both
            // change without a fade.
            bFade = false;
        }

        if (bForced)
        {
            TransitionManager.instance.TargetMomentIn();
        }

        // 初期時のインスタンス削除の負荷を減らす
        if (!bInitPlay)
        {
            // 削除はフェード中にやる
            if (bFade && NewState != eGameState.Title)
            {
                yield return StartCoroutine(TransitionManager.instance.TransitionOut(FadeTime));
            }

            // A forced change skips the old state's close-up step.
            if (!bForced)
            {
                // 廃棄ステートの終了処理を実行
                yield return StartCoroutine(SETUP.CloseUp(NowState));
            }

            // インスタンス破棄
            for (int i = 0; i < GameStateList.Count; i++)
            {
                if (GameStateList[i].isActive)
                {
                    // An entry listing {Main, Menu} stays alive across a Main to Menu change,
                    // because Menu is in its list.
                    if (!GameStateList[i].MyState.Contains(NewState))
                    {
                        GameStateList[i].Delete();
                    }
                }
            }

            for (int i = 0; i < GameUIList.Count; i++)
            {
                if (GameUIList[i].isActive)
                {
                    if (!GameUIList[i].MyState.Contains(NewState))
                    {
                        GameUIList[i].Delete();
                    }
                }
            }
        }

        // 使われていないアセットを削除
        Resources.UnloadUnusedAssets();

        // ステートの書き出し新しいステートに
        OldState = NowState;
        // OldState only moves after teardown, so CloseUp above still sees the state being left.
        NowState = NewState;

        // インスタンス生成
        for (int i = 0; i < GameStateList.Count; i++)
        {
            if (GameStateList[i].isActive == false)
            {
                // Entries are created only when entering their first listed state; entering Menu
                // directly would not create a {Main, Menu} entry.
                if (GameStateList[i].MyState[0] == NewState)
                {
                    GameStateList[i].Create();
                }
            }
        }
        for (int i = 0; i < GameUIList.Count; i++)
        {
            if (GameUIList[i].isActive == false)
            {
                if (GameUIList[i].MyState[0] == NewState)
                {
                    GameUIList[i].Create();
                }
            }
        }

        // 次のステートの初期化処理を実行
        yield return StartCoroutine(SETUP.StartUp(NewState));
        

        // Waits one frame after the new state's StartUp before fading in.
        yield return null;

        // フェードイン
        if (!bInitPlay && bFade && NewState != eGameState.Title)
        {
            yield return StartCoroutine(TransitionManager.instance.TransitionIn(FadeTime));
        }

        if (bInitPlay)
        {
            // Cleared only after the first full transition, so every later change gets teardown
            // and fades.
            bInitPlay = false;
        }

        // 変更アニメーション終わったら
        isStateChange = false;
        ButtonSystem.ButtonEventEnd();
        yield break;
    }

   

    // 検索
    /// <summary>
    /// ステートに存在するオブジェクトのインスタンスを探す
    /// </summary>
    /// <param name="state">探したいオブジェクトのステート</param>
    public static GameObject GetGameInstans(eGameState state = eGameState.Non)
    {
        if (state == eGameState.Non)
        {
            state = Instance.NowState;
        }

        List<GameState> list = Instance.GameStateList;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isActive)
            {
                // Only element 0 is matched, so an instance kept alive into a later listed state
                // is not returned for that state.
                if (list[i].MyState[0] == state)
                {
                    return list[i].MyObjectInstance;
                }
            }
        }
        // Returns null when no active entry starts with the requested state.
        return null;
    }

    /// <summary>
    /// ステートに存在するオブジェクトのインスタンスを探す
    /// </summary>
    /// <param name="state">探したいオブジェクトのステート</param>
    public static GameObject GetGameUIInstans(eGameState state = eGameState.Non)
    {
        if (state == eGameState.Non)
        {
            state = Instance.NowState;
        }

        List<GameUI> list = Instance.GameUIList;

        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].isActive)
            {
                // Matches on element 0 only, with the same rule as GetGameInstans.
                if (list[i].MyState[0] == state)
                {
                    return list[i].UIInstance;
                }
            }
        }
        return null;
    }
}
