/*
 * Runs the sub-screens of the other menu. The SNS and inheriting panels are plain show and hide
 * toggles. The BGM picker rebuilds a list with one button per home BGM. Tapping an entry plays it
 * at once through BGMSelect, which keeps the played index in NowPlayNo. Confirming saves that
 * index, while OtherBack replays the saved BGM and leaves, so an unconfirmed choice is dropped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Other_UI : MonoBehaviour
{
    public GameObject InheritingObj;      // 引継ぎ画面オブジェクト
    public Text InheritingCautionText;    // 引継ぎ画面の注意文テキスト

    public GameObject BGMObj;         // BGM画面
    public GameObject BGMSelectObj;   // BGMボタン
    public Transform BGMListContent;  // BGMリスト
    public GameObject SNSObj;         // SNS画面
    public GameObject SNSBlackOut;    // SNS画面の背景
    private int NowPlayNo;            // BGM現在の再生中の番号

    /// <summary>
    /// Index 0 is the selected look and index 1 the unselected one, for both the row sprites and
    /// the play-button sprites.
    /// </summary>
    public Sprite[] SelectSprite = new Sprite[2];     // ボタンのスプライトを入れる格納場所
    public Sprite[] PlaySprite = new Sprite[2];       // 音楽を聴くボタンのスプライト格納場所

    private List<GameObject> BGMList = new List<GameObject>();

    private void Start()
    {

    }

    private void Update()
    {

    }

    /// <summary>
    /// SNS画面を開く
    /// </summary>
    public void SNSOpen()
    {
        SNSObj.SetActive(true);
        SNSBlackOut.SetActive(true);
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// SNS画面を閉じる
    /// </summary>
    public void SNSClose()
    {
        SNSObj.SetActive(false);
        SNSBlackOut.SetActive(false);
        ButtonSystem.ButtonEventEnd();
    }

    public void InheritingObjSetActive(bool flag)
    {
        InheritingObj.SetActive(flag);
    }

    public void BGMObjSetActive(bool flag)
    {
        BGMObj.SetActive(flag);
    }

    /// <summary>
    /// 引き継ぎ画面へ
    /// </summary>
    public void InheritingMove()
    {
        InheritingObjSetActive(true);

        InheritingCautionText.text = "※引き継ぎ後の注意".localize() + "\n\u3000・" + "引き継ぎ後の注意１".localize() + "\n\u3000・" + "引き継ぎ後の注意２".localize() + "\n\u3000・" + "引き継ぎ後の注意３".localize();
        InheritingCautionText.LocalizeFontSet(0);

        GetComponent<Inheriting>().InheritingIssueInit();
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// BGM画面へ
    /// </summary>
    public void BGMSelectMove()
    {
        // BGMオブジェクト情報を破棄
        for (int i = 0; i < BGMListContent.childCount; i++)
        {
            // Destroy is deferred, so DetachChildren is called to drop the old rows right away
            // before the new ones are added.
            Destroy(BGMListContent.GetChild(i).gameObject);
        }
        BGMListContent.DetachChildren();

        BGMList = new List<GameObject>();

        // BGMオブジェクト情報を入れる
        for (int i = 0; i < GameStatusData.HomeBGMList.Length; i++)
        {
            // BGMオブジェクトをインスタンスにして生成
            GameObject obj = Instantiate(BGMSelectObj, BGMListContent);
            // テキスト変更
            obj.transform.Find("Text").GetComponent<Text>().LocalizeTextSet(GameStatusData.HomeBGMNameList[i]);

            // Copied in each iteration so each row's listener selects its own index.
            int No = i;

            obj.GetComponent<ButtonSystem>().Event.AddListener(() => BGMSelect(No));

            obj.GetComponent<Image>().sprite = SelectSprite[1];
            obj.transform.Find("PlayButton").GetComponent<Image>().sprite = PlaySprite[1];
            obj.SetActive(true);
            BGMList.Add(obj);
        }

        // NowPlayNo is set to 0 because BGMSelect first resets the row at NowPlayNo, which must be
        // an index into the new list.
        NowPlayNo = 0;
        // Highlights the saved BGM and starts playing it.
        BGMSelect(SaveData.GetUserData().nBGMNo);

        BGMObjSetActive(true);

        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    ///  BGM変更
    /// </summary>
    public void BGMChangeButton()
    {
        SaveData.GetUserData().nBGMNo = NowPlayNo;
        SaveData.Save();
        OtherBack();
    }

    public void OtherBack()
    {
        // Plays the saved BGM, so after cancelling, the track chosen in the list is replaced by
        // the saved one.
        AudioManager.Instance.PlaySound_BGM(GameStatusData.HomeBGMList[SaveData.GetUserData().nBGMNo]);
        GetComponent<StateMoveButton>().OtherStateMove();
    }

    /// <summary>
    /// BGM選択
    /// </summary>
    /// <param name="No"></param>
    private void BGMSelect(int No)
    {
        // Resets the previous row before highlighting the new one; when No equals NowPlayNo, that
        // row ends up highlighted.
        BGMList[NowPlayNo].GetComponent<Image>().sprite = SelectSprite[1];
        BGMList[NowPlayNo].transform.Find("PlayButton").GetComponent<Image>().sprite = PlaySprite[1];
        BGMList[No].GetComponent<Image>().sprite = SelectSprite[0];
        BGMList[No].transform.Find("PlayButton").GetComponent<Image>().sprite = PlaySprite[0];

        AudioManager.Instance.PlaySound_BGM(GameStatusData.HomeBGMList[No]);

        NowPlayNo = No;

        ButtonSystem.ButtonEventEnd();
    }
}
