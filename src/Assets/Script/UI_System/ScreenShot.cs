/*
 * Captures the view of the assigned camera into 960×540 textures. CaptchaScreen renders once into
 * the shared static screenShot texture and moves the game to the Photo state.
 * ScreenShotForTexture2D is a coroutine that fades out, switches the canvas scaler's width/height
 * match, renders into a private texture, writes it as a PNG to a folder chosen per platform, then
 * fades back in. CaptchaScreen_FrameIn later copies that private texture into the device gallery
 * on iOS and Android, so it has nothing to save until the coroutine has run. Both capture paths
 * finish by calling ButtonSystem.ButtonEventEnd.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ScreenShot : MonoBehaviour
{
    public Camera ArCam;
    public GameObject Fade;

    /// <summary>
    /// Static so it outlives this component and can be read without a reference to it; each capture
    /// destroys the texture this field held before replacing it.
    /// </summary>
    public static Texture2D screenShot;

    /// <summary>
    /// Latest capture made by ScreenShotForTexture2D; it stays null until that coroutine first
    /// runs, which CaptchaScreen_FrameIn checks for.
    /// </summary>
    Texture2D screenShot_FrameIn;
    public void CaptchaScreen()
    {
        // The camera is switched on only for this capture and switched off again after the pixels
        // are read back.
        ArCam.enabled = true;

        if (screenShot != null)
        {
            Destroy(screenShot);
        }
        // テクスチャを作成
        screenShot = new Texture2D(960, 540, TextureFormat.RGB24, false);

        // The render texture matches the 960×540 size, with a 24-bit depth buffer, so the whole
        // image fits the rect that ReadPixels copies below.
        RenderTexture temp = new RenderTexture(screenShot.width, screenShot.height, 24);
        // カメラをレンダーし、テクスチャ化
        RenderTexture prev = ArCam.targetTexture;
        ArCam.targetTexture = temp;
        ArCam.Render();
        // The camera's previous target is put back right after Render, so its normal output is
        // unaffected by the capture.
        ArCam.targetTexture = prev;
        // ReadPixels copies from the active render texture, so temp must be active here; it is
        // deactivated and destroyed afterwards to free its memory.
        RenderTexture.active = temp;
        screenShot.ReadPixels(new Rect(0, 0, screenShot.width, screenShot.height), 0, 0);
        screenShot.Apply();
        RenderTexture.active = null;
        Destroy(temp);

        ArCam.enabled = false;


        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Photo);
        ButtonSystem.ButtonEventEnd();
    }

    public IEnumerator ScreenShotForTexture2D()
    {
        yield return StartCoroutine(TransitionManager.instance.TransitionOut());

        bool bMatchChange = true;

        // If the scaler currently matches height (1), it is switched to width (0); any other value
        // is switched to 1.
        if (GetComponent<CanvasScaler>().matchWidthOrHeight == 1f)
        {
            bMatchChange = false;
        }

        if (bMatchChange)
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 1.0f;
        }
        else
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 0.0f;
        }

        // Waits one frame so the canvas is laid out with the new match value before the camera
        // renders.
        yield return null;

        if (screenShot_FrameIn != null)
        {
            Destroy(screenShot_FrameIn);
        }
        // テクスチャを作成
        screenShot_FrameIn = new Texture2D(960, 540, TextureFormat.RGB24, false);

        RenderTexture rt = new RenderTexture(screenShot_FrameIn.width, screenShot_FrameIn.height, 24);
        // カメラをレンダーし、テクスチャ化
        RenderTexture prev = ArCam.targetTexture;
        ArCam.targetTexture = rt;
        ArCam.Render();
        ArCam.targetTexture = prev;
        RenderTexture.active = rt;
        screenShot_FrameIn.ReadPixels(new Rect(0, 0, screenShot_FrameIn.width, screenShot_FrameIn.height), 0, 0);
        screenShot_FrameIn.Apply();
        RenderTexture.active = null;
        Destroy(rt);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string folder = string.Empty;

            var bytes = screenShot_FrameIn.EncodeToPNG();
            // The name is fixed on iOS and Android, so each capture overwrites the previous file;
            // other platforms add a 17-digit local timestamp down to milliseconds.
            var fileName = "ScreenShot" + ".png";

            // Steps one level up from the persistent data path and into its Library folder.
            folder = Application.persistentDataPath + "/../Library/ScreenShot/";

            Common.SafeCreateDirectory(folder);

            File.WriteAllBytes(folder + fileName, bytes);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string folder = string.Empty;

            var bytes = screenShot_FrameIn.EncodeToPNG();
            var fileName = "ScreenShot" + ".png";

            folder = Application.persistentDataPath + "/ScreenShot/";

            Common.SafeCreateDirectory(folder);

            File.WriteAllBytes(folder + fileName, bytes);
        }
        else
        {
            string folder = string.Empty;

            var bytes = screenShot_FrameIn.EncodeToPNG();
            var fileName = "ScreenShot_" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png";

            folder = Application.dataPath + "/ScreenShot/";

            Common.SafeCreateDirectory(folder);

            File.WriteAllBytes(folder + fileName, bytes);
        }

        // Sets the opposite of what was set above: 0 after a switch to 1, and 1 after a switch to
        // 0.
        if (bMatchChange)
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 0.0f;
        }
        else
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 1.0f;
        }
        GameObject instance = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);
        instance.GetComponent<Photo_UI>().FrameSelectUISetActive(false);

        yield return StartCoroutine(TransitionManager.instance.TransitionIn());
        ButtonSystem.ButtonEventEnd();
    }

    public void CaptchaScreen_FrameIn()
    {
        // There is nothing to save until ScreenShotForTexture2D has produced a capture.
        if (screenShot_FrameIn == null)
        {
            Debug.Log("保存できなかった");
            return;
        }
        // Only iOS and Android save to the gallery; on any other platform this method does nothing
        // after the null check.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            NativeGallery.SaveImageToGallery(screenShot_FrameIn, "CatLightGallery", "ScreenShot_{0}.png");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            NativeGallery.SaveImageToGallery(screenShot_FrameIn, "CatLightGallery", "ScreenShot_{0}.png");
        }
	}
}
