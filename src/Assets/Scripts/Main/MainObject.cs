/*
 * Drives one light model: its tint, face sprite, idle motions and fever visuals. Init colours the
 * gradation and light effect, resets fever visuals and starts a coroutine that plays random idle
 * motions. FeverEffectOn and FeverEffectOff toggle the enlarged glow, the fever children and the
 * music pitch. FaceEffect shows a reaction face and motion, and a counter keeps isFaceEffect true
 * until the last of any overlapping reactions ends. Many setters check each renderer or image
 * first, so a model may carry sprite renderers, UI images or both.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MainObject : MonoBehaviour {

    public SpriteRenderer MainSpriteRenderer;
    public SpriteRenderer GradationSpriteRenderer;
    public SpriteRenderer FaceSpriteRenderer;
    public Image GradationImage;
    public Image FaceImage;
    public SpriteRenderer LightEffect;
    public MotionSetting MainMotion;

    public GameObject ModelMain;

    public List<Sprite> FaceList = new List<Sprite>();

    [HideInInspector]
    public bool isFaceEffect;
    [HideInInspector]
    public int NowFaceNo;
    [HideInInspector]
    public int MyLightNo;

    /// <summary>
    /// Every MotionSetting on ModelMain, filled by Init. The idle loop picks from this list and
    /// FaceEffect stops all of them.
    /// </summary>
    private List<MotionSetting> WaitMotion = new List<MotionSetting>();

    public GameObject FeverObj;

    // Use this for initialization
    void Start () {
        
    }

    /// <summary>
    /// Number of face reactions still running. Each FaceEffect adds one, and each delayed
    /// FaceEffectEnd removes one.
    /// </summary>
    private int FaceEffectCnt=0;

    private IEnumerator waitMotionCor = null;

    private IEnumerator WaitMotionCor()
    {
        
        while (true)
        {
            // Integer Random.Range excludes its maximum, so each idle gap is 3 to 7 whole seconds.
            yield return new WaitForSeconds(Random.Range(3, 8));

            // Skips the idle motion while the main motion is playing, so a reaction is not
            // overridden.
            if (!MainMotion.isPlay_Pos)
            {
                WaitMotion[Random.Range(0, WaitMotion.Count)].StartMove();
            }
        }
    }

    // Update is called once per frame
    void Update () {
        
	}

    public void FeverEffectOn()
    {
        Main_UI.bFeverUpdate = true;
        // Fever enlarges the glow to 10; FeverEffectOff sets it back to 6.
        LightEffect.transform.localScale = new Vector3(10, 10, 1);
        var col = LightEffect.color;
        // Alpha 0.65 applies only to the copy given to the fever children; LightEffect keeps its
        // own colour.
        col.a = 0.65f;

        for (int i = 0; i < FeverObj.transform.childCount; i++)
        {
            var child = FeverObj.transform.GetChild(i);
            if (child.GetComponent<SpriteRenderer>())
            {
                child.GetComponent<SpriteRenderer>().color = col;
            }
        }

        FeverObj.SetActive(true);

        // The music plays faster during fever and goes back to normal pitch in FeverEffectOff.
        SingletonMonoBehaviour<AudioManager>.Instance.BGMPitchChange(1.2f);
    }

    public void FeverEffectOff()
    {
        LightEffect.transform.localScale = new Vector3(6, 6, 1);
        FeverObj.SetActive(false);

        SingletonMonoBehaviour<AudioManager>.Instance.BGMPitchChange(1f);

        Main_UI.bFeverUpdate = true;
    }

    public void FaceChange(int no)
    {
        if (FaceSpriteRenderer) { 
            FaceSpriteRenderer.sprite = FaceList[no];
            // White clears any earlier tint so the face sprite shows in its own colours.
            FaceSpriteRenderer.color = Color.white;
        }

        if (FaceImage) {
            FaceImage.sprite = FaceList[no];
            FaceImage.color = Color.white;
        }

        NowFaceNo = no;
    }

    public void FaceEffect()
    {
        // ターゲットになったことを知らせるビックリ、照れ表情
        int[] FaceList = { 3, 5 };

        isFaceEffect = true;

        // Random.Range(0, 2) gives index 0 or 1, so the face is always 3 or 5.
        FaceChange(FaceList[Random.Range(0, FaceList.Length)]);

        for (int i = 0; i < WaitMotion.Count; i++)
        {
            WaitMotion[i].StopMove();
        }

        MainMotion.StartMove();
        FaceEffectCnt++;

        // Calls one second apart end at 2.5 s and 3.5 s. The counter keeps isFaceEffect true until
        // the second one.
        Invoke("FaceEffectEnd", 2.5f);

        ButtonSystem.ButtonEventEnd();
    }

    private void FaceEffectEnd()
    {
        FaceEffectCnt--;

        if (FaceEffectCnt <= 0)
        {
            isFaceEffect = false;
        }
    }

    public void LightOff()
    {
        if (GradationSpriteRenderer)
        {
            GradationSpriteRenderer.color = Color.white;
        }
        if (GradationImage)
        {
            GradationImage.color = Color.white;
        }

        if (LightEffect)
        {
            LightEffect.gameObject.SetActive(false);
        }
    }

    public void Init(int color)
    {
        if (GradationSpriteRenderer)
        {
            GradationSpriteRenderer.color = GameStatusData.LightColor[color];
        }
        if (GradationImage)
        {
            GradationImage.color = GameStatusData.LightColor[color];
        }
        if (LightEffect)
        {
            LightEffect.GetComponent<MotionSetting>().StopMove();
            var col = GameStatusData.LightColor[color];
            // Keeps the chosen colour's RGB with a fixed partial alpha for the glow.
            col = new Color(col.r, col.g, col.b, 0.43137254901960784313725490196078f);
            LightEffect.color = col;
            LightEffect.GetComponent<MotionSetting>().StartMove();

            // Each new model starts in the non-fever state. Main turns fever on again later if
            // needed.
            FeverEffectOff();

            LightEffect.gameObject.SetActive(true);
        }

        if (ModelMain)
        {
            var ModelMotions = ModelMain.GetComponents<MotionSetting>();

            // Cleared first so repeated Init calls do not add the same motions twice.
            WaitMotion.Clear();

            for (int i = 0; i < ModelMotions.Length; i++)
            {
                WaitMotion.Add(ModelMotions[i]);
            }

            // ランダム動作ＳＴＡＲＴ
            if (WaitMotion.Count > 0)
            {
                // 既に動いてたらストップ
                if (waitMotionCor != null)
                {
                    // Stops any earlier loop first, so only one idle loop runs on this object.
                    StopCoroutine(waitMotionCor);
                    waitMotionCor = null;
                }

                waitMotionCor = WaitMotionCor();
                StartCoroutine(waitMotionCor);
            }
        }
    }
}
