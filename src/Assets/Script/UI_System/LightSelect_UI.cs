/*
 * Screen for choosing the active light model and its colour from the ones the user owns, shown two
 * per page. Init builds one page: it clears both slots, creates each owned model and one button
 * per owned colour, and wires their clicks to MainSelectButton and ColorSelectButton. After one
 * frame it places the selection cursor and sets the arrows and the page text. Both select handlers
 * change UserManager.userdata.NowLight and NowLightColor, redraw the cursor and end the button
 * event. NowPage is shared by paging, the cursor and the colour lookups, and horizontal flicks
 * read in Update page the list the same way the arrows do.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LightSelect_UI : MonoBehaviour
{
    public GameObject SelectObj;
    public GameObject ColorObj;

    public Text Page;
    public GameObject RightArrow;
    public GameObject LeftArrow;

    /// <summary>
    /// 0 returns to Menu and 1 to Main on close; any other value leaves the state unchanged.
    /// </summary>
    public int BackNo;

    /// <summary>
    /// Each two-element array holds one entry per slot on a page: slot 0 shows model NowPage*2 and
    /// slot 1 shows NowPage*2+1.
    /// </summary>
    public GameObject[] Light_Pos = new GameObject[2];
    public GameObject[] Select = new GameObject[2];
    public Text[] Light_Name = new Text[2];
    public Transform[] Light_ColorList = new Transform[2];

    /// <summary>
    /// Indexed by colour number from the owned colour list, so it needs an entry for every colour
    /// number that can be owned.
    /// </summary>
    public Sprite[] ColorSprite = new Sprite[7];

    /// <summary>
    /// touchStartPos stays Vector3.zero until the first press, and GetDirection uses that to ignore
    /// a release with no recorded press.
    /// </summary>
    private Vector3 touchStartPos;
    private Vector3 touchEndPos;

    /// <summary>
    /// Static copy of NowLight taken in Start; isChange compares against it to tell whether the
    /// selection differs from when the screen opened.
    /// </summary>
    public static int OldMainType = -1;

    /// <summary>
    /// Zero-based page; every slot index is NowPage * 2 plus the slot number.
    /// </summary>
    private int NowPage;

    //光姫の情報格納クラス
    public class LightData
    {
        //光姫のNo
        public int No;

        //持っている色のリスト
        public List<int> ColorList = new List<int>();

        /// <summary>
        /// A null colour list keeps the empty list created by the field initializer.
        /// </summary>
        public LightData(int no = 0, List<int> color = null)
        {
            No = no;
            if (color != null) ColorList = color;
        }
    }

    /// <summary>
    /// 光姫選択
    /// </summary>
    public void UserLightChange(int lightId, int colorNo)
    {
        StartCoroutine(Common.SendData(new User_LightChange(lightId, colorNo),
                                       UserLightChangeRequest));
    }

    /// <summary>
    /// 光姫選択
    /// </summary>
    /// <param name="Request"></param>
    public void UserLightChangeRequest(string Request)
    {
        User_LightChange data = Newtonsoft.Json.JsonConvert.DeserializeObject<User_LightChange>(Request);

        // Only errors are checked; a successful response changes nothing here.
        if (data.ErrorCheck())
        {
            return;
        }
    }

    private void Start()
    {
        OldMainType = UserManager.userdata.NowLight;
    }

    private void Update()
    {
        Flick();
    }

    /// <summary>
    /// 閉じるボタン(メインに戻るかメニューに戻る)
    /// </summary>
    public void CloseButton()
    {
        switch (BackNo)
        {
            case 0:
                GameStateManager.Instance.StateChange(GameStateManager.eGameState.Menu);
                break;

            case 1:
                GameStateManager.Instance.StateChange(GameStateManager.eGameState.Main);
                break;
        }
    }

    /// <summary>
    /// 選択した光姫がセーブファイルのと異なっている場合
    /// </summary>
    /// <returns></returns>
    public bool isChange()
    {
        // Also sets SwarmManager.bLightModelChange when returning true; a false result leaves that
        // flag as it was.
        if (OldMainType != UserManager.userdata.NowLight)
        {
            SwarmManager.bLightModelChange = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 右矢印ボタン
    /// </summary>
    public void RightArrowButton()
    {
        // Example with 3 owned models: from page 0, page 1 starts at index 2, and 3 > 2, so it
        // loads. From page 1, page 2 would start at 4, which fails, so nothing happens and no
        // sound plays.
        int page = NowPage + 1;
        int index = page * 2;

        if (UserManager.userdata.GetHaveLightModelCnt > index)
        {
            StartCoroutine(Init(page));
            AudioManager.Instance.PlaySound_SE("SE_Page");
        }

        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// 左矢印ボタン
    /// </summary>
    public void LeftArrowButton()
    {
        int page = NowPage - 1;
        int index = page * 2;

        // index > -1 only fails when the page would go below zero.
        if (index > -1)
        {
            StartCoroutine(Init(page));
            AudioManager.Instance.PlaySound_SE("SE_Page");
        }

        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// 矢印のオンオフ設定
    /// </summary>
    private void ArrowActiveSet()
    {
        int startIndex = NowPage * 2;

        LeftArrow.SetActive(true);
        RightArrow.SetActive(true);

        // count - 1 <= startIndex + 1 means no model exists past this page. Example: 2 owned on
        // page 0 gives 1 <= 1, so both arrows hide. 3 owned on page 0 shows only the right arrow.
        // 3 owned on page 1 (start 2) hides the right arrow.
        if (startIndex == 0)
        {
            if (UserManager.userdata.GetHaveLightModelCnt - 1 <= startIndex + 1)
            {
                RightArrow.SetActive(false);
                LeftArrow.SetActive(false);
            }
            else
            {
                LeftArrow.SetActive(false);
            }
        }
        else if (UserManager.userdata.GetHaveLightModelCnt - 1 <= startIndex + 1)
        {
            RightArrow.SetActive(false);
        }
    }

    /// <summary>
    /// 光姫の色のボタン押下時実行
    /// </summary>
    /// <param name="data"></param>
    public void ColorSelectButton(string data)
    {
        // data is "slot colour" as built in Init. Example: "1 4" on page 2 gives index 2*2+1 = 5
        // and colour 4.
        string[] splitData = data.Split(' ');

        int num = int.Parse(splitData[0]);
        int color = int.Parse(splitData[1]);

        int index = NowPage * 2 + num;

        UserManager.userdata.NowLight = UserManager.userdata.GetHaveLightModelNoList[index];
        UserManager.userdata.NowLightColor = color;

        SelectCursorSet();
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// 光姫を選択する処理
    /// </summary>
    /// <param name="index"></param>
    public void MainSelectButton(int index)
    {
        // Resets the colour to 0; if the model's owned colours do not include 0, no colour button
        // matches and SelectCursorSet hides the cursor.
        UserManager.userdata.NowLight = index;
        UserManager.userdata.NowLightColor = 0;
        SelectCursorSet();
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// 光姫の色を変更する際に行う処理
    /// </summary>
    /// <param name="color"></param>
    /// <param name="rl"></param>
    /// <param name="obj"></param>
    private void ColorChange(int color, int rl, GameObject obj = null)
    {
        // Both branches reach the same Image for a slot's model: Init passes the new model, which
        // after the detach in Init is child 0 of Light_Pos[rl].
        if (obj)
        {
            obj.transform.GetChild(0).GetComponent<Image>().color = GameStatusData.LightColor[color];
        }
        else
        {
            Light_Pos[rl].transform.GetChild(0).GetChild(0).GetComponent<Image>().color = GameStatusData.LightColor[color];
        }
    }

    /// <summary>
    /// 選択状態のセットアップ処理
    /// </summary>
    private void SelectCursorSet()
    {
        // Set only when a colour button matching NowLightColor is found on the current page;
        // otherwise the cursor is hidden.
        bool selectflag = false;

        int index = NowPage * 2;

        for (int i = 0; i < 2; i++)
        {
            if (UserManager.userdata.GetHaveLightModelCnt > index + i)
            {
                int lightNo = UserManager.userdata.GetHaveLightModelNoList[index + i];

                if (lightNo == UserManager.userdata.NowLight)
                {
                    Select[i].SetActive(true);

                    for (int j = 0; j < UserManager.userdata.GetHaveLightColorCnt(lightNo); j++)
                    {
                        // Child j of Light_ColorList[i] lines up with colour list entry j because
                        // Init creates the buttons in that list's order.
                        if (UserManager.userdata.GetHaveLightColorNoList(lightNo)[j] == UserManager.userdata.NowLightColor)
                        {
                            SelectObj.transform.position = Light_ColorList[i].GetChild(j).position;
                            SelectObj.SetActive(true);
                            selectflag = true;
                            ColorChange(UserManager.userdata.NowLightColor, i);
                        }
                    }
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

        if (!selectflag)
        {
            SelectObj.SetActive(false);
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <returns></returns>
    public IEnumerator Init(int page)
    {
        NowPage = page;
        int StartIndex = NowPage * 2;

        // 子オブジェクトを破棄
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < Light_Pos[i].transform.childCount; j++)
            {
                // Destroy only takes effect later in the frame, so DetachChildren follows to empty
                // the parents at once. The new models and colour buttons then start at child 0,
                // which ColorChange and SelectCursorSet rely on.
                Destroy(Light_Pos[i].transform.GetChild(j).gameObject);
            }

            Light_Pos[i].transform.DetachChildren();

            for (int j = 0; j < Light_ColorList[i].transform.childCount; j++)
            {
                Destroy(Light_ColorList[i].transform.GetChild(j).gameObject);
            }

            Light_ColorList[i].transform.DetachChildren();
        }

        for (int i = 0; i < 2; i++)
        {
            bool selectflag = false;

            // 表示する位置に光姫がいる場合
            if (UserManager.userdata.GetHaveLightModelCnt > StartIndex + i)
            {
                int no = UserManager.userdata.GetHaveLightModelNoList[StartIndex + i];

                // 現在選択している光姫
                if (no == UserManager.userdata.NowLight)
                {
                    selectflag = true;
                }

                // 光姫モデルをインスタンス化(生成)して格納
                GameObject light = Instantiate(Resources.Load<GameObject>("LightModel/" + CSVLoad.CSVData["LightModel"].GetNoData(no)[4]), Light_Pos[i].transform);

                // no is declared inside the loop, so each listener captures its own model number.
                light.GetComponent<ButtonSystem>().Event.AddListener(() => MainSelectButton(no));

                int color = 0;

                // Only the selected model shows its chosen colour; the others are drawn with
                // colour 0.
                if (selectflag)
                {
                    color = UserManager.userdata.NowLightColor;
                }

                // 配置する光姫の色を変更
                ColorChange(color, i, light);

                for (int j = 0; j < UserManager.userdata.GetHaveLightColorCnt(no); j++)
                {
                    GameObject Color = Instantiate(ColorObj, Light_ColorList[i].transform);
                    int col = UserManager.userdata.GetHaveLightColorNoList(no)[j];

                    Color.GetComponent<Image>().sprite = ColorSprite[col];

                    Color.SetActive(true);

                    // A string made in each iteration, like "0 2" (slot, colour), that
                    // ColorSelectButton splits back apart.
                    string data = i.ToString() + " " + col.ToString();

                    Color.GetComponent<ButtonSystem>().Event.AddListener(() => ColorSelectButton(data));
                }

                // 光姫の名前を変更
                Light_Name[i].LocalizeTextSet(CSVLoad.CSVData["LightModel"].GetNoData(no)[1]);
            }
            else
            {
                // An empty slot on the last page gets a blank name; its Select marker is switched
                // off in SelectCursorSet.
                Light_Name[i].text = string.Empty;
            }
        }

        // Waits one frame after building the page before the new colour buttons' positions are
        // read for the cursor.
        yield return null;

        // カーソルセットアップ
        SelectCursorSet();

        ArrowActiveSet();

        // Example: 3 owned on page 0 gives "1/" plus Ceil(1.5), which is "1/2".
        Page.text = (NowPage + 1).ToString() + '/' + Mathf.Ceil(UserManager.userdata.GetHaveLightModelCnt / 2f).ToString();
    }

    private void Flick()
    {
        // Records the press and release positions of mouse button 0; this runs every frame from
        // Update.
        if (Input.GetMouseButtonDown(0))
        {
            touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
        }

        if (Input.GetMouseButtonUp(0))
        {
            touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
            GetDirection();
        }
    }

    private void GetDirection()
    {
        if (touchStartPos == Vector3.zero) return;

        float directionX = touchEndPos.x - touchStartPos.x;
        float directionY = touchEndPos.y - touchStartPos.y;

        string direction = string.Empty;

        // Xのフリックが30ピクセルを超えていればフリック判定とする
        if (Mathf.Abs(directionY) < Mathf.Abs(directionX))
        {
            if (directionX > 30)
            {
                //右フリック
                direction = "right";
            }
            else if (directionX < -30)
            {
                //左フリック
                direction = "left";
            }
        }
        else if (Mathf.Abs(directionX) < Mathf.Abs(directionY))
        {
            if (directionY > 30)
            {
                //上フリック
                direction = "up";
            }
            else if (directionY < -30)
            {
                //下フリック
                direction = "down";
            }
        }
        else
        {
            // タッチ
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

            // A right flick goes to the previous page and a left flick to the next one; up and
            // down only log.
            case "right":
                Debug.Log("右フリック");
                LeftArrowButton();
                break;

            case "left":
                Debug.Log("左フリック");
                RightArrowButton();
                break;

            case "touch":
                break;

            default:
                break;
        }
    }
}
