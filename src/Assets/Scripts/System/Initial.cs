/*
 * Runs once through Unity's startup hook to pick a canvas scaling axis from screen shape, set
 * display mode per platform and frame pacing, then raise InitialEnd to mark setup done.
 */
using UnityEngine;

/// <summary>
/// 初回実行単一オブジェクトを使用する場直接呼ばず、Runtime系で呼び出して行う。
/// </summary>
public class GameInitial : MonoBehaviour {

	[RuntimeInitializeOnLoadMethod]
	static void OnRuntimeMethodLoad() {
		InitialEnd = false;
		
		Debug.unityLogger.logEnabled = false;

		/** 基準解像度と実際の解像度比較
		 */

		float fTempAspect = aspect.x / aspect.y;
		float fScreenAspect = (float) Screen.height / (float) Screen.width;

		// For a 1080x2340 portrait screen, 2340/1080 ≈ 2.17 exceeds 16/9 ≈ 1.78, so width is
		// chosen.
		if (fTempAspect > fScreenAspect) {
			CanvasScalerMatch = 1;
		} else {
			CanvasScalerMatch = 0;
		}
		
		if( Application.platform == RuntimePlatform.IPhonePlayer ) {

			Screen.fullScreen = false;

		} else if( Application.platform == RuntimePlatform.Android ) {

			Screen.fullScreen = true;

		} else {

			Screen.SetResolution( 540, 960, false, 60 );

		}

		// With vSync off, targetFrameRate governs pacing.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 30;

		InitialEnd = true;
		
	}

	public static int CanvasScalerMatch = 0;//1:高さ基準 0:横基準 基準解像度と実際の解像度比較するときに使う
	public static Vector2 aspect = new Vector2(16, 9);
	public static bool InitialEnd = false;

}
