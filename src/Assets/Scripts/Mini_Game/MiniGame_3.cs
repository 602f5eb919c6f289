/*
 * Trash-spawning minigame. While playing, it instantiates a random item from one of the two lists
 * under this transform at an interval that shortens every two correct sorts, and keeps at most 50
 * live items. MiniGame_3_obj reports correct sorts through BatteryAdd, which scores and advances
 * the level. Init destroys every spawned item.
 */
using System.Collections.Generic;
using UnityEngine;


public class MiniGame_3 : MonoBehaviour
{
	//出現時間
	const float CREATE_TIME_1 = 2.0f;
	const float CREATE_TIME_2 = 1.5f;
	const float CREATE_TIME_3 = 1.25f;
	const float CREATE_TIME_4 = 1.0f;
	const float CREATE_TIME_5 = 0.8f;
	const float CREATE_TIME_6 = 0.4f;
	//レベルアップカウント値
	const int LEVEL_UP_CNT = 2;
	//最大ゴミ保持数
	const int MAX_GOMI = 50;

	//マネージャークラス
	[HideInInspector]
	public MiniGameManager miniGameManager;
	//ゴミ
	public List<GameObject> Moyaseru = new List<GameObject>();
	public List<GameObject> Moyasenai = new List<GameObject>();

	/// <summary>
	/// Primed so the first item spawns on the first playing frame.
	/// </summary>
	float time = CREATE_TIME_1;
	//生成したゴミ
	List<GameObject> Gomi = new List<GameObject>();
	//タップ回数
	int nTapCnt;
	//出現時間ルール
	List<float> CreateTime = new List<float>{
		CREATE_TIME_1,
		CREATE_TIME_2,
		CREATE_TIME_3,
		CREATE_TIME_4,
		CREATE_TIME_5,
		CREATE_TIME_6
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
			// For example, 5 correct sorts gives level 2 and 1.25 seconds; 10 or more stays at 0.4
			// seconds.
			var lv = nTapCnt / LEVEL_UP_CNT;
			if(lv >= CreateTime.Count){
				lv = CreateTime.Count-1;
			}
			if (time >= CreateTime[lv]) {
	
				// The int overload excludes the maximum, so each category has an even chance.
				var type = Random.Range(0, 2);
	
				var newGomi = Instantiate((type == 0) ? Moyaseru[Random.Range(0, Moyaseru.Count)] : Moyasenai[Random.Range(0, Moyasenai.Count)], this.transform);
				
				// Clones are activated explicitly, so inactive source objects still appear.
				newGomi.SetActive(true);
				Gomi.Add(newGomi);
				time = 0.0f;
				//Nullを破棄して保持数を計算する
				Gomi.RemoveAll(s => s == null);
				//ゴミが最大数を越えていたら一番古いゴミを削除
				if (Gomi.Count > MAX_GOMI) {
					// Add appends, so index 0 is the oldest item.
					Destroy(Gomi[0]);
					Gomi.RemoveAt(0);
				}
			}
		}
		else if (MiniGameManager.bInit) {
			Init();
			MiniGameManager.bInit = false;
		}
	}

	private void Init()
	{
		for (int i = 0; i < Gomi.Count; i++) {
			Destroy(Gomi[i]);
		}
		Gomi.Clear();
		nTapCnt = 0;
		time = CREATE_TIME_1;
	}

	//タップ成功
	public void BatteryAdd()
	{
		miniGameManager.NowScoreAdd(GameStatusData.MiniGame_OneScore[(int)GameStatusData.eMiniGame_OneScore.Index_Gomi]);
		nTapCnt++;
	}

}
