/*
 * Pedal-cranking minigame. While the mouse is held during play, the Pedal points at the cursor,
 * and the frame-to-frame change in its z Euler angle drives scoring, tire spin and light
 * brightness. Score accumulates degrees turned. When the angle wraps upward past 100 degrees with
 * at least 300 degrees banked, one point goes to the manager. tireRate and lightRate decay every
 * frame. GetRate converts tireRate into per-frame rotation for the tires and for MiniGame_1_UI's
 * background scroll.
 */
using UnityEngine;

public class MiniGame_1 : MonoBehaviour
{
	/// <summary>
	/// Turns a decreasing-angle step into tire rate; for example, a step of -6 degrees adds 0.06.
	/// </summary>
	private const float SCOER_RATE = 0.01f;
	//円の中心 (ここでは円盤オブジェクトを指します)
	public GameObject Pedal;

	//点灯ライトレートによる色調整
	public SpriteRenderer light;

	[HideInInspector]
	public MiniGameManager miniGameManager;

	public GameObject[] Tire = new GameObject[2];

	public AudioSource BikeTireSE;

	Vector3 OldAngle;
	float Score;
	float tireRate;
	float lightRate;

	int nNowScoreRate = -1;
	float SE_volume;

	// Start is called before the first frame update
	void Start()
	{
		Init();

		// Read as 0 when the key has never been set, which mutes the tire sound.
		SE_volume = PlayerPrefs.GetFloat("SE_VOLUME_KEY");
	}

	public float GetRate(){
		// For example, tireRate 10 at 60 fps gives 10 × 35 / 60 ≈ 5.8 degrees this frame.
		return tireRate * Time.deltaTime * 35.0f;
	}

	void Update()
	{
		// Caps the rates at 20 for the tires and 80 for the light, so alpha never exceeds 80/255.
		tireRate = Mathf.Clamp(tireRate, 0.0f, 20.0f);
		lightRate = Mathf.Clamp(lightRate, 0.0f, 80.0f);

		//回転レート減少
		tireRate -= (tireRate/2.0f) * 1.5f * Time.deltaTime;
		if(tireRate <= 0.0f){
			tireRate = 0.0f;
		}

		//自転車の音
		BikeTireSE.volume = (1.0f - (1.0f/tireRate)) * SE_volume;

		//回転レートに併せて見栄えを良くする
		if(tireRate > 0.0f){
			Tire[0].transform.Rotate(new Vector3(0.0f, 0.0f, -(GetRate())));
			Tire[1].transform.Rotate(new Vector3(0.0f, 0.0f, -(GetRate())));
		}

		//光レート減少
		lightRate -= (lightRate/2.0f) * 1.5f * Time.deltaTime;
		if(lightRate <= 0.0f){
			lightRate = 0.0f;
		}

		//光レートに併せて見栄えを良くする
		if(lightRate > 0.0f){
			light.color = new Color(light.color.r, light.color.g, light.color.b, lightRate / 255.0f);
		}

		if (MiniGameManager.isPlay) {
			if (Input.GetMouseButtonDown(0)) {
				PedalRotation();
				// Recording the angle right after snapping to the press point keeps the first
				// held-frame delta from measuring a jump from a stale angle.
				OldAngle = Pedal.transform.eulerAngles;
			}
	
			if (Input.GetMouseButton(0)) {
			   
				PedalRotation();

				// Euler z lies in 0–360, so crossing 0 shows as a large jump; for example, 5 to
				// 355 gives +350 and counts as a wrap.
				float result = Pedal.transform.eulerAngles.z - OldAngle.z;
				if (result > 100.0f) {
						
					if (Score >= 300.0f) {
	
						miniGameManager.NowScoreAdd(GameStatusData.MiniGame_OneScore[(int)GameStatusData.eMiniGame_OneScore.Index_Bike]);
	
						SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_Bike");
	
						Score = 0.0f;
					}
				}
				else if (result < -100.0f) {
					Score = 0.0f;
				}

				// Only decreasing-angle steps feed tire and light. Positive steps add nothing, and
				// a downward wrap (below -100) is zeroed.
				float rate = result;
				if(rate < -100.0f){
					rate = 0.0f;
				}

				result = Mathf.Abs(result);
				if (result > 100.0f) {
					// Turns a wrap back into the real step size, so 350 becomes 10 before adding
					// to Score.
					result = 360.0f - result;
				}

				Score += result;
				tireRate += (rate > 0.0f) ? 0.0f : (-rate) * SCOER_RATE;
				lightRate += (rate > 0.0f) ? 0.0f : (-rate) * 0.05f;

				OldAngle = Pedal.transform.eulerAngles;
			}
		}
		else if (MiniGameManager.bInit) {
			Init();
			MiniGameManager.bInit = false;
		}
	}
	//マウスに向かって回転
	void PedalRotation(){
		//画面上でのマウスの位置を保存
		Vector3 screenPos = Input.mousePosition;
		screenPos.z = 0;
			
		//スクリーン上のマウスの位置をゲーム内の位置に変更して保存
		Vector3 worldPos = Camera.main.ScreenToWorldPoint( screenPos );
		
		Vector3 direction = worldPos - transform.position;
		direction.z = 0;


		Pedal.transform.rotation = Quaternion.FromToRotation(Vector3.up, direction);
	}

	void Init(){
		//ペダルの向きを保存
		PedalRotation();
		OldAngle = Pedal.transform.eulerAngles;

		nNowScoreRate = -1;
	}


}
