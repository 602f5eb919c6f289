/*
 * Runs the main scene's slow day/night light cycle and its timed fever mode, and builds the light
 * model and background. Update advances the cycle and pushes it into the brightness material's
 * "_Radius", then counts fever time down and keeps the model's fever effect in step.
 * FeverTimeStart begins a fever and records when it started. Pause and Resume save the cycle and
 * fever time and restore them after the app was away.
 */
using System.Collections;
using UnityEngine;

public class Main : MonoBehaviour
{
    /// <summary>
    /// Seconds in one half of the brightness cycle: 6 × 3600 = 21600. A full rise-and-fall loop
    /// therefore takes twelve hours.
    /// </summary>
    public const int FLOW_OF_TIME = 6 * (60 * 60);

    public SwarmManager swarmManager;
    public SpriteRenderer BG;
    public SpriteRenderer BrightnessMat;
    public GameObject WaterEffect;
    [HideInInspector] public MainObject mainObject;
    public bool isHomeActive = false;

    /// <summary>
    /// Seconds into the current half-cycle. It runs from 0 up to FLOW_OF_TIME and is reset at each
    /// flip.
    /// </summary>
    private float fFlowOfTime;
    /// <summary>
    /// Direction of the current half-cycle: true while the radius goes from 0.7 toward 1.4, false
    /// while it goes back.
    /// </summary>
    private bool bBrightness;
    private bool bMainObjInstance = false;

    /// <summary>
    /// Remaining fever seconds; any value above zero counts as fever.
    /// </summary>
    private float fFeverTime = 0;

    void Start()
    {

    }

    void Update()
    {
        fFlowOfTime += Time.deltaTime;

        // At the end of a half-cycle the direction flips and the timer restarts, so the radius
        // swings back and forth.
        if (fFlowOfTime >= FLOW_OF_TIME)
        {
            bBrightness = !bBrightness;
            fFlowOfTime = 0;
        }

        if (bBrightness)
        {
            BrightnessMat.material.SetFloat("_Radius", Curve.Bezier3(0.7f, 0.7f, 1.4f, 1.4f, (fFlowOfTime / FLOW_OF_TIME)));

        }
        else
        {
            BrightnessMat.material.SetFloat("_Radius", Curve.Bezier3(1.4f, 1.4f, 0.7f, 0.7f, (fFlowOfTime / FLOW_OF_TIME)));
        }

        if (fFeverTime > 0)
        {
            // Turns the effect back on mid-fever, for example after the light model was rebuilt.
            // This needs home active and battery time left. Once FeverObj is active, the check
            // stops firing.
            if (mainObject && !mainObject.FeverObj.activeSelf && isHomeActive && swarmManager.batteryManager.GetBatteryTime() > 0)
            {
                mainObject.FeverEffectOn();
            }

            fFeverTime -= Time.deltaTime;
        }
        else
        {
            if (mainObject)
            {
                // FeverEnd deactivates FeverObj, so this runs once per fever, not every frame.
                if (mainObject.FeverObj.activeSelf)
                {
                    FeverEnd();
                }
            }
        }
    }

    private void FeverEnd()
    {
        fFeverTime = 0;

        if (mainObject)
        {
            mainObject.FeverEffectOff();
        }

        UserManager.CoinUp(0, true);
    }

    public bool GetFever()
    {
        return fFeverTime > 0 ? true:false;
    }

    public float GetFeverTime()
    {
        return fFeverTime;
    }

    public IEnumerator FeverTimeStart()
    {
        // Waits for any connection in progress to finish. If it was cancelled, no fever starts and
        // nothing is saved.
        yield return new WaitWhile(() => ConnectingManager.connectingManager.isConnecting());

        if (ConnectingManager.ConnectingCancel)
        {
            yield break;
        }

        fFeverTime = GameStatusData.FeverTime;

        mainObject.FeverEffectOn();
        swarmManager.SwarmControllerStart();

        // Start time stored as year, month, day, hour, minute and second, separated by spaces and
        // not zero-padded.
        var TimeData = System.DateTime.Now;
        var Now = "" + TimeData.Year.ToString() + " " + TimeData.Month.ToString() + " "
            + TimeData.Day.ToString() + " " + TimeData.Hour.ToString() + " "
            + TimeData.Minute.ToString() + " " + TimeData.Second.ToString();

        SaveData.GetInternalData().FeverWaitTime = Now;

        SaveData.Save();
    }

