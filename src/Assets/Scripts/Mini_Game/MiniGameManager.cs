/*
 * Runs the shared 30-second round that every minigame script plugs into. GameStart resets the
 * timer, score and result panels, and sets bInit. Play sets the static isPlay flag. Update counts
 * down and, at zero, clears isPlay, sets isEnd and shows the end animation. The static flags
 * isPlay and bInit are polled by each game's Update: the game takes input only while isPlay is
 * true, and reinitialises once when bInit is set, then clears bInit. Games report points through
 * NowScoreAdd. End runs ResultView, which updates the saved score row, judges pass or fail against
 * the clear line, and adds to BatteryCureRate.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class MiniGameManager : MonoBehaviour
{
	//スコアリザルトまでの安全処理に待つ時間
	private const float RESULT_WAIT_TIME = 1.0f;

	//スコア表示
	public GameObject ScoreUI;
	//スコアテキスト
	public Text NowScoreText;
	/// <summary>
	/// Its text is parsed with int.Parse in ResultView as the pass threshold, so it must hold plain
	/// integer digits.
	/// </summary>
	public Text ClearLineScoreText;
	//リザルト今回得点
	public Text ResultNowScoreText;
	//以前
	public Text ResultOldScoreText;
	//最高記録
	public Text ResultHighScoreText;
	//プレイ回数
	public Text ResultPlayCntText;
	public Text GameTimeText;
	public MotionSetting GameTimeMotion;

	/// <summary>
	/// Row index into the saved MiniGame_Score table, and compared with the event's selected game;
	/// hidden in the Inspector, so it is set from code.
	/// </summary>
	[HideInInspector]
	public int MiniGameNo;

	//リザルト
	public GameObject ResultScoreObj;
	//スタートアニメ
	public GameObject StartObj;
	//リザルトアニメ
	public GameObject EndObj;
	//失敗
	public GameObject FailObj;
	//成功
	public GameObject SuccessObj;
	//もう一度プレイが出現しない用に
	public GameObject AgainButton;

	//遊技
	public static bool isPlay = false;
	//遊技終了
	public static bool isEnd;
	//初期化処理をフレーム内で一回に変更
	public static bool bInit;

	//章回復
	public static float BatteryCureRate;
	//ミニゲーム取り組み時間
	public static float MiniGamePlayTime;

	//今回スコア
	float NowScore;
	//終了後少し待つ
	float ResultWait = 0.0f;
	//残り時間
    float GameTimeCnt = 30.0f;
    /// <summary>
    /// -1 can never equal a truncated remaining time, so the first playing frame always refreshes
    /// the timer text.
    /// </summary>
    int NowSecond = -1;

	// Start is called before the first frame update
	void Start()
	{
		// Reset only here, not in GameStart, so recovery from replays in the same scene
		// accumulates until capped at 1.0 in ResultView.
		BatteryCureRate = 0.0f;
		GameStart();
	}

	// Update is called once per frame
	void Update()
	{
		// Counts every frame in every state and is never reset in this class.
		MiniGamePlayTime += Time.deltaTime;

		if (isPlay) {
			
			GameTimeCnt -= Time.deltaTime;
			// On expiry, the timer clamps to zero and isPlay is cleared, so games stop taking
			// input. ResultView does not run here; it runs only through End.
			if (GameTimeCnt <= 0.0f) {
				GameTimeCnt = 0;
				GameTimeText.text = GameTimeCnt.ToString("0");

				isPlay = false;
				isEnd = true;
				EndObj.SetActive(true);

				SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_End");


				SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0.3f);
			}
			// The text refreshes only when the whole-second part changes. For example, at 4.7
			// NowSecond becomes 4 and the "0" format shows "5". Below 5 seconds, each change also
			// turns the text red and restarts GameTimeMotion.
			if(NowSecond != (int)GameTimeCnt){
				NowSecond = (int)GameTimeCnt;
				GameTimeText.text = GameTimeCnt.ToString("0");

				if(GameTimeCnt < 5.0f){
					GameTimeText.color = Color.red;
					GameTimeMotion.StartMove();
				}
			}
		}
		else if (isEnd) {
			ResultWait += Time.deltaTime;
			//終了後RESULT_WAIT_TIME = 1.0秒経ったら押せるクリック
			if (ResultWait >= RESULT_WAIT_TIME) {
				// After the one-second wait, a mouse release hides only the pass and fail
				// overlays; ResultScoreObj stays up.
				if (Input.GetMouseButtonUp(0)) {
					FailObj.SetActive(false);
					SuccessObj.SetActive(false);
				}
			}
		}
	}

	//SCORE加算
	public void NowScoreAdd(float add)
	{
		// Points accumulate as a float and display rounded up; for example, 2.1 shows as 3.
		NowScore += add;
		//整数値に変更
		NowScoreText.text = Mathf.CeilToInt(NowScore).ToString();
	}


	public void GameStart()
	{
		StartObj.SetActive(true);
		isEnd = false;
		// Lets each game's Update run its Init once before the next round. isPlay stays false
		// until Play is called.
		bInit = true;
		ResultWait = 0.0f;
		NowSecond = -1;
		NowScore = 0;
        GameTimeCnt = 30.0f;
		FailObj.SetActive(false);
		SuccessObj.SetActive(false);
		ResultScoreObj.SetActive(false);

		NowScoreText.text = NowScore.ToString();
        GameTimeText.text = GameTimeCnt.ToString("0");
		// Undoes the red warning colour set in the last five seconds.
		GameTimeText.color = Color.black;

		ScoreUI.SetActive(true);
		ButtonSystem.ButtonEventEnd();
	}

	public void EventScoreSave(int score)
	{
		// The response JSON is handed to EventScoreSaveRequest, which deserializes it into the
		// same Event_ScoreSave type.
		StartCoroutine(Common.SendData(
			new Event_ScoreSave(score), EventScoreSaveRequest));
	}

	public void EventScoreSaveRequest(string Request)
	{
		var result = JsonConvert.DeserializeObject<Event_ScoreSave>(Request);
        if (result.ErrorCheck()) {        	
			return;
		}
	}


	public void Play()
	{
		isPlay = true;
		StartObj.SetActive(false);
	}

	//開始時の音
	public void StartSE()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_Start");
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_BGM("BGM_MiniGame", 1.0f);
	}

	//開始時のカウント
	public void CountSE()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_Countdown");
	}

	public void End()
	{
		ResultView();

		EndObj.SetActive(false);
	}

	//リザルトの値を表示する
	public void ResultView()
	{
		ScoreUI.SetActive(false);
		//ゲームに挑戦するボタンをチュートリアル時には非表示に
		if (SingletonMonoBehaviour<TutorialManager>.Instance.GetisTutorial() && AgainButton) {
			AgainButton.SetActive(false);
		}

		ResultScoreObj.SetActive(true);
		//ゲーム内保存データ
		var MGdata = SaveData.GetMiniGameData();

		//スコア 0：前回 1：ベストスコア 2：プレイ回数
		var currentData = MGdata.MiniGame_Score;

		// Stored values are read before being overwritten below, so the screen shows the previous
		// round as "old".
		int OldScore = currentData[MiniGameNo, (int)GameStatusData.eMiniGame_Score.Old];
		int BestScore = currentData[MiniGameNo, (int)GameStatusData.eMiniGame_Score.Best];
		int PlayCnt = currentData[MiniGameNo, (int)GameStatusData.eMiniGame_Score.PlayCnt];

		// Rounded up the same way as the live display; for example, 12.2 becomes 13.
		int newScore = Mathf.CeilToInt(NowScore);

		//ベストスコア更新
		if (BestScore < newScore) {		
			BestScore = newScore;
		}

		// Incremented before display, so the shown count includes this round.
		PlayCnt++;

		ResultNowScoreText.text = newScore.ToString();
		ResultOldScoreText.text = Mathf.CeilToInt(OldScore).ToString();
		ResultHighScoreText.text = Mathf.CeilToInt(BestScore).ToString();
		ResultPlayCntText.text = StringOperationUtil.OptimizedStringOperation.i + PlayCnt.ToString() + TextExtension.localize("回");

		// Writes this round as the next "old" score, and saves only after all three cells are set.
		SaveData.GetMiniGameData().MiniGame_Score[MiniGameNo, (int)GameStatusData.eMiniGame_Score.Old] = newScore;
		SaveData.GetMiniGameData().MiniGame_Score[MiniGameNo, (int)GameStatusData.eMiniGame_Score.Best] = BestScore;
		SaveData.GetMiniGameData().MiniGame_Score[MiniGameNo, (int)GameStatusData.eMiniGame_Score.PlayCnt] = PlayCnt;

		SaveData.Save();

		// A tie with the clear line counts as success. A fail adds 0.2 and a success adds 0.25, so
		// four successes reach the 1.0 cap.
		if (int.Parse(ClearLineScoreText.text) > newScore) {
			FailObj.SetActive(true);
			BatteryCureRate += 0.2f;
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_GameLose", 0.5f);
		} else {
			SuccessObj.SetActive(true);
			BatteryCureRate += 0.25f;
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_GameClear", 0.5f);
		}
		if (BatteryCureRate >= 1.0f) {
			BatteryCureRate = 1.0f;
		}


		// The score is sent to the event only while an event is active and this game is its
		// selected one.
		if (UserManager.isEvnet && SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<UserManager>().NowEventData.select_game == MiniGameNo) {
			EventScoreSave(newScore);
		}

		UserManager.UserSaveActionSend(User_SaveAction.eAction.PLAY_MINI_GAME);

		//広告
		SingletonMonoBehaviour<MovieInterstitialManager>.Instance.NextInterstitialCheck();
	}



}
