/*
 * Shows the player's owned backgrounds two per page, lets a tap choose the current one, and pages
 * with arrow buttons or a horizontal drag of the mouse button. Init(page) fills both slots from
 * the owned list and wires each slot's button to BGSelectButton with that background's number. One
 * frame later it refreshes the selection marks, the arrows and the page counter. The arrow
 * handlers and GetDirection all lead into Init, and NowPage is the only paging state they share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class BGSelect_UI : MonoBehaviour
{
    public Text Page;
    public GameObject RightArrow;
    public GameObject LeftArrow;
    /// <summary>
    /// Zero-based page; the first owned-list index it shows is NowPage * 2.
    /// </summary>
    int NowPage = 0;

    /// <summary>
    /// Each of these arrays is indexed by slot on the page, 0 or 1, and every loop here assumes
    /// exactly two entries.
    /// </summary>
    public Image[] BG_Image = new Image[2];
    public ButtonSystem[] BG_Image_Button = new ButtonSystem[2];
    public GameObject[] Select = new GameObject[2];
    public Text[] BG_Name = new Text[2];

    //フリック用変数
    private Vector3 touchStartPos = Vector3.zero;
    private Vector3 touchEndPos = Vector3.zero;

    /// <summary>
    /// 背景変更
    /// </summary>
    /// <param name="backgroundId"></param>
    public void UserBgChange(int backgroundId)
    {
        // Sends the change request through Common.SendData as a coroutine; UserBgChangeRequest
        // receives the response string.
        StartCoroutine(Common.SendData(new User_BgChange(backgroundId), UserBgChangeRequest));
    }

    public void UserBgChangeRequest(string Request)
    {
        // Deserializes the response into User_BgChange and returns early when ErrorCheck reports
        // an error.
        User_BgChange result = JsonConvert.DeserializeObject<User_BgChange>(Request);

        if (result.ErrorCheck())
        {
            return;
        }
    }

    void Start()
    {

    }

    void Update()
    {
        // Flick is polled every frame because GetKeyDown and GetKeyUp are true only in the frame
        // the press or release happens.
        Flick();
    }

    public void RightArrowButton()
    {
        // Moves on only if the new page's first index is owned: with 5 owned, going from page 1 to
        // page 2 gives start index 4 and 5 > 4 passes, but going from page 2 gives index 6 and
        // fails.
        int NewPage = NowPage + 1;
        int Index = NewPage * 2;
        if (UserManager.userdata.GetHaveBGCnt > Index)
        {
            StartCoroutine(Init(NewPage));
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_Page");
        }

        // Called whether or not the page changed, so the button event is closed on every press.
        ButtonSystem.ButtonEventEnd();
    }

    public void LeftArrowButton()
    {
        int NewPage = NowPage - 1;
        int Index = NewPage * 2;
        // Same as NewPage >= 0, so page 0 never goes back.
        if (Index > -1)
        {
            StartCoroutine(Init(NewPage));
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_Page");
        }
        ButtonSystem.ButtonEventEnd();
    }

    void ArrowActiveSet()
    {
        // The right arrow hides when the last owned index, count - 1, falls within this page's two
        // slots: 4 owned on page 1 gives 3 <= 3, so it hides. The left arrow hides only on page 0.
        int Index = NowPage * 2;

        LeftArrow.SetActive(true);
        RightArrow.SetActive(true);
        if (Index == 0)
        {
            if (UserManager.userdata.GetHaveBGCnt - (1) <= Index + 1)
            {
                RightArrow.SetActive(false);
                LeftArrow.SetActive(false);
            }
            else
            {
                LeftArrow.SetActive(false);
            }
        }
        else
        {
            if (UserManager.userdata.GetHaveBGCnt - (1) <= Index + 1)
            {
                RightArrow.SetActive(false);
            }
        }
    }

    public void BGSelectButton(int index)
    {
        // The argument is a background number, not a slot index, because Init binds each button to
        // the number read from the owned list.
        UserManager.userdata.NowBG = index;
        SaveData.Save();
        SelectCursorSet();
        ButtonSystem.ButtonEventEnd();
    }

    void SelectCursorSet()
    {
        int Index = NowPage * 2;

        for (int i = 0; i < 2; i++)
        {
            if (UserManager.userdata.GetHaveBGCnt > Index + i)
            {
                // A slot is marked when its background number equals the saved current background;
                // slots past the owned count are cleared.
                if (UserManager.userdata.GetHaveBGNoList[Index + i] == UserManager.userdata.NowBG)
                {
                    Select[i].SetActive(true);
                }
                else
                {
                    Select[i].SetActive(false);
                }
            }
            else
            {
                Select[i].SetActive(false);
            }
        }
    }

    public IEnumerator Init(int page)
    {
        NowPage = page;

        int StartIndex = NowPage * 2;
        for (int i = 0; i < 2; i++)
        {
            // Each slot is blanked first, transparent with its button off, so an unused second
            // slot on the last page shows nothing and can't be tapped.
            BG_Image[i].sprite = null;
            BG_Image[i].color = new Color(1, 1, 1, 0);
            BG_Image_Button[i].enabled = UserManager.userdata.GetHaveBGCnt > StartIndex + i;

            if (UserManager.userdata.GetHaveBGCnt > StartIndex + i)
            {
                int No = UserManager.userdata.GetHaveBGNoList[StartIndex + i];
                if (BG_Image[i].sprite)
                {
                    Destroy(BG_Image[i].sprite.texture);
                }
                BG_Image[i].sprite = SingletonMonoBehaviour<AssetBundleManager>.Instance.BGSpriteGet(No);
                BG_Image[i].color = Color.white;

                // Listeners are cleared before adding so repeated Init calls don't stack handlers;
                // No is a local of each iteration, so each lambda keeps its own number.
                BG_Image_Button[i].Event.RemoveAllListeners();
                BG_Image_Button[i].Event.AddListener(() => BGSelectButton(No));

                // Column 1 of the BackGround CSV row for this number is passed to LocalizeTextSet
                // as the displayed name.
                BG_Name[i].LocalizeTextSet(CSVLoad.CSVData["BackGround"].GetNoData(No)[1]);

            }
            else
            {
                BG_Name[i].text = string.Empty;
            }
        }

        // Waits one frame before the marks, arrows and counter are updated.
        yield return null;
        SelectCursorSet();
        ArrowActiveSet();
        // The counter is the current page over ceil(owned / 2): 5 owned on page 0 shows 1/3.
        Page.text = (NowPage + 1).ToString() + "/" + Mathf.Ceil(UserManager.userdata.GetHaveBGCnt / 2.0f).ToString();

    }

    private void Flick()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
        }

        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
            GetDirection();
        }

    }
    void GetDirection()
    {
        // A zero start means no press has been seen yet, so no drag is judged.
        if (touchStartPos == Vector3.zero) return;

        // Deltas are in screen pixels; the axis with the larger magnitude decides, and it must
        // pass 30 to count, while equal magnitudes count as a tap. Press at (100,200) and release
        // at (40,210) gives dx -60 against dy 10, below -30, so left.
        float directionX = touchEndPos.x - touchStartPos.x;
        float directionY = touchEndPos.y - touchStartPos.y;

        string direction = string.Empty;

        // 移動量が大きい方向へのフリックと判定
        if (Mathf.Abs(directionY) < Mathf.Abs(directionX))
        {
            if (30.0f < directionX)
            {
                direction = "right";
            }
            else if (-30.0f > directionX)
            {
                direction = "left";
            }
        }

        else if (Mathf.Abs(directionX) < Mathf.Abs(directionY))
        {
            if (30.0f < directionY)
            {
                direction = "up";
            }
            else if (-30.0f > directionY)
            {
                direction = "down";
            }
        }

        else
        {
            direction = "touch";
        }

        switch (direction)
        {
            case "up":
                Debug.Log("上フリック");
                break;

            case "down":
                Debug.Log("下フリック");
                break;

            case "right":
                Debug.Log("右フリック");
                // A rightward drag goes back a page and a leftward drag goes forward, as if
                // dragging the content itself.
                LeftArrowButton();
                break;

            case "left":
                Debug.Log("左フリック");
                RightArrowButton();
                break;

            case "touch":
                break;
        }
    }


}