    public void BGSet()
    {
        BG.sprite = SingletonMonoBehaviour<AssetBundleManager>.Instance.BGSpriteGet(UserManager.userdata.NowBG);
        switch (UserManager.userdata.NowBG)
        {
            // Only backgrounds 6 and 7 show the water effect; every other one hides it.
            case 6:
                WaterEffect.SetActive(true);
                break;
            case 7:
                WaterEffect.SetActive(true);
                break;
            default:
                WaterEffect.SetActive(false);
                break;
        }
    }

    public void LightModelSet()
    {
        if (bMainObjInstance)
        {
            // Removes the previous model so only one light model exists under this object. On the
            // first call there is none to destroy.
            Destroy(mainObject.gameObject);
        }

        // ここでLightModel生成
        var loadobj = Instantiate(Resources.Load<GameObject>("LightModel/" + CSVLoad.CSVData["LightModel"].GetNoData(UserManager.userdata.NowLight)[2]), this.transform);

        mainObject = loadobj.GetComponent<MainObject>();

        // オブジェクトインスタンス生成完了
        bMainObjInstance = true;

        // Init needs mainObject already set, because it can call FeverEffectOff on the new model.
        mainObject.Init(UserManager.userdata.NowLightColor);
    }

    /// <summary>
    /// Linear check of whether the radius is past its midpoint 1.05. The *1000 and /1000 cancel, so
    /// value = 0.7 + 0.7·time/21600. time = -1 means use the current timer, and vec = -1 means use
    /// the current direction. Rising at 16200 s: 0.7 + 0.525 = 1.225, so true. Falling, the value
    /// is above 1.05 only before 10800 s.
    /// </summary>
    public bool GetNowFlowOfTime(float time = -1,int vec = -1)
    {
        if(time == -1)
        {
            time = fFlowOfTime;
        }

        if (vec == -1)
        {
            if (bBrightness)
            {
                var baseval =  0.7f + (time * 0.7f * 1000 / FLOW_OF_TIME / 1000f);

                if(baseval > 1.05f)
                {
                    return true;
                }
            }
            else
            {
                var baseval = 0.7f + (0.7f - time * 0.7f * 1000 / FLOW_OF_TIME / 1000f);
                if (baseval > 1.05f)
                {
                    return true;
                }
            }
        }
        else
        {
            // An explicit vec overrides bBrightness: Right is treated as the rising direction,
            // anything else as falling.
            if(vec == (int)Plant_Move.eMoveStat.Right)
            {
                var baseval = 0.7f + (time * 0.7f * 1000 / FLOW_OF_TIME / 1000f);

                if (baseval > 1.05f)
                {
                    return true;
                }
            }
            else
            {
                var baseval = 0.7f + (0.7f - time * 0.7f * 1000 / FLOW_OF_TIME / 1000f);
                if (baseval > 1.05f)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public float GetFlowOfTime()
    {
        return fFlowOfTime;
    }

    public bool GetBrightness()
    {
        return bBrightness;
    }

    public void Pause()
    {
        // Stores the exact state that Resume reads back.
        SaveData.GetInternalData().fFlowOfTime = fFlowOfTime;
        SaveData.GetInternalData().bFlowOfTimeVector = bBrightness;

        SaveData.GetInternalData().fFeverTime = fFeverTime;

        SaveData.Save();
    }

    public void Resume(double Sub, bool isNoon,int elapsedHour,int elapseMinutes, int elapsedSeconds)
    {
        var time = SaveData.GetInternalData().fFeverTime;

        // Away time comes off the saved fever. Saved 120 with Sub 45 leaves 75. Sub 200 clamps to
        // 0 and turns the effect off.
        time -= (float)Sub;

        if (time <= 0)
        {
            time = 0;
        }

        fFeverTime = time;
        Main_UI.bFeverUpdate = true;

        if (time <= 0)
        {
            if (mainObject)
            {
                mainObject.FeverEffectOff();
            }
        }

        // The cycle direction comes from the caller's noon flag, and the phase from
        // elapsedSeconds.
        bBrightness = isNoon;

        fFlowOfTime = elapsedSeconds;
    }
}
