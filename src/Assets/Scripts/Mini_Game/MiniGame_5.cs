/*
 * Button-mashing minigame. Each press during play advances RendaCnt and sets the gauge fill from
 * the table. The press that runs past the last entry wraps to 0, adds a point and plays the max
 * effect, so 37 presses make one point. Update reinitialises once after play stops when bInit is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGame_5 : MonoBehaviour
{
	[HideInInspector]
	public MiniGameManager miniGameManager;

	public Image colorGauge;

	public ParticleSystem effect;   

	/// <summary>
	/// Indexed by the button's index argument, so index must be 0 or 1.
	/// </summary>
	public ParticleSystem[] ButtonEffect = new ParticleSystem[2];     

	//継続ボタン連打レート
	float[] ColorGaugeRate = new float[]{
		0.0f,
		0.03f, 0.06f, 0.09f, 0.11f, 0.14f,
		0.17f, 0.20f, 0.22f, 0.25f, 0.28f,
		0.31f, 0.33f, 0.36f, 0.39f, 0.42f,
		0.45f, 0.47f, 0.495f, 0.53f, 0.56f,
		0.58f, 0.61f, 0.64f, 0.67f, 0.70f,
		0.72f, 0.75f, 0.78f, 0.81f, 0.83f,
		0.86f, 0.89f, 0.92f, 0.95f, 0.97f, 1.0f
	};

	int RendaCnt;


	// Start is called before the first frame update
	void Start()
	{
		Init();
	}

	// Update is called once per frame
	void Update()
	{
		//遊技終了時にリセット
		if (!MiniGameManager.isPlay && MiniGameManager.bInit) {
			Init();
			MiniGameManager.bInit = false;
		}
	}

	//初期化
	void Init()
	{
		RendaCnt = 0;
		// The table has 37 entries, indices 0–36. Press 36 shows a full gauge; press 37 wraps to 0
		// and scores.
		colorGauge.fillAmount = ColorGaugeRate[RendaCnt];
	}

	//継続ボタン連打レート
	public void RendaButton(int index)
	{
		if (MiniGameManager.isPlay) {
			RendaCnt++;
			if(RendaCnt >= ColorGaugeRate.Length){
				RendaCnt = 0;
				miniGameManager.NowScoreAdd(GameStatusData.MiniGame_OneScore[(int)GameStatusData.eMiniGame_OneScore.Index_Rendaryoku]);
				
				effect.Emit(10);

				//ゲージが最大になったので
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_Light_MAX");
			}
			else{
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_RendaButton");
			}

			ButtonEffect[index].Emit(1);
			colorGauge.fillAmount = ColorGaugeRate[RendaCnt];
		}

		// Called on every press, including presses outside play.
		ButtonSystem.ButtonEventEnd();
	}
}
