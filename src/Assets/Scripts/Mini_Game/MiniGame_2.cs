/*
 * Panel-tapping minigame. While playing, each time the interval elapses, a random panel other than
 * the previous one is shown and the previous one is hidden. PanelTap scores once per shown panel
 * when the tapped index matches. Every four successful taps, the interval steps down through six
 * values.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGame_2 : MonoBehaviour
{
	//パネル表示時間
	const float PANEL_TIME_1 = 1.5f;
	const float PANEL_TIME_2 = 1.0f;
	const float PANEL_TIME_3 = 0.8f;
	const float PANEL_TIME_4 = 0.65f;
	const float PANEL_TIME_5 = 0.5f;
	const float PANEL_TIME_6 = 0.4f;
	//レベルアップカウント値
	const int LEVEL_UP_CNT = 4;

	//パネル
	public List<SpriteRenderer> panel = new List<SpriteRenderer>();
	//マネージャー
	[HideInInspector]
	public MiniGameManager miniGameManager;

	//今動いているパネル番号
	int NowPanelNo = -1;
	/// <summary>
	/// Starts at 0, so panel 0 is excluded from the first pick.
	/// </summary>
	int OldPanelNo;

	/// <summary>
	/// Primed to the first interval, so a panel appears on the first playing frame.
	/// </summary>
	float time = PANEL_TIME_1;
	bool bTap;
	//タップ回数
	int nTapCnt;
	//出現時間
	List<float> PanelTime = new List<float>{
		PANEL_TIME_1,
		PANEL_TIME_2,
		PANEL_TIME_3,
		PANEL_TIME_4,
		PANEL_TIME_5,
		PANEL_TIME_6
	};

	// Start is called before the first frame update
	void Start()
	{	
		Init();
	}

	// Update is called once per frame
	void Update()
	{
		if (MiniGameManager.isPlay) {
			time += Time.deltaTime;
			// For example, 9 taps gives level 2 and 0.8 seconds. 20 or more taps stays at the last
			// entry, 0.4 seconds.
			var lvl = nTapCnt / LEVEL_UP_CNT;
			if(lvl >= PanelTime.Count){
				lvl = PanelTime.Count-1;
			}
			if (time >= PanelTime[lvl]) {					
				List<int> PanelNo = new List<int>();
	
				for (int i = 0; i < panel.Count; i++) {
					PanelNo.Add(i);
				}
	
				// Excluding the previous panel needs at least two panels for the pick to have a
				// choice.
				PanelNo.Remove(OldPanelNo);
				NowPanelNo = PanelNo[Random.Range(0, PanelNo.Count)];
				// A panel still running its tap motion is left active so the animation can finish.
				if (!panel[OldPanelNo].GetComponent<MotionSetting>().isPlay_Function) {
					panel[OldPanelNo].gameObject.SetActive(false);
				}
				panel[NowPanelNo].gameObject.SetActive(true);
				OldPanelNo = NowPanelNo;
				time = 0;
				// Allows the newly shown panel to be scored once.
				bTap = false;
			}
		}
		else if (MiniGameManager.bInit) {
			Init();
			MiniGameManager.bInit = false;

		}
	}

	private void Init()
	{
		for (int i = 0; i < panel.Count; i++) {
			if (panel[i].gameObject.activeSelf) {
				panel[i].gameObject.SetActive(false);
			}
		}
		nTapCnt = 0;
		time = PANEL_TIME_1;
	}

	public void PanelTap(int no)
	{
		if (NowPanelNo == no && !bTap ) {
			// OldPanelNo equals NowPanelNo after each pick, so this is the tapped panel's motion.
			var Motion = panel[OldPanelNo].GetComponent<MotionSetting>();
			Motion.StartMove();

			miniGameManager.NowScoreAdd(GameStatusData.MiniGame_OneScore[(int)GameStatusData.eMiniGame_OneScore.Index_Panel]);
			bTap = true;
			nTapCnt++;

			SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_PanelButton");
		}
	}



}
