/*
 * Plays a full-screen transition on a child Image named "Fade", animating either its color alpha
 * or its fill amount from a chosen edge or corner. Awake saves itself in the static instance and
 * looks up that image, so it must run before any transition. TransitionIn uncovers the screen,
 * taking the overlay from opaque or full to transparent or empty, and TransitionOut covers it the
 * other way. Both are coroutines that callers run with StartCoroutine; a duration of -1 falls back
 * to the inspector times. Each loop advances a 0–1 progress by frame time divided by the duration
 * and sets the end value after the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TransitionManager : MonoBehaviour
{
    /// <summary>
    /// Set by whichever instance ran Awake last.
    /// </summary>
    public static TransitionManager instance = null;

    /// <summary>
    /// Put on the overlay in Awake; it is the shape the fill modes reveal or hide.
    /// </summary>
    public Sprite TransitionImage;

    /// <summary>
    /// Fade animates alpha; every other value maps to a fill method and origin in ImageTypeCustom.
    /// </summary>
    public enum eTransitionType
    {
        Fade,
        Horizontal_Left,
        Horizontal_Right,
        Vertical_Bottom,
        Vertical_Top,
        Radial90_Bottom_Left,
        Radial90_Bottom_Right,
        Radial90_Top_Left,
        Radial90_Top_Right,
        Radial180_Bottom,
        Radial180_Top,
        Radial180_Left,
        Radial180_Right,
        Radial360_Bottom,
        Radial360_Top,
        Radial360_Left,
        Radial360_Right,
    }
    public eTransitionType TransitionInType;
    public eTransitionType TransitionOutType;

    /// <summary>
    /// Default durations in seconds, used when a coroutine gets -1.
    /// </summary>
    public float TransitionInTime = 1.0f;
    public float TransitionOutTime = 1.0f;

    private Image TransitionTarget;

    /// <summary>
    /// Its alpha is the overlay opacity when the screen is fully covered.
    /// </summary>
    public Color TransitionColor = Color.black;

    void Awake()
    {
        instance = this;
        // Requires a child named "Fade" with an Image component.
        TransitionTarget = transform.Find("Fade").GetComponent<Image>();
        TransitionTarget.sprite = TransitionImage;
    }

    public void TargetMomentIn()
    {

        // Makes the overlay fully transparent at once, keeping the transition color's RGB;
        // fillAmount is left as is.
        TransitionTarget.color = new Color(TransitionColor.r, TransitionColor.g, TransitionColor.b, 0);
    }

    /// <summary>
    /// Switches the image to Filled mode; Fade has no case, so for it the fill method and origin
    /// stay unchanged.
    /// </summary>
    void ImageTypeCustom(eTransitionType TransitionType)
    {
        TransitionTarget.type = Image.Type.Filled;
        switch (TransitionType)
        {
            case eTransitionType.Horizontal_Left:
                TransitionTarget.fillMethod = Image.FillMethod.Horizontal;
                TransitionTarget.fillOrigin = (int)(Image.OriginHorizontal.Left);
                break;
            case eTransitionType.Horizontal_Right:
                TransitionTarget.fillMethod = Image.FillMethod.Horizontal;
                TransitionTarget.fillOrigin = (int)(Image.OriginHorizontal.Right);
                break;
            case eTransitionType.Vertical_Bottom:
                TransitionTarget.fillMethod = Image.FillMethod.Vertical;
                TransitionTarget.fillOrigin = (int)(Image.OriginVertical.Bottom);
                break;
            case eTransitionType.Vertical_Top:
                TransitionTarget.fillMethod = Image.FillMethod.Vertical;
                TransitionTarget.fillOrigin = (int)(Image.OriginVertical.Top);
                break;
            case eTransitionType.Radial90_Bottom_Left:
                TransitionTarget.fillMethod = Image.FillMethod.Radial90;
                TransitionTarget.fillOrigin = (int)(Image.Origin90.BottomLeft);
                break;
            case eTransitionType.Radial90_Bottom_Right:
                TransitionTarget.fillMethod = Image.FillMethod.Radial90;
                TransitionTarget.fillOrigin = (int)(Image.Origin90.BottomRight);
                break;
            case eTransitionType.Radial90_Top_Left:
                TransitionTarget.fillMethod = Image.FillMethod.Radial90;
                TransitionTarget.fillOrigin = (int)(Image.Origin90.TopLeft);
                break;
            case eTransitionType.Radial90_Top_Right:
                TransitionTarget.fillMethod = Image.FillMethod.Radial90;
                TransitionTarget.fillOrigin = (int)(Image.Origin90.TopRight);
                break;
            case eTransitionType.Radial180_Bottom:
                TransitionTarget.fillMethod = Image.FillMethod.Radial180;
                TransitionTarget.fillOrigin = (int)(Image.Origin180.Bottom);
                break;
            case eTransitionType.Radial180_Left:
                TransitionTarget.fillMethod = Image.FillMethod.Radial180;
                TransitionTarget.fillOrigin = (int)(Image.Origin180.Left);
                break;
            case eTransitionType.Radial180_Right:
                TransitionTarget.fillMethod = Image.FillMethod.Radial180;
                TransitionTarget.fillOrigin = (int)(Image.Origin180.Right);
                break;
            case eTransitionType.Radial180_Top:
                TransitionTarget.fillMethod = Image.FillMethod.Radial180;
                TransitionTarget.fillOrigin = (int)(Image.Origin180.Top);
                break;
            case eTransitionType.Radial360_Bottom:
                TransitionTarget.fillMethod = Image.FillMethod.Radial360;
                TransitionTarget.fillOrigin = (int)(Image.Origin360.Bottom);
                break;
            case eTransitionType.Radial360_Left:
                TransitionTarget.fillMethod = Image.FillMethod.Radial360;
                TransitionTarget.fillOrigin = (int)(Image.Origin360.Left);
                break;
            case eTransitionType.Radial360_Right:
                TransitionTarget.fillMethod = Image.FillMethod.Radial360;
                TransitionTarget.fillOrigin = (int)(Image.Origin360.Right);
                break;
            case eTransitionType.Radial360_Top:
                TransitionTarget.fillMethod = Image.FillMethod.Radial360;
                TransitionTarget.fillOrigin = (int)(Image.Origin360.Top);
                break;
        }
    }

    public IEnumerator TransitionIn(float InTime = -1)
    {
        if (InTime == -1)
        {
            InTime = TransitionInTime;
        }

        float time = 0;

        switch (TransitionInType)
        {
            case eTransitionType.Fade:

                Color start = TransitionColor;
                TransitionTarget.color = start;
                Color end = new Color(TransitionColor.r, TransitionColor.g, TransitionColor.b, 0);
                // Example: InTime 0.5 at 60 fps adds about 0.033 a frame, so the loop runs about
                // 31 frames; the last sample is usually short of 1, so the end color is set after
                // it.
                while (time <= 1.0f)
                {
                    TransitionTarget.color = Color.Lerp(start, end, time);
                    time += Time.deltaTime / InTime;
                    yield return null;
                }
                TransitionTarget.color = end;
                break;

            case eTransitionType.Horizontal_Left:
            case eTransitionType.Horizontal_Right:
            case eTransitionType.Vertical_Bottom:
            case eTransitionType.Vertical_Top:
            case eTransitionType.Radial90_Bottom_Left:
            case eTransitionType.Radial90_Bottom_Right:
            case eTransitionType.Radial90_Top_Left:
            case eTransitionType.Radial90_Top_Right:
            case eTransitionType.Radial180_Bottom:
            case eTransitionType.Radial180_Top:
            case eTransitionType.Radial180_Left:
            case eTransitionType.Radial180_Right:
            case eTransitionType.Radial360_Bottom:
            case eTransitionType.Radial360_Top:
            case eTransitionType.Radial360_Left:
            case eTransitionType.Radial360_Right:
                // Only fillAmount shrinks from 1 to 0 here; the color stays whatever the previous
                // call left on the image.
                ImageTypeCustom(TransitionInType);
                TransitionTarget.fillAmount = 1.0f;
                while (time <= 1.0f)
                {
                    TransitionTarget.fillAmount = Mathf.Lerp(1.0f, 0.0f, time);
                    time += Time.deltaTime / InTime;
                    yield return null;
                }
                TransitionTarget.fillAmount = 0.0f;
                break;
        }
    }

    public IEnumerator TransitionOut(float OutTime = -1)
    {
        if (OutTime == -1)
        {
            OutTime = TransitionOutTime;
        }

        float time = 0;

        switch (TransitionOutType)
        {
            case eTransitionType.Fade:

                // Starts from transparent with the transition color's RGB.
                Color start = new Color(TransitionColor.r, TransitionColor.g, TransitionColor.b, 0);
                TransitionTarget.color = start;
                // A fill-mode TransitionIn leaves fillAmount at 0, which would hide a fade; it is
                // reset to full here.
                TransitionTarget.fillAmount = 1.0f;
                Color end = TransitionColor;
                while (time <= 1.0f)
                {
                    TransitionTarget.color = Color.Lerp(start, end, time);
                    time += Time.deltaTime / OutTime;
                    yield return null;
                }
                TransitionTarget.color = end;
                break;

            case eTransitionType.Horizontal_Left:
            case eTransitionType.Horizontal_Right:
            case eTransitionType.Vertical_Bottom:
            case eTransitionType.Vertical_Top:
            case eTransitionType.Radial90_Bottom_Left:
            case eTransitionType.Radial90_Bottom_Right:
            case eTransitionType.Radial90_Top_Left:
            case eTransitionType.Radial90_Top_Right:
            case eTransitionType.Radial180_Bottom:
            case eTransitionType.Radial180_Top:
            case eTransitionType.Radial180_Left:
            case eTransitionType.Radial180_Right:
            case eTransitionType.Radial360_Bottom:
            case eTransitionType.Radial360_Top:
            case eTransitionType.Radial360_Left:
            case eTransitionType.Radial360_Right:
                ImageTypeCustom(TransitionOutType);
                // The color is set to the full transition color first, because a Fade in leaves
                // the overlay transparent and the growing fill would not show.
                TransitionTarget.color = TransitionColor;
                TransitionTarget.fillAmount = 0.0f;
                while (time <= 1.0f)
                {
                    TransitionTarget.fillAmount = Mathf.Lerp(0.0f, 1.0f, time);
                    time += Time.deltaTime / OutTime;
                    yield return null;
                }
                // Ensures the screen ends fully covered even when the last loop sample stopped
                // short of 1.
                TransitionTarget.fillAmount = 1.0f;
                break;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
