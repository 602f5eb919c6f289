/*
 * Shows one help section at a time inside a scroll view and scrolls to it. HelpContentList pairs
 * each eHelpContent value with its content object and title object, and the lookups return the
 * first matching entry or null. A button press closes every section, then ContentView reopens the
 * pressed one unless it was already open, so pressing the open section closes it. Init enables the
 * layout group and the scroll view, waits a frame, and closes all sections.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// パス：Tutorial/Scripts/部件/HelpManager
/// ヘルプマネージャー
/// </summary>

/// <summary>
/// ヘルプマネージャー
/// </summary>
public class HelpManager : MonoBehaviour
{
    public ScrollRect HelpScroll;
    public RectTransform ContentRect;
    public VerticalLayoutGroup _verticalLayoutGroup;

    /// <summary>
    /// ヘルプの名前
    /// </summary>
    public enum eHelpContent
    {
        CatLight,
        Picture,
        Shop,
        MiniGame,
        Camera,   
        BG,
        Light,
        Configuration,
        Other,
        Non
    };

    [System.Serializable]
    public class HelpContent
    {
        public eHelpContent content;
        public GameObject ContentObj;
        public GameObject TitleObj;
    }

    public List<HelpContent> HelpContentList = new List<HelpContent>();

    /// <summary>
    /// Together these record the last section opened. OpenContent keeps its value after that
    /// section is toggled off.
    /// </summary>
    private eHelpContent OpenContent = eHelpContent.Non;
    private bool isOpen = false;

    /// <summary>
    /// ヘルプコンテンツの検索
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    private GameObject HelpContentSearch(eHelpContent content)
    {
        for(int Index = 0; Index < HelpContentList.Count; Index++)
        {
            if(HelpContentList[Index].content == content)
            {
                return HelpContentList[Index].ContentObj;
            }
        }
        return null;
    }

    private GameObject HelpTitleSearch(eHelpContent content)
    {
        for (int Index = 0; Index < HelpContentList.Count; Index++)
        {
            if (HelpContentList[Index].content == content)
            {
                return HelpContentList[Index].TitleObj;
            }
        }
        return null;
    }

    /// <summary>
    /// 全てのコンテンツを閉じる
    /// </summary>
    private void AllHelpContentClose()
    {
        for (int Index = 0; Index < HelpContentList.Count; Index++)
        {
            HelpContentList[Index].ContentObj.SetActive(false);
        }
    }

    /// <summary>
    /// コンテンツを見る処理
    /// </summary>
    /// <param name="content"></param>
    public void ContentViewButton(int content)
    {
        AllHelpContentClose();
        StartCoroutine(ContentView(content));
    }

    /// <summary>
    /// コンテンツを見る遅延処理
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    private IEnumerator ContentView(int content)
    {
        // ContentViewButton has already closed every section, so leaving this one inactive is what
        // closes it.
        if(isOpen && OpenContent == (eHelpContent)content)
        {
            isOpen = false;
        }
        else
        {
            HelpContentSearch((eHelpContent)content).SetActive(true);
            OpenContent = (eHelpContent)content;
            isOpen = true;
        }

        // Waits one frame after showing or hiding the section, so layout changes can be applied
        // before the title position is read below.
        yield return null;

        // Converts the title's distance from the content top into a normalized scroll value, where
        // 1 is the top. A title at y = -300 in content 1200 high gives 1 - 0.25 = 0.75.
        float pos = 1 - (Mathf.Abs(HelpTitleSearch((eHelpContent)content).transform.localPosition.y) / ContentRect.rect.height);
        Debug.Log(pos);

        HelpScroll.verticalNormalizedPosition = pos;
        // The button event ends only after the scroll is set, one frame after the press.
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// 問い合わせページへいくボタン
    /// </summary>
    public void InquiryButton()
    {
        Application.OpenURL("https://studio.example/glowingCat/contact");

        //ボタンイベント終了
        ButtonSystem.ButtonEventEnd();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <returns></returns>
    public IEnumerator Init()
    {
        _verticalLayoutGroup.enabled = true;
        HelpScroll.gameObject.SetActive(true);

        yield return null;


        //コンテンツを全部閉じる
        AllHelpContentClose();

        yield return new WaitForSeconds(0.1f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
