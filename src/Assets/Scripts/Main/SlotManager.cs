/*
 * Runs a three-reel slot mini-game. Start records each reel's children with their numeric names as
 * ids and starts one scrolling coroutine per reel right away. Each coroutine moves its reel down
 * at its own speed until SlotStopButton flags it, then settles on the symbol entering from above
 * and records that symbol's id. A shared counter lets the last reel to stop show the result one
 * second later, paying the SlotCoin entry for a triple or entry 0 otherwise. SlotEnd plays the
 * coin effect with that payout and destroys the whole object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections;

public class SlotManager : MonoBehaviour {
    /// <summary>
    /// Reel speeds in local units per second, for the left, center and right reels.
    /// </summary>
    private const float SLOT0_SPEED = 1500;
    private const float SLOT1_SPEED = 1200;
    private const float SLOT2_SPEED = 2000;

    /// <summary>
    /// The number of symbol boundaries a reel still crosses after its stop press; with 1 it settles
    /// at the first boundary.
    /// </summary>
    private const int SLOT_LAG = 1;

    public GameObject LeftSlot;
    public GameObject CenterSlot;
    public GameObject RightSlot;

    public GameObject ResultObj;
    public Text ResultText;

    public GameObject StartObj;

    private float[] SlotSpeed = { SLOT0_SPEED, SLOT1_SPEED, SLOT2_SPEED };

    /// <summary>
    /// For each reel, SlotList and SlotID hold each child and its parsed id at the same index, in
    /// child order.
    /// </summary>
    List<GameObject>[] SlotList = {new List<GameObject>(),
        new List<GameObject>(), new List<GameObject>() };

    List<int>[] SlotID = { new List<int>(), new List<int>(), new List<int>() };
    
    private bool[] SlotStop = new bool[3];

    /// <summary>
    /// Counts reels that have settled; the coroutine that brings it to 3 shows the result.
    /// </summary>
    private int nStopCnt;

    /// <summary>
    /// Stays -1 until that reel settles.
    /// </summary>
    private int[] ResultSlotID = { -1, -1, -1 };

    private int GetCoinNum = 0;

    /// <summary>
    /// True from Start until SlotEnd; other code reads it through GetisSlot.
    /// </summary>
    private bool isSlot = true;

    // Use this for initialization
    void Start () {

        isSlot = true;

        // 検索
        // 左
        {
            for (int i = 0; i < LeftSlot.transform.childCount; i++)
            {
                var obj = LeftSlot.transform.GetChild(i).gameObject;

                // int.Parse throws on a child name that isn't an integer, so every reel child must
                // be named with its id.
                var id = int.Parse(obj.name);

                SlotList[0].Add(obj);
                SlotID[0].Add(id);
            }
            
        }

        // 中央
        {
            for (int i = 0; i < CenterSlot.transform.childCount; i++)
            {
                var obj = CenterSlot.transform.GetChild(i).gameObject;

                var id = int.Parse(obj.name);

                SlotList[1].Add(obj);
                SlotID[1].Add(id);
            }
        }

        // 右
        {
            for (int i = 0; i < RightSlot.transform.childCount; i++)
            {
                var obj = RightSlot.transform.GetChild(i).gameObject;

                var id = int.Parse(obj.name);

                SlotList[2].Add(obj);
                SlotID[2].Add(id);
            }
        }
        
        nStopCnt = 0;

        // The reels spin as soon as the object starts; SlotStart only hides the start overlay.
        StartCoroutine(SlotScroll(0));
        StartCoroutine(SlotScroll(1));
        StartCoroutine(SlotScroll(2));

        StartObj.SetActive(true);
    }

    public void SlotStart()
    {
        StartObj.SetActive(false);

        ButtonSystem.ButtonEventEnd();
    }

    public bool GetisSlot()
    {
        return isSlot;
    }

    // Update is called once per frame
    void Update () {
    }

    public void SlotStopButton(int no)
    {
        // Only sets the flag; the reel keeps moving to its next symbol boundary. Extra presses
        // change nothing, because lag counts down only on a crossing and nStopCnt rises once per
        // coroutine.
        SlotStop[no] = true;
        ButtonSystem.ButtonEventEnd();
    }

    private void Result()
    {
        string result = string.Empty;
        
        if (ResultSlotID[0] == ResultSlotID[1] &&
            ResultSlotID[1] == ResultSlotID[2])
        {
            // A triple pays the SlotCoin entry indexed by the symbol id, so every id must be a
            // valid index. Any mismatch pays entry 0, which is also what a triple of id 0 pays.
            GetCoinNum = GameStatusData.SlotCoin[(ResultSlotID[0])];
            result += string.Format("<color=orange>{0}</color>", "おめでとう！".localize());
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_GameClear");
        }
        else
        {
            GetCoinNum = GameStatusData.SlotCoin[0];
            result += string.Format("<color=blue>{0}</color>", "残念…".localize());
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_GameLose");
        }

        result += "\n";

        // The localized text is the format string, with GetCoinNum as {0}; a translation without
        // {0} shows no amount.
        result += string.Format("<color=black>{0}</color>", string.Format("コインGET！".localize(), GetCoinNum));

        ResultText.LocalizeFontSet();
        ResultText.text = result;
        ResultObj.SetActive(true);
    }

    public void SlotEnd()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_CreatureTap");
        // The effect starts at this object's screen position and gets the payout set by Result.
        SingletonMonoBehaviour<CoinGetEffect>.Instance.GetEffectStart(RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position), GetCoinNum, true);
        isSlot = false;
        // Destroy is deferred to the end of the frame, so the lines after it still run.
        Destroy(this.gameObject);

        ButtonSystem.ButtonEventEnd();
    }

    IEnumerator SlotScroll(int no)
    {
        float speed = SlotSpeed[no];

        float _speed = speed;

        int Index = 0;
        int NextIndex = Index + 1;

        int lag = SLOT_LAG;

        SlotStop[no] = false;
        ResultSlotID[no] = -1;

        // Indexes 0 and 1 are used directly, so each reel needs at least two children. The current
        // symbol sits at y 0 and the next one sits above it at y 400.
        SlotList[no][Index].transform.localPosition = new Vector3(0, 0, 0);
        SlotList[no][NextIndex].transform.localPosition = new Vector3(0, 400, 0);

        while (true)
        {
            if (SlotStop[no])
            {
                // With SLOT_LAG at 1, lag is still 1 whenever this runs, so the divisor falls back
                // to 1 and the reel keeps full speed until it settles.
                speed = _speed / ((1 - lag) == 0 ? 1 : (1 - lag));
            }

            SlotList[no][Index].transform.localPosition -= new Vector3(0, speed, 0) * Time.deltaTime;
            SlotList[no][NextIndex].transform.localPosition -= new Vector3(0, speed, 0) * Time.deltaTime;

            // A boundary is reached once the current symbol has moved a full 400 down and the next
            // one has reached y 0.
            if (SlotList[no][Index].transform.localPosition.y <= -400)
            {
                if (SlotStop[no])
                {
                    lag--;
                }

                // Example: reel 0 shows child 2 with child 3 coming in when stop is pressed. When
                // child 2 reaches -400, lag drops to 0, child 3 is snapped to y 0, and its id
                // becomes the result.
                if (lag <= 0)
                {
                    SlotList[no][Index].transform.localPosition = new Vector3(0, -400, 0);
                    SlotList[no][NextIndex].transform.localPosition = new Vector3(0, 0, 0);

                    ResultSlotID[no] = SlotID[no][NextIndex];

                    break;
                }

                // Otherwise the reel advances: the passed symbol is hidden and the indexes step
                // on, with NextIndex wrapping to 0 after the last child. The pair is then reset to
                // 0 and 400, which drops any overshoot past -400.
                SlotList[no][Index].SetActive(false);

                Index = NextIndex;
                NextIndex = Index + 1;

                if (NextIndex >= SlotList[no].Count)
                {
                    NextIndex = 0;
                }

                SlotList[no][Index].transform.localPosition = new Vector3(0, 0, 0);
                SlotList[no][NextIndex].transform.localPosition = new Vector3(0, 400, 0);

                SlotList[no][NextIndex].SetActive(true);
            }

            yield return null;
        }

        nStopCnt++;

        // Only the third reel to settle waits one second and then shows the result.
        if (nStopCnt >= 3)
        {
            yield return new WaitForSeconds(1f);
            Result();
        }
    }
}
