/*
 * Shows the released light models two at a time as a paged picture book, filling slot 0 and slot 1
 * from the release list, the user's owned models and the "LightModel" CSV table. Init(page) is
 * where a page gets rebuilt: it clears old model instances, fills texts and color swatches, spawns
 * a main and a second model for owned entries, then updates the arrows and page labels. The arrow
 * buttons and horizontal mouse swipes, which Update detects, change the page by starting Init. The
 * color buttons and the swap button act on the LightObj and SecondLightObj instances that Init
 * stored, so they only have an effect after a page has been built.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class LightPicture_UI : MonoBehaviour
{
    public Text Page1;
    public Text Page2;
    [Space(10)]
    public GameObject RightArrow;
    public GameObject LeftArrow;
    /// <summary>
    /// Zero-based page index; page n covers release-list positions n*2 and n*2+1.
    /// </summary>
    private int NowPage;

    [Space(20)]
    //2つずつ表示
    //左右2つセット
    public GameObject[] LightParent = new GameObject[2];
    public GameObject[] Light_Pos = new GameObject[2];
    public GameObject[] SecondLight_Pos = new GameObject[2];
    public Text[] Light_Name = new Text[2];
    public Text[] No = new Text[2];
    public Transform[] Light_ColorList = new Transform[2];
    public Text[] PowerText = new Text[2];
    public Text[] BatteryText = new Text[2];
    public Sprite[] ColorSprite = new Sprite[8];

    /// <summary>
    /// Per slot, the model Init spawned under Light_Pos; SecondLightObj holds its partner spawned
    /// under SecondLight_Pos.
    /// </summary>
    private MainObject[] LightObj = new MainObject[2];
    private MainObject[] SecondLightObj = new MainObject[2];
    /// <summary>
    /// True while a slot's LightObj sits under Light_Pos; SecondLightButtons flips it and Init
    /// resets it to true.
    /// </summary>
    private bool[] isMain = { true, true };

    public class LightData
    {
        public int No;
        public List<int> ColorList = new List<int>();
        /// <summary>
        /// When color is null the default empty list is kept, so ColorList starts non-null either
        /// way.
        /// </summary>
        public LightData(int no = 0,List<int> color = null)
        {
            No = no;
            if (color!=null)
            {
                ColorList = color;
            }
        }
    }

    public void RightArrowButton()
    {
        // Advances only if the next page has at least one entry: with 3 released models on page 0,
        // index is 2 and 3 > 2, so page 1 is built showing the third.
        int page = NowPage + 1;
        int index = page * 2;
        if (GameStatusData.ReleaseLightModel.Count > index)
        {
            StartCoroutine(Init(page));
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_Page");
        }
        // Called on every path, whether or not the page changed.
        ButtonSystem.ButtonEventEnd();
    }
    public void LeftArrowButton()
    {
        int page = NowPage - 1;
        int index = page * 2;
        // Same as page >= 0, so page 0 cannot go back further.
        if (-1< index)
        {
            StartCoroutine(Init(page));
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_Page");
        }
        ButtonSystem.ButtonEventEnd();
    }

    private void ArrowActiveSet()
    {
        var StartIndex = NowPage * 2;
        LeftArrow.SetActive(true);
        RightArrow.SetActive(true);

        if (StartIndex == 0)
        {
            LeftArrow.SetActive(false);
        }
        // Hides when nothing lies past this page's two slots, e.g. 4 released models on page 1
        // gives 4 <= 4.
        if (GameStatusData.ReleaseLightModel.Count <= (StartIndex + 2))
        {
            RightArrow.SetActive(false);
        }
    }

    public void ColorSelectButton(string data)
    {
        // Expects "slot color" separated by a space, e.g. "1 3" picks color 3 for slot 1;
        // int.Parse throws on anything that is not a number.
        string[] param = data.Split(' ');
        int index = int.Parse(param[0]);
        int colorNo = int.Parse(param[1]);

        var lightNo = 0;
        var flag = false;
        // The implicit bool test on LightObj is false for null and for a model destroyed by a page
        // change, so such a slot never matches and the color is left unchanged.
        for (int i = 0; i < UserManager.userdata.GetHaveLightModelCnt; i++)
        {
            //該当Noを探す
            if (LightObj[index] && UserManager.userdata.GetHaveLightModelNoList[i] == LightObj[index].MyLightNo)
            {
                lightNo = UserManager.userdata.GetHaveLightModelNoList[i];
                flag = true;
                break;
            }
        }

        //その子機体のNoで見つからなかった場合は飛ばす
        if (flag)
        {
            //持っている色の場合選択画面に切り替える
            if (UserManager.userdata.GetHaveLightColorNoList(lightNo).Contains(colorNo))
            {
                // Main and second model get the same color, so whichever one is in front after a
                // swap shows the choice.
                LightObj[index].Init(colorNo);
                SecondLightObj[index].Init(colorNo);
            }
        }

        ButtonSystem.ButtonEventEnd();
        return;
    }

    //ファークトの２つをそれぞれのパーツを入れ替える
    public void SecondLightButtons(int index)
    {
        // Unity's == null also treats a destroyed model as null, so a slot without live models
        // only ends the button event.
        if (LightObj[index] == null)
        {
            ButtonSystem.ButtonEventEnd();
            return;
        }

        if (isMain[index])
        {
            // SetParent with worldPositionStays false keeps local values, and zeroing
            // localPosition then centres each model on its new anchor.
            LightObj[index].transform.SetParent(SecondLight_Pos[index].transform, false);
            LightObj[index].transform.localPosition = Vector3.zero;
            SecondLightObj[index].transform.SetParent(Light_Pos[index].transform, false);
            SecondLightObj[index].transform.localPosition = Vector3.zero;
        }
        else
        {
            LightObj[index].transform.SetParent(Light_Pos[index].transform, false);
            LightObj[index].transform.localPosition = Vector3.zero;
            SecondLightObj[index].transform.SetParent(SecondLight_Pos[index].transform, false);
            SecondLightObj[index].transform.localPosition = Vector3.zero;
        }

        isMain[index] = !isMain[index];

        ButtonSystem.ButtonEventEnd();
    }

    public IEnumerator Init(int page)
    {
        // StartIndex is the release-list position of slot 0; model numbers themselves start at 1
        // (LightIndex).
        NowPage = page;
        int StartIndex = NowPage * 2;

        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < Light_Pos[i].transform.childCount; j++)
            {
                // Destroy is deferred to the end of the frame, so childCount does not shrink
                // inside this loop; DetachChildren then removes the children from the anchors at
                // once, before the new models are added.
                Destroy(Light_Pos[i].transform.GetChild(j).gameObject);
            }
            Light_Pos[i].transform.DetachChildren();

            for (int j = 0; j < SecondLight_Pos[i].transform.childCount; j++)
            {
                Destroy(SecondLight_Pos[i].transform.GetChild(j).gameObject);
            }
            SecondLight_Pos[i].transform.DetachChildren();
        }

        CSVLoad CSV = CSVLoad.CSVData["LightModel"];

        for (int i = 0; i < 2; i++)
        {
            // Model numbers are one-based, so page 1 slot 0 looks up model 3.
            int LightIndex = StartIndex + 1 + i;

            //表示する数が数どまでだったら
            if (GameStatusData.ReleaseLightModel.Count > StartIndex + i && GameStatusData.ReleaseLightModel.Contains(LightIndex))
            {
                // Fields used: 0 is the number, 1 the name key for localization, 4 and 5 the
                // prefab names of the main and second model under Resources/LightModel.
                string[] param = CSV.GetNoData(LightIndex);

                var flag = false;//その機体を持っているか
                // Stays 0 when the model is not owned.
                var lightNo = 0;

                for (int j = 0; j < UserManager.userdata.GetHaveLightModelCnt; j++)
                {
                    //該当Noを探す
                    if (UserManager.userdata.GetHaveLightModelNoList[j] == LightIndex)
                    {
                        lightNo = UserManager.userdata.GetHaveLightModelNoList[j];
                        flag = true;
                        break;
                    }
                }

                Light_Name[i].LocalizeTextSet(param[1]);
                // Pads to three digits, e.g. "7" shows as "No.007".
                No[i].text = "No."+int.Parse(param[0]).ToString("000");

                // Stored values are shown plus one, so a stored 0 reads "1/ 5" and "1/13".
                PowerText[i].text = (UserManager.userdata.GetHaveLightPower(lightNo) + 1) + "/ 5";
                BatteryText[i].text = (UserManager.userdata.GetHaveLightBattery(lightNo) + 1) + "/13";

                if (flag)
                {
                    // Each swatch's child index j is a color number; owned colors get their own
                    // sprite and the others get ColorSprite[7].
                    for (int j = 0; j < Light_ColorList[i].childCount; j++)
                    {
                        if (UserManager.userdata.GetHaveLightColorNoList(lightNo).Contains(j))
                        {
                            Light_ColorList[i].GetChild(j).GetComponent<Image>().sprite = ColorSprite[j];
                        }
                        else
                        {
                            Light_ColorList[i].GetChild(j).GetComponent<Image>().sprite = ColorSprite[7];
                        }
                    }
                }
                else
                {
                    for (int j = 0; j <Light_ColorList[i].childCount; j++)
                    {
                        // For an unowned model only color 0 gets its own sprite; the rest use
                        // ColorSprite[7].
                        if (j == 0)
                        {
                            Light_ColorList[i].GetChild(j).GetComponent<Image>().sprite = ColorSprite[0];
                        }
                        else
                        {
                            Light_ColorList[i].GetChild(j).GetComponent<Image>().sprite = ColorSprite[7];
                        }
                    }
                }

                LightParent[i].SetActive(true);

                // Unowned entries keep their info and swatches but spawn no models, and
                // LightObj[i] is not reassigned.
                if (!flag)
                {
                    continue;
                }

                //本体を取得
                GameObject Obj = Instantiate(Resources.Load<GameObject>("LightModel/" + param[4]), Light_Pos[i].transform);
                LightObj[i] = Obj.GetComponent<MainObject>();
                // A fresh pair always starts with the main model in front.
                isMain[i] = true;
                LightObj[i].MyLightNo = LightIndex;
                LightObj[i].Init(0);
                LightObj[i].FaceChange(0);

                var button = Obj.GetComponent<ButtonSystem>();
                button.ButtonSEType = ButtonSystem.eButtonSE.SE_Jump;
                button.Event.RemoveAllListeners();
                // Tapping the main model plays its face effect; Update returns its face to 0 once
                // the effect ends.
                button.Event.AddListener(delegate { Obj.GetComponent<MainObject>().FaceEffect(); });

                GameObject SecondObj = Instantiate(Resources.Load<GameObject>("LightModel/" + param[5]), SecondLight_Pos[i].transform);
                SecondLightObj[i] = SecondObj.GetComponent<MainObject>();
                SecondLightObj[i].MyLightNo = LightIndex;
                SecondLightObj[i].Init(0);
            }
            else
            {
                LightParent[i].SetActive(false);
            }
        }

        ArrowActiveSet();

        // Rounds the total up to an even count: 3 released models give ceil(1.5)*2 = 4, so page 0
        // reads "1/4" and "2/4".
        float maxPage = (Mathf.Ceil(GameStatusData.ReleaseLightModel.Count / 2f)) * 2;

        Page1.text = ((NowPage + 1) * 2 - 1).ToString() + "/" + maxPage;
        Page2.text = ((NowPage + 1) * 2 ).ToString() + "/" + maxPage;

        // Everything above runs at once when StartCoroutine is called; the coroutine then finishes
        // after a single one-frame yield.
        yield return null;
    }

    void Start()
    {
    }

    void Update()
    {
        Flick();

        // Once a tapped model's face effect has finished, its face is put back to 0; only the main
        // models are checked.
        if (LightObj[0] && LightObj[0].isFaceEffect == false && LightObj[0].NowFaceNo != 0)
        {
            LightObj[0].FaceChange(0);
        }
        if (LightObj[1] && LightObj[1].isFaceEffect == false && LightObj[1].NowFaceNo != 0)
        {
            LightObj[1].FaceChange(0);
        }
    }

    /// <summary>
    /// Screen positions of the last press and release of the left mouse button; touchStartPos stays
    /// zero until the first press.
    /// </summary>
    private Vector3 touchStartPos = Vector3.zero;
    private Vector3 touchEndPos = Vector3.zero;
    void Flick()
    {
        //--------スワイプ開始--------//
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
        }
        //--------スワイプ終了--------//
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
            // Direction is judged only on release, against the most recent press.
            GetDirection();
        }
    }
    void GetDirection()
    {
        // Skips when no press has been recorded; a press exactly at the screen origin is skipped
        // the same way.
        if (touchStartPos == Vector3.zero)
        {
            return;
        }

        float directionX = touchEndPos.x - touchStartPos.x;
        float directionY = touchEndPos.y - touchStartPos.y;
        string direction = string.Empty;

        // X軸、Y軸の移動量の絶対値が大きい方のみをチェック
        if (Mathf.Abs(directionY) < Mathf.Abs(directionX))
        {
            // X軸の移動量を元に左右判定
            // 30ピクセル以上移動したら処理実行
            if (30 < directionX)
            {
                direction = "right";
            }
            else if (-30 > directionX)
            {
                direction = "left";
            }
        }
        else if (Mathf.Abs(directionX) < Mathf.Abs(directionY))
        {
            // Y軸の移動量を元に上下判定
            // 30ピクセル以上移動したら処理実行
            if (30 < directionY)
            {
                direction = "up";
            }
            else if (-30 > directionY)
            {
                direction = "down";
            }
        }
        else
        {
            //どっちの値も一緒だったら
            direction = "touch";
        }


        // Swiping right goes back a page and swiping left goes forward, through the arrow handlers
        // and their bounds checks; up, down and a tap only log.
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
