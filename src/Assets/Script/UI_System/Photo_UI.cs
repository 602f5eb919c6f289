/*
 * Drives the photo screen. The player picks a frame on a ScrollSnapRect, and FrameNo chooses which
 * frame object shows the latest ScreenShot.screenShot texture. FrameSelectUISetActive arms
 * ShareWait, so the next mouse or touch release plays the shutter animation and, half a second
 * later, opens the share panel. SetScreenShot shows the framed picture with a localized logo and
 * starts the capture coroutine. Sharing goes through SocialConnector with a PNG under
 * persistentDataPath, and ShareResult sends at most one share action per SetScreenShot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Photo_UI : MonoBehaviour
{
	public List<GameObject>  FrameList = new List<GameObject>();

	public GameObject FrameSelectUI;
	public List<GameObject>  FrameSelectList = new List<GameObject>();
	public GameObject FrameShareUI;
	public GameObject FrameShareUIBlackOut;

	/// <summary>
	/// An index into both FrameList and FrameSelectList, so it must stay below both counts.
	/// </summary>
	[HideInInspector]public int FrameNo;

	public ScrollSnapRect scroll;

	public ScreenShot shotObj;

	/// <summary>
	/// The shutter animation plays these frames forward and then backward.
	/// </summary>
	public Sprite[] ShutterSprite = new Sprite[8];

	public Image BG;
	public Image ShutterImage;
	public Image LogImage;
	/// <summary>
	/// Indexed by LocalizeLoad.NowLanguage cast to int, so it needs an entry for every language
	/// value in use.
	/// </summary>
	public Sprite[] TitleLogLocalize = new Sprite[8];

	/// <summary>
	/// Set by FrameSelectUISetActive and cleared on the next release, so each arming fires the
	/// shutter once.
	/// </summary>
	private bool ShareWait = false;
	/// <summary>
	/// Set by SetScreenShot and cleared by ShareResult, so repeated shares of one capture send the
	/// action only once.
	/// </summary>
	private bool bShareFlag = false;

	public static bool ShareBack = false ;

	// Use this for initialization
	void Start () {
		SetSelectScreenShot( FrameNo );
	}
	
	// Update is called once per frame
	void Update () {
		// Only reacts while the scroll is snapping and the nearest page differs from the current
		// frame.
		if(scroll._lerp && FrameNo != scroll.GetNearestPage())
		{
			FrameNo = scroll.GetNearestPage();
			SetSelectScreenShot(FrameNo);
		}

		if (ShareWait && Input.GetMouseButtonUp(0))
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_Camera");
			StartCoroutine( Shutter());
            ShareWait = false;
			// Invoke looks the method up by its name string, so renaming SSShareSelect requires
			// changing this string too; the 0.5 second delay is longer than the 0.4 second shutter
			// animation.
			Invoke( "SSShareSelect" , 0.5f );
        }

	}

	IEnumerator Shutter()
    {
		ShutterImage.gameObject.SetActive( true );
        for (int i = 0; i < ShutterSprite.Length; i++)
        {
            ShutterImage.sprite = ShutterSprite[i];
            // Each pass takes 0.2 seconds in total; with 8 sprites, each frame is held for 0.025
            // seconds, and both passes together take about 0.4 seconds.
            yield return new WaitForSeconds(0.2f / ShutterSprite.Length);
        }
        for (int i = ShutterSprite.Length - 1; 0 <= i; i--)
        {
            ShutterImage.sprite = ShutterSprite[i];
            yield return new WaitForSeconds(0.2f / ShutterSprite.Length);
        }
		ShutterImage.gameObject.SetActive( false );
    }

	

	private void SSShareSelect()
	{
		FrameShareUI.SetActive( true );
		FrameShareUIBlackOut.SetActive(true);
	}

	public void SSShareSelectEnd()
	{
		FrameShareUI.SetActive( false );
		FrameShareUIBlackOut.SetActive(false);
		FrameSelectUI.SetActive( true );
		SetSelectScreenShot( FrameNo );

		ButtonSystem.ButtonEventEnd();
	}

	public void ShareResult()
	{
		if( bShareFlag )
		{
			Debug.Log("投稿");
			UserManager.UserSaveActionSend( User_SaveAction.eAction.SNS_SHARE );
			bShareFlag = false;
		}
	}


	public void SNSTwitter()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            string fileName = "ScreenShot" + ".png";
            string dirPath = Application.persistentDataPath + "/../Library/ScreenShot/";

        }else if( Application.platform == RuntimePlatform.IPhonePlayer )
        {
            string fileName = "ScreenShot"  + ".png";
            string dirPath =  Application.persistentDataPath + "/ScreenShot/";
        }

		ButtonSystem.ButtonEventEnd();
    }

    public void SNSFB()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            string fileName = "ScreenShot" + ".png";
            string dirPath = Application.persistentDataPath + "/../Library/ScreenShot/";
        }else if( Application.platform == RuntimePlatform.IPhonePlayer )
        {
            string fileName = "ScreenShot"  + ".png";
            string dirPath =  Application.persistentDataPath + "/ScreenShot/";
        }
		ButtonSystem.ButtonEventEnd();
    }

	public void SNSButton()
    {
		ShareBack = true;
		if(UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            //Android
            string fileName = "ScreenShot" + ".png";
            string dirPath = Application.persistentDataPath + "/ScreenShot/";
            // Shares the localized text, an empty URL and the PNG at the built path.
            SocialConnector.SocialConnector.Share(TextExtension.localize("#ネコライト"), string.Empty, dirPath + fileName);
            ShareResult();
        }else if( UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer )
        {
            //iPhone
            string fileName = "ScreenShot"  + ".png";
            string dirPath =  Application.persistentDataPath + "/../Library/ScreenShot/";
            SocialConnector.SocialConnector.Share(TextExtension.localize("#ネコライト"), string.Empty, dirPath + fileName);
            ShareResult();
        }
		ButtonSystem.ButtonEventEnd();
    }

	public void SetSelectScreenShot( int no )
	{
		FrameNo = no;
		// Without a captured texture, the frame keeps whatever texture it already had.
		if (ScreenShot.screenShot != null) FrameSelectList[no].transform.Find("SS").GetComponent<RawImage>().texture = ScreenShot.screenShot;
		for(int i = 0 ; i < FrameSelectList.Count ; i++ )
		{
			FrameSelectList[i].SetActive(false);
		}
        FrameSelectList[FrameNo].SetActive(true);

		ButtonSystem.ButtonEventEnd();
	}

	public void SetScreenShot()
	{
		if( ScreenShot.screenShot != null ) FrameList[FrameNo].transform.Find("SS").GetComponent<RawImage>().texture = ScreenShot.screenShot;
		for(int i = 0 ; i < FrameList.Count ; i++ )
		{
			FrameList[i].SetActive(false);
		}
		FrameList[FrameNo].SetActive(true) ;

		// The title logo changes with the current language.
		LogImage.sprite = TitleLogLocalize[(int)LocalizeLoad.NowLanguage];

		// The capture starts only after the chosen frame and the logo are active.
		StartCoroutine( shotObj.ScreenShotForTexture2D() );
		bShareFlag = true;
	}

	public void FrameSelectUISetActive( bool flag )
	{
		FrameSelectUI.SetActive( flag );
		for(int i = 0 ; i < FrameList.Count ; i++ )
		{
			FrameSelectList[i].SetActive(flag);
		}
		// Arms the shutter for the next mouse or touch release handled in Update.
		ShareWait = true;
	}

	public void ScreenShotSave()
	{
		shotObj.CaptchaScreen_FrameIn();
		// The confirmation message is shown as soon as CaptchaScreen_FrameIn returns.
		SingletonMonoBehaviour<MessageManager>.Instance.MessageView( new MessageManager.MessageTask( TextExtension.localize("確認") , TextExtension.localize("画像を保存しました。") , MessageManager.eMessageType.OK ) ) ;
		ButtonSystem.ButtonEventEnd();
	}
}
