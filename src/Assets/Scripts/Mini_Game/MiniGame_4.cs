/*
 * Cloth-rubbing minigame. Drag moves Cloth to the cursor and accumulates horizontal movement. Each
 * time the total reaches 0.08 while the pointer is over an object named "Balloon", it adds a
 * point, emits particles and adds 10 to EffectMove. Update raises lv as EffectMove passes each
 * threshold, activating one more ElectricObj per level. Init hides them all and resets the
 * counters and the cloth's position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MiniGame_4 : MonoBehaviour
{
	//エフェクト変化ポイント
	const float ELECTRIC_RATE_1 = 100.0f;
	const float ELECTRIC_RATE_2 = 200.0f;
	const float ELECTRIC_RATE_3 = 350.0f;
	const float ELECTRIC_RATE_4 = 500.0f;
	const float ELECTRIC_RATE_5 = 750.0f;
	const float ELECTRIC_RATE_6 = 1000.0f;

	//管理人
	[HideInInspector]
	public MiniGameManager miniGameManager;
	//破けている服
	public GameObject Cloth;
	//エフェクト
	public ParticleSystem ClothEffect;
	//エフェクトの変化
	public List<GameObject> ElectricObj = new List<GameObject>();
	//縫った距離
	float MoveX;
	//縫エフェクト移動距離
	float EffectMove;
	//エフェクト変化ポイント
	List<float> ElectricRate = new List<float>{
	ELECTRIC_RATE_1,
	ELECTRIC_RATE_2,
	ELECTRIC_RATE_3,
	ELECTRIC_RATE_4,
	ELECTRIC_RATE_5,
	ELECTRIC_RATE_6
	};
	
	//レベル感
	int lv;

	// Start is called before the first frame update
	void Start()
	{
		Init();
	}

	// Update is called once per frame
	void Update()
	{
		if (MiniGameManager.isPlay) {
			//エフェクト最大になっていなかったら
			if (lv < ElectricRate.Count && EffectMove >= ElectricRate[lv]) {
				lv++;
				ElectricObj[lv-1].SetActive(true);

				Debug.Log("LV:" + lv);
			}
		}
		else if(MiniGameManager.bInit){
			Init();
			MiniGameManager.bInit = false;
		}
	}

	private void Init()
	{
		for(int i=0; i<ElectricObj.Count; i++){
			ElectricObj[i].SetActive(false);
		}
		lv = 0;
		MoveX = 0.0f;
		EffectMove = 0.0f;
		Cloth.transform.position = Vector3.zero;
	}

	public void Drag(){
		if (MiniGameManager.isPlay) {
			//ドラッグ
			Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
			Vector3 wPos = Camera.main.ScreenToWorldPoint(pos);
			wPos = new Vector3(wPos.x, wPos.y, 0.0f);
			//移動距離保存
			float offsetX = (wPos.x - Cloth.transform.position.x) * Time.deltaTime;
			Cloth.transform.position = wPos;

			//フリックした距離をそのまま加算するとすごい数値になるので絶対値で長さをとる
			float result = Mathf.Abs(offsetX);
			MoveX += result;
			//一定以上フリックしたら得点の加算とパーティクル破けるエフェクト
			if (MoveX >= 0.08f) {
				//Balloonの上にマウスがあるか確認
				bool bOnBalloon = false;
				PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
				pointerEventData.position = Input.mousePosition;
				List<RaycastResult> raycastResultsList = new List<RaycastResult>();
				// Hits come from the EventSystem's raycasters, matched by exact object name.
				EventSystem.current.RaycastAll(pointerEventData, raycastResultsList);
				for (int i = 0; i < raycastResultsList.Count; i++) {
					if (raycastResultsList[i].gameObject.name == "Balloon") {
						bOnBalloon = true;
						break;
					}
				}

			
				if (bOnBalloon) {
					SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_Balloon");
					miniGameManager.NowScoreAdd(GameStatusData.MiniGame_OneScore[(int)GameStatusData.eMiniGame_OneScore.Index_Cloth]);
					ClothEffect.Emit(5);
					//エフェクトランクのポイントでは高すぎると次の変化まで変わらないので10増やしておく
					EffectMove += 10.0f;
				}
				// Reset whether or not the rub landed on the balloon, so a miss uses up the
				// accumulated movement.
				MoveX = 0.0f;
			}
		}
	}

	public void DragEnd(){
	}
}
