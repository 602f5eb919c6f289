/*
 * Draggable trash item. While the round is playing and the item is unsorted, Drag follows the
 * cursor on the z=0 plane. DragEnd judges by x position: beyond 3 is the bin for Moyasenai and
 * beyond -3 the bin for Moyaseru. A correct drop scores through the manager; either drop sets end,
 * which blocks further drags and scoring. A release between the bins starts Endmotion instead.
 */
using UnityEngine;

public class MiniGame_3_obj : MonoBehaviour
{
	public enum  GomiType
	{
		Moyaseru = 0,
		Moyasenai,
	}

	//管理人
	public MiniGame_3 manager;
	//ゴミタイプ
	public GomiType type;
	//マウス離されたら戻るアニメ
	public MotionSetting motion;
	//画面外に行ったらフェードアウト
	public MotionSetting Endmotion;
	//パーティクル
	public ParticleSystem effect;
	//終了
	bool end;

	// Start is called before the first frame update
	void Start()
	{
		end = false;
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public void Drag(){
		if (!end && MiniGameManager.isPlay) {
			//アニメストップ
			motion.StopMove();
			Endmotion.StopMove();

			//ドラッグ
			Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
			Vector3 wPos = Camera.main.ScreenToWorldPoint(pos);
			wPos = new Vector3(wPos.x, wPos.y, 0.0f);
			transform.position = wPos;
		}
	}

	public void DragEnd(){
		//遊技中以外にすり抜けないさせる
		if(!MiniGameManager.isPlay){
			// Drops after the round ends neither score nor play a sound.
			return;
		}

		//X座標大きいと右側のごみ箱へ
		if (transform.position.x > 3.0f) {
			if (type == GomiType.Moyasenai) {
				if (!end) {
					manager.BatteryAdd();
					end = true;
					SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_GomiOk");

					effect.Emit(1);
				}
			} 
			else {
				if (!end) {
					SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_GomiMiss");
					end = true;
				}
			}
		} 
		//逆
		else if (transform.position.x < -3.0f) {
			if (type == GomiType.Moyaseru) {
				if (!end) {
					manager.BatteryAdd();
					end = true;
					SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_GomiOk");
					effect.Emit(1);
				}
			} 
			else {
				if (!end) {
					SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_GomiMiss");
					end = true;
				}
			}
		} 
		else {
			// end stays false here, so the item can still be grabbed again, which stops Endmotion.
			Endmotion.StartMove();
		}
	}



}
