/*
 * Animates one GameObject on ten independent channels: position, scale, rotation, colour, an
 * additive shader rate, CanvasGroup alpha, UV scrolling, SendMessage calls, Text content and
 * sprite-sheet UV frames. Each channel plays its own list of MotionData segments in order inside
 * its own coroutine and can loop. PointRateGet resolves every point and duration as a fixed,
 * random or current value. CorStart restarts every channel that has segments and StopMove halts
 * them. OnDisable snaps each channel to its first segment's start so that OnEnable can replay it,
 * and Awake must cache the coloured component, CanvasGroup and additive material before any of
 * this runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 移動・伸縮・回転・色情報を管理するスクリプト
/// </summary>
[AddComponentMenu("MotionSetting")]
public class MotionSetting : MonoBehaviour

{
    /// <summary>
    /// Names the component that the colour and additive channels write to. Awake picks the first of
    /// these it finds, in this order. Non means none of the four is attached: MotionColorCor then
    /// logs an error and ends, and the additive target switches do nothing.
    /// </summary>
    public enum eColorTarget
    {
        Image = 0,
        RawImage,
        SpriteRenderer,
        Text,
        Non,
    }

    /// <summary>
    /// Shader that Awake looks up with Shader.Find, only when additive segments exist. If it is
    /// missing, Awake logs an error, addMaterial stays null, and MotionAdditiveCor later ends at
    /// once with its own error.
    /// </summary>
    const string ADD_SHADER_NAME = "Custom/Transparent Colored Add";
    /// <summary>
    /// Float property on the additive material. The additive channel animates it, OnDisable resets
    /// it, and PointRateGet reads it back for NowPoint additive points.
    /// </summary>
    const string ADD_RATE_SHADER_NAME = "_AddPercentage";

    /// <summary>
    /// Loop switches, one per channel. Each is read only after a full pass through that channel's
    /// segment list. Clearing one during playback lets the current pass finish; the coroutine then
    /// sets its bPlayed_ flag, clears its isPlay_ flag and ends.
    /// </summary>
    public bool IsLoop_Pos = false;
    public bool IsLoop_Scale = false;
    public bool IsLoop_Angle = false;
    public bool IsLoop_Color = false;
    public bool IsLoop_Additive = false;
    public bool IsLoop_CanvasGroup = false;
    public bool IsLoop_UVScroll = false;
    public bool IsLoop_Function = false;
    public bool IsLoop_Text = false;
    public bool IsLoop_UVAnimation = false;

    /// <summary>
    /// Delay in seconds that every channel coroutine waits once, after raising its isPlay_ flag and
    /// before its first segment. Later loop passes do not wait again.
    /// </summary>
    public float InvokeTime = 0;
    /// <summary>
    /// With InvokeTime_Min this sets the range CorStart draws InvokeTime from when InvokeType is 1.
    /// For example, 0.5 and 1.5 give a delay anywhere from 0.5 to 1.5 seconds, shared by all
    /// channels started by that call.
    /// </summary>
    public float InvokeTime_Max = 0;
    public float InvokeTime_Min = 0;
    /// <summary>
    /// 0 keeps InvokeTime as set in the inspector, and 1 re-rolls it on every CorStart. Any other
    /// value also keeps it, because CorStart's switch has no further case.
    /// </summary>
    public int InvokeType = 0;
    /// <summary>
    /// Base text written into the Text component at the start of every text pass and again in
    /// OnDisable. Add entries append to this base.
    /// </summary>
    public string InitText = null;

    /// <summary>
    /// Segment lists, one per channel. Each entry is one leg, played in list order. For the curve
    /// channels, entry 0 also supplies the reset values used by OnDisable and the duration that
    /// converts offSetTime. Each paired IEnumerator field holds the coroutine last started for its
    /// channel so CorStart and StopMove can stop it. It keeps its reference after the coroutine
    /// ends on its own.
    /// </summary>
    public List<MotionData> PosMotionDataList = new List<MotionData>();
    public IEnumerator PosCor = null;
    public List<MotionData> ScaleMotionDataList = new List<MotionData>();
    public IEnumerator ScaleCor = null;
    public List<MotionData> AngleMotionDataList = new List<MotionData>();
    public IEnumerator AngleCor = null;
    public List<MotionData> ColorMotionDataList = new List<MotionData>();
    public IEnumerator ColorCor = null;
    public List<MotionData> AdditiveMotionDataList = new List<MotionData>();
    public IEnumerator AdditiveCor = null;
    public List<MotionData> CanvasGroupMotionDataList = new List<MotionData>();
    public IEnumerator CanvasGroupCor = null;
    public List<MotionData> UVScrollDataList = new List<MotionData>();
    public IEnumerator UVScrollCor = null;
    public List<MotionData> FunctionDataList = new List<MotionData>();
    public IEnumerator FunctionCor = null;
    public List<MotionData> TextDataList = new List<MotionData>();
    public IEnumerator TextCor = null;
    public List<MotionData> UVAnimationDataList = new List<MotionData>();
    public IEnumerator UVAnimationCor = null;

    /// <summary>
    /// When true, Start begins playback and OnEnable restarts it after each deactivation. When
    /// false, playback starts only through StartMove.
    /// </summary>
    public bool bPlayOnAwake = true;
    /// <summary>
    /// bPlayed_ flags are cleared when a channel's coroutine begins and set once it ends after a
    /// pass with looping off, so other scripts can poll for completion. StopMove and OnDisable
    /// leave them unchanged, so a stopped channel keeps whatever value it had.
    /// </summary>
    public bool bPlayed_Pos = false;
    public bool bPlayed_Scale = false;
    public bool bPlayed_Angle = false;
    public bool bPlayed_Color = false;
    public bool bPlayed_Additive = false;
    public bool bPlayed_CanvasGroup = false;
    public bool bPlayed_UVScroll = false;
    public bool bPlayed_Function = false;
    public bool bPlayed_Text = false;
    public bool bPlayed_UVAnimation = false;

    /// <summary>
    /// isPlay_ flags are set when a channel's coroutine begins, including its InvokeTime wait, and
    /// are cleared when it finishes. Awake, OnDisable, StopMove and Delete also clear them. A
    /// coroutine that ends early because its component is missing never sets its flag.
    /// </summary>
    public bool isPlay_Pos = false;
    public bool isPlay_Scale = false;
    public bool isPlay_Angle = false;
    public bool isPlay_Color = false;
    public bool isPlay_Additive = false;
    public bool isPlay_CanvasGroup = false;
    public bool isPlay_UVScroll = false;
    public bool isPlay_Function = false;
    public bool isPlay_Text = false;
    public bool isPlay_UVAnimation = false;

    /// <summary>
    /// Records that the object went inactive. OnEnable then restarts playback only after a real
    /// deactivation, not on the first enable, which Start already covers.
    /// </summary>
    bool isDisable = false;

    /// <summary>
    /// Cached graphics. Awake assigns at most one of the four, the one matching ColorTarget, and
    /// the rest stay null. For that reason every colour and additive access goes through a switch
    /// on ColorTarget.
    /// </summary>
    private Image image;
    private RawImage rawimage;
    private SpriteRenderer spriterenderer;
    private Text text;
    /// <summary>
    /// Chosen once in Awake and never changed afterwards, so adding or removing a graphic at
    /// runtime is not seen by this component.
    /// </summary>
    private eColorTarget ColorTarget;
    /// <summary>
    /// addShader and addMaterial are created in Awake only when AdditiveMotionDataList has entries.
    /// This component owns the material: the additive channel and OnDisable assign it to the
    /// graphic, and OnDestroy destroys it.
    /// </summary>
    private Shader addShader;
    private Material addMaterial;
    /// <summary>
    /// Optional. The CanvasGroup channel refuses to run without it, and OnDisable skips the alpha
    /// reset.
    /// </summary>
    private CanvasGroup canvasgroup;

    /// <summary>
    /// StopMove sets this true and CorStart sets it false as its last step, so it reports whether
    /// the most recent call was a stop or a start.
    /// </summary>
    public bool isStop = false;
    /// <summary>
    /// Seconds to skip into the first segment of each curve channel. Each coroutine divides it by
    /// its first segment's duration, so 0.5 with a 2-second segment starts at normalised time 0.25.
    /// </summary>
    public float offSetTime = 0;

    /// <summary>
    /// Selects what PointRateGet returns. x, y and z pick vector components, and r, g, b and a pick
    /// colour components. n is used for the scalar additive and CanvasGroup channels, which ignore
    /// the component. t, s, l and u pick the segment's duration, per-frame speed, limit and fire
    /// time.
    /// </summary>
    private enum eVector
    {
        x = 0,
        y,
        z,
        n,
        uv,
        r,
        g,
        b,
        a,
        t,
        s,
        l,
        u,
    }

    /// <summary>
    /// Picks the colour target by testing for Image, RawImage, SpriteRenderer and Text in that
    /// order, so an object with more than one of them uses the earliest. All later code assumes the
    /// field matching ColorTarget is the only non-null graphic.
    /// </summary>
    private void Awake() {
        if (GetComponent<Image>()) {
            image = GetComponent<Image>();
            ColorTarget = eColorTarget.Image;
        } else if (GetComponent<RawImage>()) {
            rawimage = GetComponent<RawImage>();
            ColorTarget = eColorTarget.RawImage;
        } else if (GetComponent<SpriteRenderer>()) {
            spriterenderer = GetComponent<SpriteRenderer>();
            ColorTarget = eColorTarget.SpriteRenderer;
        } else if (GetComponent<Text>()) {
            text = GetComponent<Text>();
            ColorTarget = eColorTarget.Text;
        } else {
            ColorTarget = eColorTarget.Non;
        }

        // The additive material is built only if additive segments exist at this point. Segments
        // added to the list after Awake leave addMaterial null, and MotionAdditiveCor then exits
        // with its error.
        if(AdditiveMotionDataList.Count > 0)
        {
            addShader = Shader.Find(ADD_SHADER_NAME);
            if (addShader)
            {
                addMaterial = new Material(addShader);
            }
            else
            {
                Debug.LogError(gameObject + " : シェーダーが存在しません。");
            }
        }

        if (GetComponent<CanvasGroup>())
        {
            canvasgroup = GetComponent<CanvasGroup>();
        }

        // Awake runs once the object is active, so this normally leaves isDisable false. As a
        // result the first playback is started by Start, not by OnEnable.
        if (!gameObject.activeSelf)
        {
            isDisable = true;
        }
        else
        {
            isDisable = false;
        }

        // Playback flags start cleared. Each coroutine raises its own flag only when it really
        // begins.
        isPlay_Pos = false;
        isPlay_Scale = false;
        isPlay_Angle = false;
        isPlay_Color = false;
        isPlay_Additive = false;
        isPlay_CanvasGroup = false;
        isPlay_UVScroll = false;
        isPlay_Function = false;
        isPlay_Text = false;
        isPlay_UVAnimation = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Unity calls OnEnable before Start, and that first OnEnable does nothing because
        // isDisable is false. That makes this the one place where the first playback starts when
        // bPlayOnAwake is true.
        if (bPlayOnAwake)
        {
            CorStart();
        }
    }
    /// <summary>
    /// 座標を取得する
    /// </summary>
    /// <param name="data">モーションデータクラス</param>
    /// <param name="point">始発・経由・終了座標列挙型</param>
    /// <param name="vec">xyz列挙型</param>
    /// <returns>float</returns>
    float PointRateGet(MotionData data, MotionData.ePoint point, eVector vec)
    {
        // Each call resolves a single value afresh. Normal returns the stored value, Random draws
        // a new Random.Range between the stored min and max on every call, and NowPoint reads the
        // object's current state. Callers therefore build each segment's point array once and
        // reuse it. Values fetched by separate calls, such as the duration used for offSetTime and
        // the later TimeMax, can differ under Random. Any combination with no matching case
        // returns 0.
        float Point_rate = 0.0f;
        // ePoint is used directly as an index into MotionData's per-point arrays, so its members
        // must line up with those array slots.
        int pointBox = (int)point;

        // t, s, l and u are handled first, whatever data.type is, and read the eTime-indexed Time
        // arrays. Every other eVector falls through to the lookup by type.
        switch(vec)
        {
            case eVector.t:
                int time = (int)MotionData.eTime.Time;
                // TimeType chooses a fixed or random value for each time slot. A NowPoint setting
                // has no case here and yields 0.
                switch (data.TimeType[time])
                {
                    case MotionData.ePointType.Normal:
                        Point_rate = data.Time[time];
                        break;
                    case MotionData.ePointType.Random:
                        // For example, Time_Min 1 and Time_Max 3 give a duration anywhere from 1
                        // to 3 seconds, drawn again on each call.
                        Point_rate = Random.Range(data.Time_Min[time], data.Time_Max[time]);
                        break;
                }
                break;
            case eVector.s:
                // Speed is the amount added every frame by the Vector and Advance motions. It is
                // not a duration.
                int speed = (int)MotionData.eTime.Speed;
                switch (data.TimeType[speed])
                {
                    case MotionData.ePointType.Normal:
                        Point_rate = data.Time[speed];
                        break;
                    case MotionData.ePointType.Random:
                        Point_rate = Random.Range(data.Time_Min[speed], data.Time_Max[speed]);
                        break;
                }
                break;
            case eVector.l:
                // Limit is how many seconds the Vector and Advance motions run. Those motions use
                // it instead of Time.
                int limit = (int)MotionData.eTime.Limit;
                switch (data.TimeType[limit])
                {
                    case MotionData.ePointType.Normal:
                        Point_rate = data.Time[limit];
                        break;
                    case MotionData.ePointType.Random:
                        Point_rate = Random.Range(data.Time_Min[limit], data.Time_Max[limit]);
                        break;
                }
                break;
            case eVector.u:
                // UpdateTime is the elapsed second, counted from the start of a pass, at which a
                // function or text entry fires.
                int updateTime = (int)MotionData.eTime.UpdateTime;
                switch (data.TimeType[updateTime])
                {
                    case MotionData.ePointType.Normal:
                        Point_rate = data.Time[updateTime];
                        break;
                    case MotionData.ePointType.Random:
                        Point_rate = Random.Range(data.Time_Min[updateTime], data.Time_Max[updateTime]);
                        break;
                }
                break;
            default:
                // Values are chosen first by data.type and then by the PointType of the requested
                // point. A segment can therefore have a fixed Start and a random End.
                switch (data.type)
                {
                    case MotionData.eType.Pos:
                        switch (data.PointType[pointBox])
                        {
                            case MotionData.ePointType.Normal:
                                switch (vec)
                                {
                                    case eVector.x:
                                        Point_rate = data.Point[pointBox].x;
                                        break;
                                    case eVector.y:
                                        Point_rate = data.Point[pointBox].y;
                                        break;
                                    case eVector.z:
                                        Point_rate = data.Point[pointBox].z;
                                        break;
                                }
                                break;
                            // Each axis is drawn on its own, so a random point can land anywhere
                            // in the box spanned by Point_Min and Point_Max, not just on the line
                            // between them.
                            case MotionData.ePointType.Random:
                                switch (vec)
                                {
                                    case eVector.x:
                                        Point_rate = Random.Range(data.Point_Min[pointBox].x, data.Point_Max[pointBox].x);
                                        break;
                                    case eVector.y:
                                        Point_rate = Random.Range(data.Point_Min[pointBox].y, data.Point_Max[pointBox].y);
                                        break;
                                    case eVector.z:
                                        Point_rate = Random.Range(data.Point_Min[pointBox].z, data.Point_Max[pointBox].z);
                                        break;
                                }
                                break;
                            // NowPoint reads the transform in the segment's own space. A
                            // LocalWorld value that is neither Local nor World leaves 0.
                            case MotionData.ePointType.NowPoint:
                                switch (vec)
                                {
                                    case eVector.x:
                                        if (data.LocalWorld == MotionData.eLocalWorld.Local)
                                        {
                                            Point_rate = transform.localPosition.x;
                                        }
                                        else if (data.LocalWorld == MotionData.eLocalWorld.World)
                                        {
                                            Point_rate = transform.position.x;
                                        }
                                        break;
                                    case eVector.y:
                                        if (data.LocalWorld == MotionData.eLocalWorld.Local)
                                        {
                                            Point_rate = transform.localPosition.y;
                                        }
                                        else if (data.LocalWorld == MotionData.eLocalWorld.World)
                                        {
                                            Point_rate = transform.position.y;
                                        }
                                        break;
                                    case eVector.z:
                                        if (data.LocalWorld == MotionData.eLocalWorld.Local)
                                        {
                                            Point_rate = transform.localPosition.z;
                                        }
                                        else if (data.LocalWorld == MotionData.eLocalWorld.World)
                                        {
                                            Point_rate = transform.position.z;
                                        }
                                        break;
                                }
                                break;
                        }
                        break;
                    case MotionData.eType.Scale:
                        switch (data.PointType[pointBox])
                        {
                            case MotionData.ePointType.Normal:
                                switch (vec)
                                {
                                    case eVector.x:
                                        Point_rate = data.Point[pointBox].x;
                                        break;
                                    case eVector.y:
                                        Point_rate = data.Point[pointBox].y;
                                        break;
                                    case eVector.z:
                                        Point_rate = data.Point[pointBox].z;
                                        break;
                                }
                                break;
                            case MotionData.ePointType.Random:
                                switch (vec)
                                {
                                    case eVector.x:
                                        Point_rate = Random.Range(data.Point_Min[pointBox].x, data.Point_Max[pointBox].x);
                                        break;
                                    case eVector.y:
                                        Point_rate = Random.Range(data.Point_Min[pointBox].y, data.Point_Max[pointBox].y);
                                        break;
                                    case eVector.z:
                                        Point_rate = Random.Range(data.Point_Min[pointBox].z, data.Point_Max[pointBox].z);
                                        break;
                                }
                                break;
                            // Scale has no world variant here, so NowPoint always reads
                            // localScale.
                            case MotionData.ePointType.NowPoint:
                                switch (vec)
                                {
                                    case eVector.x:
                                        Point_rate = transform.localScale.x;
                                        break;
                                    case eVector.y:
                                        Point_rate = transform.localScale.y;
                                        break;
                                    case eVector.z:
                                        Point_rate = transform.localScale.z;
                                        break;
                                }
                                break;
                        }
                        break;
                    case MotionData.eType.Angle:
                        switch (data.PointType[pointBox])
                        {
                            case MotionData.ePointType.Normal:
                                switch (vec)
                                {
                                    case eVector.x:
                                        Point_rate = data.Point[pointBox].x;
                                        break;
                                    case eVector.y:
                                        Point_rate = data.Point[pointBox].y;
                                        break;
                                    case eVector.z:
                                        Point_rate = data.Point[pointBox].z;
                                        break;
                                }
                                break;
                            case MotionData.ePointType.Random:
                                switch (vec)
                                {
                                    case eVector.x:
                                        Point_rate = Random.Range(data.Point_Min[pointBox].x, data.Point_Max[pointBox].x);
                                        break;
                                    case eVector.y:
                                        Point_rate = Random.Range(data.Point_Min[pointBox].y, data.Point_Max[pointBox].y);
                                        break;
                                    case eVector.z:
                                        Point_rate = Random.Range(data.Point_Min[pointBox].z, data.Point_Max[pointBox].z);
                                        break;
                                }
                                break;
                            // Euler angles read back from a transform come out in the 0 to 360
                            // range, so a current angle of -30 is returned as 330. A Linear leg
                            // from there to 0 then sweeps through 330 degrees.
                            case MotionData.ePointType.NowPoint:
                                switch (vec)
                                {
                                    case eVector.x:
                                        if (data.LocalWorld == MotionData.eLocalWorld.Local)
                                        {
                                            Point_rate = transform.localEulerAngles.x;
                                        }
                                        else if (data.LocalWorld == MotionData.eLocalWorld.World)
                                        {
                                            Point_rate = transform.eulerAngles.x;
                                        }
                                        break;
                                    case eVector.y:
                                        if (data.LocalWorld == MotionData.eLocalWorld.Local)
                                        {
                                            Point_rate = transform.localEulerAngles.y;
                                        }
                                        else if (data.LocalWorld == MotionData.eLocalWorld.World)
                                        {
                                            Point_rate = transform.eulerAngles.y;
                                        }
                                        break;
                                    case eVector.z:
                                        if (data.LocalWorld == MotionData.eLocalWorld.Local)
                                        {
                                            Point_rate = transform.localEulerAngles.z;
                                        }
                                        else if (data.LocalWorld == MotionData.eLocalWorld.World)
                                        {
                                            Point_rate = transform.eulerAngles.z;
                                        }
                                        break;
                                }
                                break;
                        }
                        break;
                    case MotionData.eType.Color:
                        switch (data.PointType[pointBox])
                        {
                            case MotionData.ePointType.Normal:
                                switch (vec)
                                {
                                    case eVector.r:
                                        Point_rate = data.PointColor[pointBox].r;
                                        // AlphaOnly throws away the stored red and uses the
                                        // graphic's current red instead, and green and blue work
                                        // the same way. Only alpha then follows the segment. With
                                        // ColorTarget Non the stored value is kept.
                                        if (data.AlphaOnly)
                                        {
                                            switch (ColorTarget)
                                            {
                                                case eColorTarget.Image:
                                                    Point_rate = image.color.r;
                                                    break;
                                                case eColorTarget.RawImage:
                                                    Point_rate = rawimage.color.r;
                                                    break;
                                                case eColorTarget.SpriteRenderer:
                                                    Point_rate = spriterenderer.color.r;
                                                    break;
                                                case eColorTarget.Text:
                                                    Point_rate = text.color.r;
                                                    break;
                                            }
                                        }
                                        break;
                                    case eVector.g:
                                        Point_rate = data.PointColor[pointBox].g;
                                        if (data.AlphaOnly)
                                        {
                                            switch (ColorTarget)
                                            {
                                                case eColorTarget.Image:
                                                    Point_rate = image.color.g;
                                                    break;
                                                case eColorTarget.RawImage:
                                                    Point_rate = rawimage.color.g;
                                                    break;
                                                case eColorTarget.SpriteRenderer:
                                                    Point_rate = spriterenderer.color.g;
                                                    break;
                                                case eColorTarget.Text:
                                                    Point_rate = text.color.g;
                                                    break;
                                            }
                                        }
                                        break;
                                    case eVector.b:
                                        Point_rate = data.PointColor[pointBox].b;
                                        if (data.AlphaOnly)
                                        {
                                            switch (ColorTarget)
                                            {
                                                case eColorTarget.Image:
                                                    Point_rate = image.color.b;
                                                    break;
                                                case eColorTarget.RawImage:
                                                    Point_rate = rawimage.color.b;
                                                    break;
                                                case eColorTarget.SpriteRenderer:
                                                    Point_rate = spriterenderer.color.b;
                                                    break;
                                                case eColorTarget.Text:
                                                    Point_rate = text.color.b;
                                                    break;
                                            }
                                        }
                                        break;
                                    case eVector.a:
                                        // Alpha is never replaced by AlphaOnly, so it is the one
                                        // component that AlphaOnly segments animate.
                                        Point_rate = data.PointColor[pointBox].a;
                                        break;
                                }
                                break;
                            case MotionData.ePointType.Random:
                                switch (vec)
                                {
                                    case eVector.r:
                                        Point_rate = Random.Range(data.PointColor_Min[pointBox].r, data.PointColor_Max[pointBox].r);
                                        if (data.AlphaOnly)
                                        {
                                            switch (ColorTarget)
                                            {
                                                case eColorTarget.Image:
                                                    Point_rate = image.color.r;
                                                    break;
                                                case eColorTarget.RawImage:
                                                    Point_rate = rawimage.color.r;
                                                    break;
                                                case eColorTarget.SpriteRenderer:
                                                    Point_rate = spriterenderer.color.r;
                                                    break;
                                                case eColorTarget.Text:
                                                    Point_rate = text.color.r;
                                                    break;
                                            }
                                        }
                                        break;
                                    case eVector.g:
                                        Point_rate = Random.Range(data.PointColor_Min[pointBox].g, data.PointColor_Max[pointBox].g);
                                        if (data.AlphaOnly)
                                        {
                                            switch (ColorTarget)
                                            {
                                                case eColorTarget.Image:
                                                    Point_rate = image.color.g;
                                                    break;
                                                case eColorTarget.RawImage:
                                                    Point_rate = rawimage.color.g;
                                                    break;
                                                case eColorTarget.SpriteRenderer:
                                                    Point_rate = spriterenderer.color.g;
                                                    break;
                                                case eColorTarget.Text:
                                                    Point_rate = text.color.g;
                                                    break;
                                            }
                                        }
                                        break;
                                    case eVector.b:
                                        Point_rate = Random.Range(data.PointColor_Min[pointBox].b, data.PointColor_Max[pointBox].b);
                                        if (data.AlphaOnly)
                                        {
                                            switch (ColorTarget)
                                            {
                                                case eColorTarget.Image:
                                                    Point_rate = image.color.b;
                                                    break;
                                                case eColorTarget.RawImage:
                                                    Point_rate = rawimage.color.b;
                                                    break;
                                                case eColorTarget.SpriteRenderer:
                                                    Point_rate = spriterenderer.color.b;
                                                    break;
                                                case eColorTarget.Text:
                                                    Point_rate = text.color.b;
                                                    break;
                                            }
                                        }
                                        break;
                                    case eVector.a:
                                        Point_rate = Random.Range(data.PointColor_Min[pointBox].a, data.PointColor_Max[pointBox].a);
                                        break;
                                }
                                break;
                            // NowPoint takes all four components from the graphic's current
                            // colour. With ColorTarget Non every component stays 0.
                            case MotionData.ePointType.NowPoint:
                                switch (vec)
                                {
                                    case eVector.r:
                                        switch (ColorTarget)
                                        {
                                            case eColorTarget.Image:
                                                Point_rate = image.color.r;
                                                break;
                                            case eColorTarget.RawImage:
                                                Point_rate = rawimage.color.r;
                                                break;
                                            case eColorTarget.SpriteRenderer:
                                                Point_rate = spriterenderer.color.r;
                                                break;
                                            case eColorTarget.Text:
                                                Point_rate = text.color.r;
                                                break;
                                        }
                                        break;
                                    case eVector.g:
                                        switch (ColorTarget)
                                        {
                                            case eColorTarget.Image:
                                                Point_rate = image.color.g;
                                                break;
                                            case eColorTarget.RawImage:
                                                Point_rate = rawimage.color.g;
                                                break;
                                            case eColorTarget.SpriteRenderer:
                                                Point_rate = spriterenderer.color.g;
                                                break;
                                            case eColorTarget.Text:
                                                Point_rate = text.color.g;
                                                break;
                                        }
                                        break;
                                    case eVector.b:
                                        switch (ColorTarget)
                                        {
                                            case eColorTarget.Image:
                                                Point_rate = image.color.b;
                                                break;
                                            case eColorTarget.RawImage:
                                                Point_rate = rawimage.color.b;
                                                break;
                                            case eColorTarget.SpriteRenderer:
                                                Point_rate = spriterenderer.color.b;
                                                break;
                                            case eColorTarget.Text:
                                                Point_rate = text.color.b;
                                                break;
                                        }
                                        break;
                                    case eVector.a:
                                        switch (ColorTarget)
                                        {
                                            case eColorTarget.Image:
                                                Point_rate = image.color.a;
                                                break;
                                            case eColorTarget.RawImage:
                                                Point_rate = rawimage.color.a;
                                                break;
                                            case eColorTarget.SpriteRenderer:
                                                Point_rate = spriterenderer.color.a;
                                                break;
                                            case eColorTarget.Text:
                                                Point_rate = text.color.a;
                                                break;
                                        }
                                        break;
                                }
                                break;
                        }
                        break;
                    // Additive and CanvasGroup values are scalars: vec is ignored, and PointRate
                    // holds one value per point.
                    case MotionData.eType.Additive:
                        switch (data.PointType[pointBox])
                        {
                            case MotionData.ePointType.Normal:
                                Point_rate = data.PointRate[pointBox];
                                break;
                            case MotionData.ePointType.Random:
                                Point_rate = Random.Range(data.PointRate_Min[pointBox], data.PointRate_Max[pointBox]);
                                break;
                            // NowPoint reads the rate from the graphic's current material. That is
                            // addMaterial once the additive channel or OnDisable has assigned it.
                            case MotionData.ePointType.NowPoint:
                                switch (ColorTarget)
                                {
                                    case eColorTarget.Image:
                                        Point_rate = image.material.GetFloat(ADD_RATE_SHADER_NAME);
                                        break;
                                    case eColorTarget.RawImage:
                                        Point_rate = rawimage.material.GetFloat(ADD_RATE_SHADER_NAME);
                                        break;
                                    case eColorTarget.SpriteRenderer:
                                        Point_rate = spriterenderer.material.GetFloat(ADD_RATE_SHADER_NAME);
                                        break;
                                    case eColorTarget.Text:
                                        Point_rate = text.material.GetFloat(ADD_RATE_SHADER_NAME);
                                        break;
                                }
                                break;
                        }
                        break;
                    case MotionData.eType.CanvasGroup:
                        switch (data.PointType[pointBox])
                        {
                            case MotionData.ePointType.Normal:
                                Point_rate = data.PointRate[pointBox];
                                break;
                            case MotionData.ePointType.Random:
                                Point_rate = Random.Range(data.PointRate_Min[pointBox], data.PointRate_Max[pointBox]);
                                break;
                            case MotionData.ePointType.NowPoint:
                                // NowPoint reads the live CanvasGroup alpha, so a fade can
                                // continue from wherever another script left it.
                                Point_rate = canvasgroup.alpha;
                                break;
                        }
                        break;
                    case MotionData.eType.UVScroll:
                        switch (data.PointType[pointBox])
                        {
                            case MotionData.ePointType.Normal:
                                switch (vec)
                                {
                                    case eVector.x:
                                        Point_rate = data.Point[pointBox].x;
                                        break;
                                    case eVector.y:
                                        Point_rate = data.Point[pointBox].y;
                                        break;
                                    case eVector.z:
                                        Point_rate = data.Point[pointBox].z;
                                        break;
                                }
                                break;
                            case MotionData.ePointType.Random:
                                switch (vec)
                                {
                                    case eVector.x:
                                        Point_rate = Random.Range(data.Point_Min[pointBox].x, data.Point_Max[pointBox].x);
                                        break;
                                    case eVector.y:
                                        Point_rate = Random.Range(data.Point_Min[pointBox].y, data.Point_Max[pointBox].y);
                                        break;
                                    case eVector.z:
                                        Point_rate = Random.Range(data.Point_Min[pointBox].z, data.Point_Max[pointBox].z);
                                        break;
                                }
                                break;
                            // NowPoint reads the RawImage's current UV offset. z has no UV
                            // counterpart and returns 0.
                            case MotionData.ePointType.NowPoint:
                                switch (vec)
                                {
                                    case eVector.x:
                                        Point_rate = rawimage.uvRect.x;
                                        break;
                                    case eVector.y:
                                        Point_rate = rawimage.uvRect.y;
                                        break;
                                    case eVector.z:
                                        Point_rate = 0;
                                        break;
                                }
                                break;
                        }
                        break;
                    case MotionData.eType.UVAnimation:
                        // UV animation ignores both point and vec and switches on UVNoType
                        // instead. NowPoint resumes from NowUVNo, which the UV animation coroutine
                        // and OnDisable keep current.
                        switch (data.UVNoType)
                        {
                            case MotionData.ePointType.Normal:
                                Point_rate = data.StartUVNo;
                                break;
                            case MotionData.ePointType.Random:
                                Point_rate = Random.Range(data.StartUVNo_Min, data.StartUVNo_Max);
                                break;
                            case MotionData.ePointType.NowPoint:
                                Point_rate = data.NowUVNo;
                                break;
                        }
                        break;
                }
                break;
        }

        return Point_rate;
    }
    /// <summary>
    /// テクスチャの拡大比を取得する
    /// </summary>
    /// <param name="cut">テクスチャの列行数</param>
    /// <param name="no">テクスチャの何番目か</param>
    /// <returns>Vector2</returns>
    private Vector2 ScaleGet(Vector2 cut, int no)
    {
        // Each cell of a grid with cut.x columns and cut.y rows covers 1/x by 1/y of the texture,
        // so a 4 x 2 sheet gives (0.25, 0.5). Fractional counts are truncated, so 2.9 columns act
        // as 2.
        int x = (int)cut.x;
        int y = (int)cut.y;

        Vector2 Scale = new Vector2((1.0f / x), (1.0f / y));

        return Scale;
    }
    /// <summary>
    /// テクスチャのオフセットを取得する
    /// </summary>
    /// <param name="cut">テクスチャの列行数</param>
    /// <param name="no">テクスチャの何番目か</param>
    /// <returns>Vector2</returns>
    private Vector2 OffsetGet(Vector2 cut, int no)
    {
        // Cells are numbered left to right, then top to bottom, with cell 0 at the top-left. The
        // result is the lower-left corner of that cell in uvRect coordinates.
        int x = (int)cut.x;
        int y = (int)cut.y;

        // Frame numbers wrap around the sheet: on a 4 x 2 sheet, frame 9 becomes 1 and frame 8
        // becomes 0.
        no = no % (x * y);

        int NoX;
        int NoY;

        Vector2 Scale = new Vector2((1.0f / x), (1.0f / y));

        // Worked example for a 4 x 2 sheet and frame 5: NoX = 5 % 4 = 1 and NoY = 5 / 4 = 1.
        NoX = no % x;
        NoY = no / x;

        // The y term flips the row because uvRect measures from the bottom of the texture while
        // rows are counted from the top. Frame 5 on a 4 x 2 sheet gives (0.25, 1 - 0.5 - 0.5) =
        // (0.25, 0), and frame 0 gives (0, 0.5), the top-left cell.
        Vector2 Offset = new Vector2((NoX * Scale.x), (1 - Scale.y - (NoY * Scale.y)));

        return Offset;
    }
    // 再び表示された時再生
    void OnEnable()
    {
        // Restarts playback from the beginning when the object comes back after OnDisable. The
        // isDisable check skips the very first enable, which happens before Start.
        if (bPlayOnAwake)
        {
            if (isDisable)
            {
                CorStart();
                isDisable = false;
            }
        }
    }
    // 非表示にした時初期化
    void OnDisable()
    {
        // Rewinds every channel that has segments to its first segment's start values, so the next
        // activation begins from a clean pose. The values come from PointRateGet, so a Random
        // start is drawn again here and a NowPoint start keeps the current value. isDisable is set
        // first so that the next OnEnable replays.
        isDisable = true;

        if(PosMotionDataList.Count > 0)
        {
            // Position is always reset through localPosition, even when the first segment is in
            // World space. A World start point is therefore applied as a local value here.
            transform.localPosition = new Vector3(PointRateGet(PosMotionDataList[0], MotionData.ePoint.Start, eVector.x)
                                                , PointRateGet(PosMotionDataList[0], MotionData.ePoint.Start, eVector.y)
                                                , PointRateGet(PosMotionDataList[0], MotionData.ePoint.Start, eVector.z));
        }
        if (ScaleMotionDataList.Count > 0)
        {
            transform.localScale = new Vector3(PointRateGet(ScaleMotionDataList[0], MotionData.ePoint.Start, eVector.x)
                                                , PointRateGet(ScaleMotionDataList[0], MotionData.ePoint.Start, eVector.y)
                                                , PointRateGet(ScaleMotionDataList[0], MotionData.ePoint.Start, eVector.z));
        }
        if (AngleMotionDataList.Count > 0)
        {
            // Rotation is reset through localEulerAngles whatever the first segment's LocalWorld
            // setting is.
            transform.localEulerAngles = new Vector3(PointRateGet(AngleMotionDataList[0], MotionData.ePoint.Start, eVector.x)
                                                , PointRateGet(AngleMotionDataList[0], MotionData.ePoint.Start, eVector.y)
                                                , PointRateGet(AngleMotionDataList[0], MotionData.ePoint.Start, eVector.z));
        }
        if (ColorMotionDataList.Count > 0)
        {
            // With AlphaOnly the rgb here is the graphic's current colour, so only alpha is
            // rewound.
            var color = new Color(PointRateGet(ColorMotionDataList[0], MotionData.ePoint.Start, eVector.r)
                                   , PointRateGet(ColorMotionDataList[0], MotionData.ePoint.Start, eVector.g)
                                   , PointRateGet(ColorMotionDataList[0], MotionData.ePoint.Start, eVector.b)
                                   , PointRateGet(ColorMotionDataList[0], MotionData.ePoint.Start, eVector.a));
            switch (ColorTarget)
            {
                case eColorTarget.Image:
                    image.color = color;
                    break;
                case eColorTarget.RawImage:
                    rawimage.color = color;
                    break;
                case eColorTarget.SpriteRenderer:
                    spriterenderer.color = color;
                    break;
                case eColorTarget.Text:
                    text.color = color;
                    break;
            }
        }
        // The additive material is put on the graphic here even if the channel never played.
        // Disabling therefore leaves the object drawn with addMaterial at the first segment's
        // start rate.
        if (AdditiveMotionDataList.Count > 0)
        {
            switch (ColorTarget)
            {
                case eColorTarget.Image:
                    image.material = addMaterial;
                    image.material.SetFloat(ADD_RATE_SHADER_NAME, PointRateGet(AdditiveMotionDataList[0], MotionData.ePoint.Start, eVector.n));
                    break;
                case eColorTarget.RawImage:
                    rawimage.material = addMaterial;
                    rawimage.material.SetFloat(ADD_RATE_SHADER_NAME, PointRateGet(AdditiveMotionDataList[0], MotionData.ePoint.Start, eVector.n));
                    break;
                case eColorTarget.SpriteRenderer:
                    spriterenderer.material = addMaterial;
                    spriterenderer.material.SetFloat(ADD_RATE_SHADER_NAME, PointRateGet(AdditiveMotionDataList[0], MotionData.ePoint.Start, eVector.n));
                    break;
                case eColorTarget.Text:
                    text.material = addMaterial;
                    text.material.SetFloat(ADD_RATE_SHADER_NAME, PointRateGet(AdditiveMotionDataList[0], MotionData.ePoint.Start, eVector.n));
                    break;
            }
			
        }
        if (CanvasGroupMotionDataList.Count > 0)
        {
            if (canvasgroup)
            {
                canvasgroup.alpha = PointRateGet(CanvasGroupMotionDataList[0], MotionData.ePoint.Start, eVector.n);
            }
        }
        // UV scrolling resets to the start offset with a 1 x 1 rect, the same framing
        // MotionUVScrollCor uses to begin each leg.
        if (UVScrollDataList.Count > 0)
        {
            if (rawimage)
            {
                rawimage.uvRect = new Rect(PointRateGet(UVScrollDataList[0], MotionData.ePoint.Start, eVector.x), PointRateGet(UVScrollDataList[0], MotionData.ePoint.Start, eVector.y), 1.0f, 1.0f);
            }
        }
        // Text is reset to InitText. Otherwise the Text component keeps whatever the last entry
        // wrote.
        if(TextDataList.Count > 0)
        {
            if (text)
            {
                text.text = InitText;
            }
        }
        // UV animation jumps back to its start frame and stores it in NowUVNo, so a later NowPoint
        // read resumes from there.
        if (UVAnimationDataList.Count > 0)
        {
            if (rawimage)
            {
                rawimage.uvRect = new Rect(OffsetGet(UVAnimationDataList[0].UVCut, UVAnimationDataList[0].StartUVNo)
                                        , ScaleGet(UVAnimationDataList[0].UVCut, UVAnimationDataList[0].StartUVNo));
                UVAnimationDataList[0].NowUVNo = UVAnimationDataList[0].StartUVNo;
            }
        }

        isPlay_Pos = false;
        isPlay_Scale = false;
        isPlay_Angle = false;
        isPlay_Color = false;
        isPlay_Additive = false;
        isPlay_CanvasGroup = false;
        isPlay_UVScroll = false;
        isPlay_Function = false;
        isPlay_Text = false;
        isPlay_UVAnimation = false;
    }
    // 破棄する時、生成したマテリアルも破棄
    void OnDestroy()
    {
        // Materials made at runtime are not released with the GameObject, so the one created in
        // Awake is destroyed here.
        if (addMaterial)
        {
            Destroy(addMaterial);
        }
    }

    /// <summary>
    /// コルーチンを初期化して実行する
    /// </summary>
    void CorStart()
    {
        // InvokeTime is drawn before any coroutine starts, so every channel started by this call
        // waits the same delay.
        switch (InvokeType)
        {
            case 0:
                break;
            case 1:
                InvokeTime = Random.Range(InvokeTime_Min, InvokeTime_Max);
                break;
        }

        // Each channel's previous coroutine is stopped before a new one starts, so repeated calls
        // never leave two coroutines writing the same property. A channel whose list is now empty
        // is stopped and not restarted.
        if (PosCor != null)
        {
            StopCoroutine(PosCor);
            PosCor = null;
        }
        if (PosMotionDataList.Count > 0)
        {
            PosCor = MotionPosCor();
            StartCoroutine(PosCor);
        }
        if (ScaleCor != null)
        {
            StopCoroutine(ScaleCor);
            ScaleCor = null;
        }
        if (ScaleMotionDataList.Count > 0)
        {
            ScaleCor = MotionScaleCor();
            StartCoroutine(ScaleCor);
        }
        if (AngleCor != null)
        {
            StopCoroutine(AngleCor);
            AngleCor = null;
        }
        if (AngleMotionDataList.Count > 0)
        {
            AngleCor = MotionAngleCor();
            StartCoroutine(AngleCor);
        }
        if (ColorCor != null)
        {
            StopCoroutine(ColorCor);
            ColorCor = null;
        }
        if (ColorMotionDataList.Count > 0)
        {
            ColorCor = MotionColorCor();
            StartCoroutine(ColorCor);
        }
        if (AdditiveCor != null)
        {
            StopCoroutine(AdditiveCor);
            AdditiveCor = null;
        }
        if (AdditiveMotionDataList.Count > 0)
        {
            AdditiveCor = MotionAdditiveCor();
            StartCoroutine(AdditiveCor);
        }
        if (CanvasGroupCor != null)
        {
            StopCoroutine(CanvasGroupCor);
            CanvasGroupCor = null;
        }
        if (CanvasGroupMotionDataList.Count > 0)
        {
            CanvasGroupCor = MotionCanvasGroupCor();
            StartCoroutine(CanvasGroupCor);
        }
        if (UVScrollCor != null)
        {
            StopCoroutine(UVScrollCor);
            UVScrollCor = null;
        }
        if (UVScrollDataList.Count > 0)
        {
            UVScrollCor = MotionUVScrollCor();
            StartCoroutine(UVScrollCor);
        }
        if (FunctionCor != null)
        {
            StopCoroutine(FunctionCor);
            FunctionCor = null;
        }
        if (FunctionDataList.Count > 0)
        {
            FunctionCor = MotionFunctionCor();
            StartCoroutine(FunctionCor);
        }
        if (TextCor != null)
        {
            StopCoroutine(TextCor);
            TextCor = null;
        }
        if (TextDataList.Count > 0)
        {
            TextCor = MotionTextCor();
            StartCoroutine(TextCor);
        }
        if (UVAnimationCor != null)
        {
            StopCoroutine(UVAnimationCor);
            UVAnimationCor = null;
        }
        if (UVAnimationDataList.Count > 0)
        {
            UVAnimationCor = MotionUVAnimationCor();
            StartCoroutine(UVAnimationCor);
        }
        // Cleared only after every channel has been restarted.
        isStop = false;
    }

    // Update is called once per frame

    void Update()
    {
    }
    /// <summary>
    /// モーションの再生を開始する
    /// </summary>
    public void StartMove()
    {
        // Public entry point for other scripts and UI events. It restarts every channel from its
        // first segment; it does not resume from where StopMove left off.
        CorStart();
    }
    /// <summary>
    /// モーションの再生を中止する
    /// </summary>
    public void StopMove()
    {
        // Freezes every channel where it is. Nothing is rewound and the bPlayed_ flags are left as
        // they are. The next CorStart begins again from each first segment.
        if (PosCor != null)
        {
            StopCoroutine(PosCor);
        }
        PosCor = null;
        if (ScaleCor != null)
        {
            StopCoroutine(ScaleCor);
        }
        ScaleCor = null;
        if (AngleCor != null)
        {
            StopCoroutine(AngleCor);
        }
        AngleCor = null;
        if (ColorCor != null)
        {
            StopCoroutine(ColorCor);
        }
        ColorCor = null;
        if (AdditiveCor != null)
        {
            StopCoroutine(AdditiveCor);
        }
        AdditiveCor = null;
        if (CanvasGroupCor != null)
        {
            StopCoroutine(CanvasGroupCor);
        }
        CanvasGroupCor = null;
        if (UVScrollCor != null)
        {
            StopCoroutine(UVScrollCor);
        }
        UVScrollCor = null;
        if (FunctionCor != null)
        {
            StopCoroutine(FunctionCor);
        }
        FunctionCor = null;
        if (TextCor != null)
        {
            StopCoroutine(TextCor);
        }
        TextCor = null;
        if (UVAnimationCor != null)
        {
            StopCoroutine(UVAnimationCor);
        }
        UVAnimationCor = null;

        isStop = true;

        isPlay_Pos = false;
        isPlay_Scale = false;
        isPlay_Angle = false;
        isPlay_Color = false;
        isPlay_Additive = false;
        isPlay_CanvasGroup = false;
        isPlay_UVScroll = false;
        isPlay_Function = false;
        isPlay_Text = false;
        isPlay_UVAnimation = false;
    }
    /// <summary>
    /// 位置制御のコルーチン
    /// </summary>
    /// <returns>コルーチン</returns>
    public IEnumerator MotionPosCor()
    {
        // The played flag is cleared and the playing flag raised before the InvokeTime wait, so a
        // delayed channel already reports as playing.
        bPlayed_Pos = false;
        isPlay_Pos = true;
        yield return new WaitForSeconds(InvokeTime);
        // offSetTime becomes a fraction of the first segment's duration: 0.5 seconds over a
        // 2-second segment starts at 0.25. Under Random timing this duration is drawn separately
        // from the TimeMax used below.
        float offsetTime = offSetTime / PointRateGet(PosMotionDataList[0], MotionData.ePoint.Start, eVector.t);

        // One pass plays every segment in list order. The do-while repeats passes while IsLoop_Pos
        // is true and checks the flag only between passes.
        do
        {
            for (int m = 0; m < PosMotionDataList.Count; m++)
            {
                // time is the normalised progress through this segment, 0 at its start and 1 at
                // its end. It begins at the carried-over offset rather than at 0.
                float time = offsetTime;

                // All five points are resolved once per segment, so a Random point holds still
                // during its leg and changes on the next pass. The array order Start, Point1,
                // Point2, End, Vec must match the ePoint values used to index it.
                Vector3[] Point = {   new Vector3(PointRateGet(PosMotionDataList[m], MotionData.ePoint.Start, eVector.x)
                                                , PointRateGet(PosMotionDataList[m], MotionData.ePoint.Start, eVector.y)
                                                , PointRateGet(PosMotionDataList[m], MotionData.ePoint.Start, eVector.z)),
                                    new Vector3(PointRateGet(PosMotionDataList[m], MotionData.ePoint.Point1, eVector.x)
                                                , PointRateGet(PosMotionDataList[m], MotionData.ePoint.Point1, eVector.y)
                                                , PointRateGet(PosMotionDataList[m], MotionData.ePoint.Point1, eVector.z)),
                                    new Vector3(PointRateGet(PosMotionDataList[m], MotionData.ePoint.Point2, eVector.x)
                                                , PointRateGet(PosMotionDataList[m], MotionData.ePoint.Point2, eVector.y)
                                                , PointRateGet(PosMotionDataList[m], MotionData.ePoint.Point2, eVector.z)),
                                    new Vector3(PointRateGet(PosMotionDataList[m], MotionData.ePoint.End, eVector.x)
                                                , PointRateGet(PosMotionDataList[m], MotionData.ePoint.End, eVector.y)
                                                , PointRateGet(PosMotionDataList[m], MotionData.ePoint.End, eVector.z)),
                                    new Vector3(PointRateGet(PosMotionDataList[m], MotionData.ePoint.Vec, eVector.x)
                                                , PointRateGet(PosMotionDataList[m], MotionData.ePoint.Vec, eVector.y)
                                                , PointRateGet(PosMotionDataList[m], MotionData.ePoint.Vec, eVector.z))
                                };

                // Snapping to the start point first makes each leg begin from its own start, even
                // if the previous leg ended somewhere else.
                if (PosMotionDataList[m].LocalWorld==MotionData.eLocalWorld.Local)
                {
                    transform.localPosition = Point[(int)MotionData.ePoint.Start];
                }
                else if(PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                {
                    transform.position = Point[(int)MotionData.ePoint.Start];
                }

                // TimeMax is the leg's length in seconds for the curve motions. The Vector and
                // Advance motions use LimitTimeMax and SpeedTimeMax instead.
                float TimeMax = PointRateGet(PosMotionDataList[m], MotionData.ePoint.Start, eVector.t);
                float LimitTimeMax = PointRateGet(PosMotionDataList[m], MotionData.ePoint.Start, eVector.l);
                float SpeedTimeMax = PointRateGet(PosMotionDataList[m], MotionData.ePoint.Start, eVector.s);

                switch (PosMotionDataList[m].motionType)
                {
                    case MotionData.eMotionType.Beziers:

                        // The do-while applies the curve at least once, even when the carried
                        // offset is already above 1.
                        do
                        {
                            if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                            {
                                // The four resolved points go to Curve.GetBezier in Start, Point1,
                                // Point2, End order together with the normalised time.
                                transform.localPosition = Curve.GetBezier(Point[(int)MotionData.ePoint.Start]
                                                                    , Point[(int)MotionData.ePoint.Point1]
                                                                    , Point[(int)MotionData.ePoint.Point2]
                                                                    , Point[(int)MotionData.ePoint.End]
                                                                    , time);
                            }
                            else if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                            {
                                transform.position = Curve.GetBezier(Point[(int)MotionData.ePoint.Start]
                                                                    , Point[(int)MotionData.ePoint.Point1]
                                                                    , Point[(int)MotionData.ePoint.Point2]
                                                                    , Point[(int)MotionData.ePoint.End]
                                                                    , time);
                            }
                            // Progress grows by frame time over duration. With TimeMax 2 at 60
                            // frames per second each frame adds about 0.0083, so the leg takes
                            // about 120 frames.
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);

                        // The loop stops on the first frame past 1 without drawing that value, so
                        // the end point is set here to land exactly on it.
                        if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                        {
                            transform.localPosition = Point[(int)MotionData.ePoint.End];
                        }
                        else if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                        {
                            transform.position = Point[(int)MotionData.ePoint.End];
                        }

                        break;
                    // Hermite passes Start, Point1, Point2 and End to Curve.Hermite in that order.
                    // The role of the middle two points is defined by Curve.
                    case MotionData.eMotionType.Hermite:

                        do
                        {
                            if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                            {
                                transform.localPosition = Curve.Hermite(Point[(int)MotionData.ePoint.Start]
                                                                    , Point[(int)MotionData.ePoint.Point1]
                                                                    , Point[(int)MotionData.ePoint.Point2]
                                                                    , Point[(int)MotionData.ePoint.End]
                                                                    , time);
                            }
                            else if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                            {
                                transform.position = Curve.Hermite(Point[(int)MotionData.ePoint.Start]
                                                                    , Point[(int)MotionData.ePoint.Point1]
                                                                    , Point[(int)MotionData.ePoint.Point2]
                                                                    , Point[(int)MotionData.ePoint.End]
                                                                    , time);
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                        {
                            transform.localPosition = Point[(int)MotionData.ePoint.End];
                        }
                        else if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                        {
                            transform.position = Point[(int)MotionData.ePoint.End];
                        }
                        break;
                    case MotionData.eMotionType.Linear:
                        do
                        {
                            if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                            {
                                // Linear uses only Start and End. Vector3.Lerp clamps time to the
                                // 0 to 1 range, so a carried offset above 1 still gives End.
                                transform.localPosition = Vector3.Lerp(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                            }
                            else if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                            {
                                transform.position = Vector3.Lerp(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                        {
                            transform.localPosition = Point[(int)MotionData.ePoint.End];
                        }
                        else if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                        {
                            transform.position = Point[(int)MotionData.ePoint.End];
                        }

                        break;
                    // Vector adds the normalised Vec direction times Speed on every frame for
                    // Limit seconds, so the distance covered is Speed times the number of frames.
                    // For example, Speed 0.1 over 1 second at 60 frames per second moves about 6
                    // units. The start point is applied first and no end snap follows.
                    case MotionData.eMotionType.Vector:
                        do
                        {
                            if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                            {
                                transform.localPosition += Point[(int)MotionData.ePoint.Vec].normalized * SpeedTimeMax;
                            }
                            else if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                            {
                                transform.position += Point[(int)MotionData.ePoint.Vec].normalized * SpeedTimeMax;
                            }
                                time += Time.deltaTime / LimitTimeMax;
                            yield return null;
                        } while (time <= 1);
                        break;
                    // Advance moves along the transform's current up axis, so a rotation channel
                    // running at the same time steers the path.
                    case MotionData.eMotionType.Advance:
                        do
                        {
                            if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                            {
                                transform.localPosition += transform.up * SpeedTimeMax;
                            }
                            else if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                            {
                                transform.position += transform.up * SpeedTimeMax;
                            }
                            time += Time.deltaTime / LimitTimeMax;
                            yield return null;
                        } while (time <= 1);
                        break;
                    // Spring uses only Start and End. The shape of its motion over time comes from
                    // Curve.Spring.
                    case MotionData.eMotionType.Spring:
                        do
                        {
                            if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                            {
                                transform.localPosition = Curve.Spring(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                            }
                            else if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                            {
                                transform.position = Curve.Spring(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                        {
                            transform.localPosition = Point[(int)MotionData.ePoint.End];
                        }
                        else if (PosMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                        {
                            transform.position = Point[(int)MotionData.ePoint.End];
                        }
                        break;
                }
                // The overshoot past 1 carries into the next leg: a leg that ends at 1.03 starts
                // the next at 0.03, so chained legs and loop passes do not each lose a frame. The
                // amount is in the previous leg's normalised units, so it matches exactly only
                // when neighbouring legs share a duration.
                offsetTime = time - 1;
            }
            // One extra frame separates loop passes and comes before the finish flags.
            yield return null;
        } while (IsLoop_Pos);

        // Reached only when IsLoop_Pos is false after a pass. A coroutine halted by StopMove or
        // CorStart never gets here, so its bPlayed flag keeps its earlier value.
        bPlayed_Pos = true;
        isPlay_Pos = false;
        yield break;
    }
    /// <summary>
    /// 伸縮制御のコルーチン
    /// </summary>
    /// <returns>コルーチン</returns>
    public IEnumerator MotionScaleCor()
    {
        // Follows the same pass, segment and offset structure as the position coroutine, always on
        // local scale and without the Advance motion.
        bPlayed_Scale = false;
        isPlay_Scale = true;
        yield return new WaitForSeconds(InvokeTime);
        float offsetTime = offSetTime / PointRateGet(ScaleMotionDataList[0], MotionData.ePoint.Start, eVector.t);
        do
        {
            for (int m = 0; m < ScaleMotionDataList.Count; m++)
            {
                float time = offsetTime;

                Vector3[] Point = {   new Vector3(PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Start, eVector.x)
                                                , PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Start, eVector.y)
                                                , PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Start, eVector.z)),
                                    new Vector3(PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Point1, eVector.x)
                                                , PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Point1, eVector.y)
                                                , PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Point1, eVector.z)),
                                    new Vector3(PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Point2, eVector.x)
                                                , PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Point2, eVector.y)
                                                , PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Point2, eVector.z)),
                                    new Vector3(PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.End, eVector.x)
                                                , PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.End, eVector.y)
                                                , PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.End, eVector.z)),
                                    new Vector3(PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Vec, eVector.x)
                                                , PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Vec, eVector.y)
                                                , PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Vec, eVector.z))
                                };

                // Scale has no world-space variant, so every step writes localScale.
                transform.localScale = Point[(int)MotionData.ePoint.Start];

                float TimeMax = PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Start, eVector.t);
                float LimitTimeMax = PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Start, eVector.l);
                float SpeedTimeMax = PointRateGet(ScaleMotionDataList[m], MotionData.ePoint.Start, eVector.s);

                switch (ScaleMotionDataList[m].motionType)
                {
                    case MotionData.eMotionType.Beziers:

                        do
                        {
                            transform.localScale = Curve.GetBezier(Point[(int)MotionData.ePoint.Start]
                                                                , Point[(int)MotionData.ePoint.Point1]
                                                                , Point[(int)MotionData.ePoint.Point2]
                                                                , Point[(int)MotionData.ePoint.End]
                                                                , time);
                            // Same progress rule as the position legs: frame time divided by the
                            // leg's duration.
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        transform.localScale = Point[(int)MotionData.ePoint.End];

                        break;
                    case MotionData.eMotionType.Hermite:

                        do
                        {
                            transform.localScale = Curve.Hermite(Point[(int)MotionData.ePoint.Start]
                                                                , Point[(int)MotionData.ePoint.Point1]
                                                                , Point[(int)MotionData.ePoint.Point2]
                                                                , Point[(int)MotionData.ePoint.End]
                                                                , time);
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        transform.localScale = Point[(int)MotionData.ePoint.End];
                        break;
                    case MotionData.eMotionType.Linear:
                        do
                        {
                            transform.localScale = Vector3.Lerp(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        transform.localScale = Point[(int)MotionData.ePoint.End];

                        break;
                    case MotionData.eMotionType.Vector:
                        do
                        {
                            // Vector scale grows each axis by the normalised direction times Speed
                            // every frame. A Vec of (1, 1, 0) normalises to about (0.707, 0.707,
                            // 0), so with Speed 0.01 x and y grow by about 0.007 per frame.
                            transform.localScale += Point[(int)MotionData.ePoint.Vec].normalized * SpeedTimeMax;
                            time += Time.deltaTime / LimitTimeMax;
                            yield return null;
                        } while (time <= 1);
                        break;
                    case MotionData.eMotionType.Spring:
                        do
                        {
                            transform.localScale = Curve.Spring(Point[(int)MotionData.ePoint.Start]
                                                                , Point[(int)MotionData.ePoint.End]
                                                                , time);
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        transform.localScale = Point[(int)MotionData.ePoint.End];
                        break;
                }
                offsetTime = time - 1;
            }
            yield return null;
        } while (IsLoop_Scale);

        bPlayed_Scale = true;
        isPlay_Scale = false;
        yield break;
    }
    /// <summary>
    /// 回転制御のコルーチン
    /// </summary>
    /// <returns>コルーチン</returns>
    public IEnumerator MotionAngleCor()
    {
        // Mirrors the position coroutine on Euler angles, in local or world space per segment,
        // without the Advance motion.
        bPlayed_Angle = false;
        isPlay_Angle = true;
        yield return new WaitForSeconds(InvokeTime);
        float offsetTime = offSetTime / PointRateGet(AngleMotionDataList[0], MotionData.ePoint.Start, eVector.t);
        do
        {
            for (int m = 0; m < AngleMotionDataList.Count; m++)
            {
                float time = offsetTime;

                Vector3[] Point = {   new Vector3(PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Start, eVector.x)
                                                , PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Start, eVector.y)
                                                , PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Start, eVector.z)),
                                    new Vector3(PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Point1, eVector.x)
                                                , PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Point1, eVector.y)
                                                , PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Point1, eVector.z)),
                                    new Vector3(PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Point2, eVector.x)
                                                , PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Point2, eVector.y)
                                                , PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Point2, eVector.z)),
                                    new Vector3(PointRateGet(AngleMotionDataList[m], MotionData.ePoint.End, eVector.x)
                                                , PointRateGet(AngleMotionDataList[m], MotionData.ePoint.End, eVector.y)
                                                , PointRateGet(AngleMotionDataList[m], MotionData.ePoint.End, eVector.z)),
                                    new Vector3(PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Vec, eVector.x)
                                                , PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Vec, eVector.y)
                                                , PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Vec, eVector.z))
                                };

                if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                {
                    // Euler values are interpolated one component at a time rather than as
                    // rotations, so a leg from 350 to 10 turns 340 degrees backwards instead of 20
                    // forwards.
                    transform.localEulerAngles = Point[(int)MotionData.ePoint.Start];
                }
                else if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                {
                    transform.eulerAngles = Point[(int)MotionData.ePoint.Start];
                }

                float TimeMax = PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Start, eVector.t);
                float LimitTimeMax = PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Start, eVector.l);
                float SpeedTimeMax = PointRateGet(AngleMotionDataList[m], MotionData.ePoint.Start, eVector.s);

                switch (AngleMotionDataList[m].motionType)
                {
                    case MotionData.eMotionType.Beziers:

                        do
                        {
                            if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                            {
                                transform.localEulerAngles = Curve.GetBezier(Point[(int)MotionData.ePoint.Start]
                                                                    , Point[(int)MotionData.ePoint.Point1]
                                                                    , Point[(int)MotionData.ePoint.Point2]
                                                                    , Point[(int)MotionData.ePoint.End]
                                                                    , time);
                            }
                            else if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                            {
                                transform.eulerAngles = Curve.GetBezier(Point[(int)MotionData.ePoint.Start]
                                                                    , Point[(int)MotionData.ePoint.Point1]
                                                                    , Point[(int)MotionData.ePoint.Point2]
                                                                    , Point[(int)MotionData.ePoint.End]
                                                                    , time);
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                        {
                            transform.localEulerAngles = Point[(int)MotionData.ePoint.End];
                        }
                        else if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                        {
                            transform.eulerAngles = Point[(int)MotionData.ePoint.End];
                        }
                        break;
                    case MotionData.eMotionType.Hermite:

                        do
                        {
                            if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                            {
                                transform.localEulerAngles = Curve.Hermite(Point[(int)MotionData.ePoint.Start]
                                                                    , Point[(int)MotionData.ePoint.Point1]
                                                                    , Point[(int)MotionData.ePoint.Point2]
                                                                    , Point[(int)MotionData.ePoint.End]
                                                                    , time);
                            }
                            else if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                            {
                                transform.eulerAngles = Curve.Hermite(Point[(int)MotionData.ePoint.Start]
                                                                    , Point[(int)MotionData.ePoint.Point1]
                                                                    , Point[(int)MotionData.ePoint.Point2]
                                                                    , Point[(int)MotionData.ePoint.End]
                                                                    , time);
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                        {
                            transform.localEulerAngles = Point[(int)MotionData.ePoint.End];
                        }
                        else if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                        {
                            transform.eulerAngles = Point[(int)MotionData.ePoint.End];
                        }
                        break;
                    case MotionData.eMotionType.Linear:
                        do
                        {
                            if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                            {
                                transform.localEulerAngles = Vector3.Lerp(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                            }
                            else if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                            {
                                transform.eulerAngles = Vector3.Lerp(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                        {
                            transform.localEulerAngles = Point[(int)MotionData.ePoint.End];
                        }
                        else if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                        {
                            transform.eulerAngles = Point[(int)MotionData.ePoint.End];
                        }

                        break;
                    case MotionData.eMotionType.Vector:
                        do
                        {
                            if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                            {
                                // Vector rotation adds Speed degrees every frame, spread across
                                // the axes by the normalised Vec, while Limit seconds pass.
                                transform.localEulerAngles += Point[(int)MotionData.ePoint.Vec].normalized * SpeedTimeMax;
                            }
                            else if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                            {
                                transform.eulerAngles += Point[(int)MotionData.ePoint.Vec].normalized * SpeedTimeMax;
                            }
                            time += Time.deltaTime / LimitTimeMax;
                            yield return null;
                        } while (time <= 1);
                        break;
                    case MotionData.eMotionType.Spring:
                        do
                        {
                            if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                            {
                                transform.localEulerAngles = Curve.Spring(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                            }
                            else if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                            {
                                transform.eulerAngles = Curve.Spring(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.Local)
                        {
                            transform.localEulerAngles = Point[(int)MotionData.ePoint.End];
                        }
                        else if (AngleMotionDataList[m].LocalWorld == MotionData.eLocalWorld.World)
                        {
                            transform.eulerAngles = Point[(int)MotionData.ePoint.End];
                        }
                        break;
                }
                offsetTime = time - 1;
            }
            yield return null;
        } while (IsLoop_Angle);

        bPlayed_Angle = true;
        isPlay_Angle = false;
        yield break;
    }
    /// <summary>
    /// 色制御のコルーチン
    /// </summary>
    /// <returns>コルーチン</returns>
    public IEnumerator MotionColorCor()
    {
        // With no graphic there is nothing to tint. The coroutine logs and ends before touching
        // isPlay_Color or bPlayed_Color, so bPlayed_Color stays false.
        if(ColorTarget == eColorTarget.Non)
        {
            Debug.LogError(gameObject + " : 色を変える対象がアタッチされてません。");
            yield break;
        }

        bPlayed_Color = false;
        isPlay_Color = true;
        yield return new WaitForSeconds(InvokeTime);
        float offsetTime = offSetTime / PointRateGet(ColorMotionDataList[0], MotionData.ePoint.Start, eVector.t);
        do
        {
            for (int m = 0; m < ColorMotionDataList.Count; m++)
            {
                float time = offsetTime;

                // Colour points are built once per segment. With AlphaOnly their rgb is the
                // graphic's colour at this moment, so alpha-only legs keep whatever tint was set
                // before the leg.
                Color[] Point = {   new Color(PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Start, eVector.r)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Start, eVector.g)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Start, eVector.b)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Start, eVector.a)),
                                    new Color(PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Point1, eVector.r)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Point1, eVector.g)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Point1, eVector.b)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Point1, eVector.a)),
                                    new Color(PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Point2, eVector.r)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Point2, eVector.g)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Point2, eVector.b)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Point2, eVector.a)),
                                    new Color(PointRateGet(ColorMotionDataList[m], MotionData.ePoint.End, eVector.r)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.End, eVector.g)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.End, eVector.b)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.End, eVector.a)),
                                    new Color(PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Vec, eVector.r)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Vec, eVector.g)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Vec, eVector.b)
                                                , PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Vec, eVector.a))
                                };

                // The start colour goes through the target switch because only the field matching
                // ColorTarget is non-null.
                switch (ColorTarget)
                {
                    case eColorTarget.Image:
                        image.color = Point[(int)MotionData.ePoint.Start];
                        break;
                    case eColorTarget.RawImage:
                        rawimage.color = Point[(int)MotionData.ePoint.Start];
                        break;
                    case eColorTarget.SpriteRenderer:
                        spriterenderer.color = Point[(int)MotionData.ePoint.Start];
                        break;
                    case eColorTarget.Text:
                        text.color = Point[(int)MotionData.ePoint.Start];
                        break;
                }
                float TimeMax = PointRateGet(ColorMotionDataList[m], MotionData.ePoint.Start, eVector.t);
                // Colour handles Beziers, Hermite and Linear. A segment of any other motion type
                // only receives its start colour and takes no frames.
                switch (ColorMotionDataList[m].motionType)
                {
                    case MotionData.eMotionType.Beziers:

                        do
                        {
                            // Each component, alpha included, follows its own one-dimensional
                            // Bezier3 through the four point values at the same time. The colour
                            // as a whole therefore traces a cubic curve in RGBA space.
                            Color color = new Color(Curve.Bezier3(Point[(int)MotionData.ePoint.Start].r
                                                    , Point[(int)MotionData.ePoint.Point1].r
                                                    , Point[(int)MotionData.ePoint.Point2].r
                                                    , Point[(int)MotionData.ePoint.End].r
                                                    , time)
                                                    , Curve.Bezier3(Point[(int)MotionData.ePoint.Start].g
                                                    , Point[(int)MotionData.ePoint.Point1].g
                                                    , Point[(int)MotionData.ePoint.Point2].g
                                                    , Point[(int)MotionData.ePoint.End].g
                                                    , time)
                                                    , Curve.Bezier3(Point[(int)MotionData.ePoint.Start].b
                                                    , Point[(int)MotionData.ePoint.Point1].b
                                                    , Point[(int)MotionData.ePoint.Point2].b
                                                    , Point[(int)MotionData.ePoint.End].b
                                                    , time)
                                                    , Curve.Bezier3(Point[(int)MotionData.ePoint.Start].a
                                                    , Point[(int)MotionData.ePoint.Point1].a
                                                    , Point[(int)MotionData.ePoint.Point2].a
                                                    , Point[(int)MotionData.ePoint.End].a
                                                    , time));
                            switch (ColorTarget)
                            {
                                case eColorTarget.Image:
                                    image.color = color;
                                    break;
                                case eColorTarget.RawImage:
                                    rawimage.color = color;
                                    break;
                                case eColorTarget.SpriteRenderer:
                                    spriterenderer.color = color;
                                    break;
                                case eColorTarget.Text:
                                    text.color = color;
                                    break;
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        switch (ColorTarget)
                        {
                            case eColorTarget.Image:
                                image.color = Point[(int)MotionData.ePoint.End];
                                break;
                            case eColorTarget.RawImage:
                                rawimage.color = Point[(int)MotionData.ePoint.End];
                                break;
                            case eColorTarget.SpriteRenderer:
                                spriterenderer.color = Point[(int)MotionData.ePoint.End];
                                break;
                            case eColorTarget.Text:
                                text.color = Point[(int)MotionData.ePoint.End];
                                break;
                        }

                        break;
                    case MotionData.eMotionType.Hermite:

                        do
                        {
                            // Hermite is evaluated per component in the same way, with Point1 and
                            // Point2 as the middle arguments.
                            Color color = new Color(Curve.Hermite(Point[(int)MotionData.ePoint.Start].r
                                                    , Point[(int)MotionData.ePoint.Point1].r
                                                    , Point[(int)MotionData.ePoint.Point2].r
                                                    , Point[(int)MotionData.ePoint.End].r
                                                    , time)
                                                    , Curve.Hermite(Point[(int)MotionData.ePoint.Start].g
                                                    , Point[(int)MotionData.ePoint.Point1].g
                                                    , Point[(int)MotionData.ePoint.Point2].g
                                                    , Point[(int)MotionData.ePoint.End].g
                                                    , time)
                                                    , Curve.Hermite(Point[(int)MotionData.ePoint.Start].b
                                                    , Point[(int)MotionData.ePoint.Point1].b
                                                    , Point[(int)MotionData.ePoint.Point2].b
                                                    , Point[(int)MotionData.ePoint.End].b
                                                    , time)
                                                    , Curve.Hermite(Point[(int)MotionData.ePoint.Start].a
                                                    , Point[(int)MotionData.ePoint.Point1].a
                                                    , Point[(int)MotionData.ePoint.Point2].a
                                                    , Point[(int)MotionData.ePoint.End].a
                                                    , time));

                            switch (ColorTarget)
                            {
                                case eColorTarget.Image:
                                    image.color = color;
                                    break;
                                case eColorTarget.RawImage:
                                    rawimage.color = color;
                                    break;
                                case eColorTarget.SpriteRenderer:
                                    spriterenderer.color = color;
                                    break;
                                case eColorTarget.Text:
                                    text.color = color;
                                    break;
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);

                        switch (ColorTarget)
                        {
                            case eColorTarget.Image:
                                image.color = Point[(int)MotionData.ePoint.End];
                                break;
                            case eColorTarget.RawImage:
                                rawimage.color = Point[(int)MotionData.ePoint.End];
                                break;
                            case eColorTarget.SpriteRenderer:
                                spriterenderer.color = Point[(int)MotionData.ePoint.End];
                                break;
                            case eColorTarget.Text:
                                text.color = Point[(int)MotionData.ePoint.End];
                                break;
                        }
                        break;
                    case MotionData.eMotionType.Linear:
                        do
                        {
                            switch (ColorTarget)
                            {
                                case eColorTarget.Image:
                                    // Color.Lerp clamps time to the 0 to 1 range, so a carried
                                    // offset above 1 still yields End.
                                    image.color = Color.Lerp(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                                    break;
                                case eColorTarget.RawImage:
                                    rawimage.color = Color.Lerp(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                                    break;
                                case eColorTarget.SpriteRenderer:
                                    spriterenderer.color = Color.Lerp(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                                    break;
                                case eColorTarget.Text:
                                    text.color = Color.Lerp(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                                    break;
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        switch (ColorTarget)
                        {
                            case eColorTarget.Image:
                                image.color = Point[(int)MotionData.ePoint.End];
                                break;
                            case eColorTarget.RawImage:
                                rawimage.color = Point[(int)MotionData.ePoint.End];
                                break;
                            case eColorTarget.SpriteRenderer:
                                spriterenderer.color = Point[(int)MotionData.ePoint.End];
                                break;
                            case eColorTarget.Text:
                                text.color = Point[(int)MotionData.ePoint.End];
                                break;
                        }

                        break;
                }
                offsetTime = time - 1;
            }
            yield return null;
        } while (IsLoop_Color);

        bPlayed_Color = true;
        isPlay_Color = false;
        yield break;
    }
    /// <summary>
    /// 加算制御のコルーチン
    /// </summary>
    /// <returns>コルーチン</returns>
    public IEnumerator MotionAdditiveCor()
    {
        // Without addMaterial, either because there were no additive segments at Awake or because
        // the shader was missing, the channel logs and ends without raising its flags.
        if(!addMaterial)
        {
            Debug.LogError(gameObject + " : マテリアルが生成できませんでした。");
            yield break;
        }

        bPlayed_Additive = false;
        isPlay_Additive = true;
        yield return new WaitForSeconds(InvokeTime);
        float offsetTime = offSetTime / PointRateGet(AdditiveMotionDataList[0], MotionData.ePoint.Start, eVector.t);
        do
        {
            for (int m = 0; m < AdditiveMotionDataList.Count; m++)
            {
                float time = offsetTime;

                // Five scalar rates in ePoint order, resolved once per segment.
                float[] Point = {   PointRateGet(AdditiveMotionDataList[m], MotionData.ePoint.Start, eVector.n),
                                    PointRateGet(AdditiveMotionDataList[m], MotionData.ePoint.Point1, eVector.n),
                                    PointRateGet(AdditiveMotionDataList[m], MotionData.ePoint.Point2, eVector.n),
                                    PointRateGet(AdditiveMotionDataList[m], MotionData.ePoint.End, eVector.n),
                                    PointRateGet(AdditiveMotionDataList[m], MotionData.ePoint.Vec, eVector.n)
                                };

                // Each segment assigns addMaterial to the graphic again before writing its start
                // rate. The shader takes over rendering when the first leg begins and stays in
                // place after the channel ends.
                switch (ColorTarget)
                {
                    case eColorTarget.Image:
                        image.material = addMaterial;
                        image.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.Start]);
                        break;
                    case eColorTarget.RawImage:
                        rawimage.material = addMaterial;
                        rawimage.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.Start]);
                        break;
                    case eColorTarget.SpriteRenderer:
                        spriterenderer.material = addMaterial;
                        spriterenderer.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.Start]);
                        break;
                    case eColorTarget.Text:
                        text.material = addMaterial;
                        text.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.Start]);
                        break;
                }

                float TimeMax = PointRateGet(AdditiveMotionDataList[m], MotionData.ePoint.Start, eVector.t);
                // Additive handles Beziers, Hermite, Linear and Spring, and writes the rate to the
                // material property on every frame.
                switch (AdditiveMotionDataList[m].motionType)
                {
                    case MotionData.eMotionType.Beziers:

                        do
                        {
                            switch (ColorTarget)
                            {
                                case eColorTarget.Image:
                                    image.material.SetFloat(ADD_RATE_SHADER_NAME, Curve.Bezier3(Point[(int)MotionData.ePoint.Start]
                                                        , Point[(int)MotionData.ePoint.Point1]
                                                        , Point[(int)MotionData.ePoint.Point2]
                                                        , Point[(int)MotionData.ePoint.End]
                                                        , time));
                                    break;
                                case eColorTarget.RawImage:
                                    rawimage.material.SetFloat(ADD_RATE_SHADER_NAME, Curve.Bezier3(Point[(int)MotionData.ePoint.Start]
                                                        , Point[(int)MotionData.ePoint.Point1]
                                                        , Point[(int)MotionData.ePoint.Point2]
                                                        , Point[(int)MotionData.ePoint.End]
                                                        , time));
                                    break;
                                case eColorTarget.SpriteRenderer:
                                    spriterenderer.material.SetFloat(ADD_RATE_SHADER_NAME, Curve.Bezier3(Point[(int)MotionData.ePoint.Start]
                                                        , Point[(int)MotionData.ePoint.Point1]
                                                        , Point[(int)MotionData.ePoint.Point2]
                                                        , Point[(int)MotionData.ePoint.End]
                                                        , time));
                                    break;
                                case eColorTarget.Text:
                                    text.material.SetFloat(ADD_RATE_SHADER_NAME, Curve.Bezier3(Point[(int)MotionData.ePoint.Start]
                                                        , Point[(int)MotionData.ePoint.Point1]
                                                        , Point[(int)MotionData.ePoint.Point2]
                                                        , Point[(int)MotionData.ePoint.End]
                                                        , time));
                                    break;
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        // The exact End rate is written after the loop because the final in-loop
                        // value lies just short of it.
                        switch (ColorTarget)
                        {
                            case eColorTarget.Image:
                                image.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                            case eColorTarget.RawImage:
                                rawimage.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                            case eColorTarget.SpriteRenderer:
                                spriterenderer.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                            case eColorTarget.Text:
                                text.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                        }
                        break;
                    case MotionData.eMotionType.Hermite:

                        do
                        {
                            switch (ColorTarget)
                            {
                                case eColorTarget.Image:
                                    image.material.SetFloat(ADD_RATE_SHADER_NAME, Curve.Hermite(Point[(int)MotionData.ePoint.Start]
                                                        , Point[(int)MotionData.ePoint.Point1]
                                                        , Point[(int)MotionData.ePoint.Point2]
                                                        , Point[(int)MotionData.ePoint.End]
                                                        , time));
                                    break;
                                case eColorTarget.RawImage:
                                    rawimage.material.SetFloat(ADD_RATE_SHADER_NAME, Curve.Hermite(Point[(int)MotionData.ePoint.Start]
                                                        , Point[(int)MotionData.ePoint.Point1]
                                                        , Point[(int)MotionData.ePoint.Point2]
                                                        , Point[(int)MotionData.ePoint.End]
                                                        , time));
                                    break;
                                case eColorTarget.SpriteRenderer:
                                    spriterenderer.material.SetFloat(ADD_RATE_SHADER_NAME, Curve.Hermite(Point[(int)MotionData.ePoint.Start]
                                                        , Point[(int)MotionData.ePoint.Point1]
                                                        , Point[(int)MotionData.ePoint.Point2]
                                                        , Point[(int)MotionData.ePoint.End]
                                                        , time));
                                    break;
                                case eColorTarget.Text:
                                    text.material.SetFloat(ADD_RATE_SHADER_NAME, Curve.Hermite(Point[(int)MotionData.ePoint.Start]
                                                        , Point[(int)MotionData.ePoint.Point1]
                                                        , Point[(int)MotionData.ePoint.Point2]
                                                        , Point[(int)MotionData.ePoint.End]
                                                        , time));
                                    break;
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        switch (ColorTarget)
                        {
                            case eColorTarget.Image:
                                image.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                            case eColorTarget.RawImage:
                                rawimage.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                            case eColorTarget.SpriteRenderer:
                                spriterenderer.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                            case eColorTarget.Text:
                                text.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                        }
                        break;
                    case MotionData.eMotionType.Linear:
                        do
                        {
                            switch (ColorTarget)
                            {
                                case eColorTarget.Image:
                                    image.material.SetFloat(ADD_RATE_SHADER_NAME, Mathf.Lerp(Point[(int)MotionData.ePoint.Start]
                                                                                            , Point[(int)MotionData.ePoint.End], time));
                                    break;
                                case eColorTarget.RawImage:
                                    rawimage.material.SetFloat(ADD_RATE_SHADER_NAME, Mathf.Lerp(Point[(int)MotionData.ePoint.Start]
                                                                                            , Point[(int)MotionData.ePoint.End], time));
                                    break;
                                case eColorTarget.SpriteRenderer:
                                    spriterenderer.material.SetFloat(ADD_RATE_SHADER_NAME, Mathf.Lerp(Point[(int)MotionData.ePoint.Start]
                                                                                            , Point[(int)MotionData.ePoint.End], time));
                                    break;
                                case eColorTarget.Text:
                                    text.material.SetFloat(ADD_RATE_SHADER_NAME, Mathf.Lerp(Point[(int)MotionData.ePoint.Start]
                                                                                            , Point[(int)MotionData.ePoint.End], time));
                                    break;
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        switch (ColorTarget)
                        {
                            case eColorTarget.Image:
                                image.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                            case eColorTarget.RawImage:
                                rawimage.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                            case eColorTarget.SpriteRenderer:
                                spriterenderer.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                            case eColorTarget.Text:
                                text.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                        }
                        break;
                    case MotionData.eMotionType.Spring:
                        do
                        {
                            switch (ColorTarget)
                            {
                                case eColorTarget.Image:
                                    image.material.SetFloat(ADD_RATE_SHADER_NAME, Curve.Spring(Point[(int)MotionData.ePoint.Start]
                                                        , Point[(int)MotionData.ePoint.End]
                                                        , time));
                                    break;
                                case eColorTarget.RawImage:
                                    rawimage.material.SetFloat(ADD_RATE_SHADER_NAME, Curve.Spring(Point[(int)MotionData.ePoint.Start]
                                                        , Point[(int)MotionData.ePoint.End]
                                                        , time));
                                    break;
                                case eColorTarget.SpriteRenderer:
                                    spriterenderer.material.SetFloat(ADD_RATE_SHADER_NAME, Curve.Spring(Point[(int)MotionData.ePoint.Start]
                                                        , Point[(int)MotionData.ePoint.End]
                                                        , time));
                                    break;
                                case eColorTarget.Text:
                                    text.material.SetFloat(ADD_RATE_SHADER_NAME, Curve.Spring(Point[(int)MotionData.ePoint.Start]
                                                        , Point[(int)MotionData.ePoint.End]
                                                        , time));
                                    break;
                            }
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        switch (ColorTarget)
                        {
                            case eColorTarget.Image:
                                image.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                            case eColorTarget.RawImage:
                                rawimage.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                            case eColorTarget.SpriteRenderer:
                                spriterenderer.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                            case eColorTarget.Text:
                                text.material.SetFloat(ADD_RATE_SHADER_NAME, Point[(int)MotionData.ePoint.End]);
                                break;
                        }
                        break;
                }
                offsetTime = time - 1;
            }
            yield return null;
        } while (IsLoop_Additive);

        bPlayed_Additive = true;
        isPlay_Additive = false;
        yield break;
    }
    /// <summary>
    /// CanvasGroup制御のコルーチン
    /// </summary>
    /// <returns>コルーチン</returns>
    public IEnumerator MotionCanvasGroupCor()
    {
        // Ends at once with an error when Awake found no CanvasGroup, leaving both of its flags
        // untouched.
        if (!canvasgroup)
        {
            Debug.LogError(gameObject + " : CanvasGroupがアタッチされてません。");
            yield break;
        }

        bPlayed_CanvasGroup = false;
        isPlay_CanvasGroup = true;
        yield return new WaitForSeconds(InvokeTime);
        float offsetTime = offSetTime / PointRateGet(CanvasGroupMotionDataList[0], MotionData.ePoint.Start, eVector.t);
        do
        {
            for (int m = 0; m < CanvasGroupMotionDataList.Count; m++)
            {
                float time = offsetTime;

                float[] Point = {   PointRateGet(CanvasGroupMotionDataList[m], MotionData.ePoint.Start, eVector.n),
                                    PointRateGet(CanvasGroupMotionDataList[m], MotionData.ePoint.Point1, eVector.n),
                                    PointRateGet(CanvasGroupMotionDataList[m], MotionData.ePoint.Point2, eVector.n),
                                    PointRateGet(CanvasGroupMotionDataList[m], MotionData.ePoint.End, eVector.n),
                                    PointRateGet(CanvasGroupMotionDataList[m], MotionData.ePoint.Vec, eVector.n)
                                };

                // CanvasGroup alpha sets the opacity of the whole group, so this also fades every
                // child graphic.
                canvasgroup.alpha = Point[(int)MotionData.ePoint.Start];

                float TimeMax = PointRateGet(CanvasGroupMotionDataList[m], MotionData.ePoint.Start, eVector.t);
                // CanvasGroup handles Beziers, Hermite, Linear and Spring. Each branch ends by
                // writing the exact End alpha.
                switch (CanvasGroupMotionDataList[m].motionType)
                {
                    case MotionData.eMotionType.Beziers:

                        do
                        {

                            canvasgroup.alpha = Curve.Bezier3(Point[(int)MotionData.ePoint.Start]
                                                 , Point[(int)MotionData.ePoint.Point1]
                                                 , Point[(int)MotionData.ePoint.Point2]
                                                 , Point[(int)MotionData.ePoint.End]
                                                 , time);
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);

                        canvasgroup.alpha = Point[(int)MotionData.ePoint.End];

                        break;
                    case MotionData.eMotionType.Hermite:

                        do
                        {
                            canvasgroup.alpha = Curve.Hermite(Point[(int)MotionData.ePoint.Start]
                                                , Point[(int)MotionData.ePoint.Point1]
                                                , Point[(int)MotionData.ePoint.Point2]
                                                , Point[(int)MotionData.ePoint.End]
                                                , time);
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        canvasgroup.alpha = Point[(int)MotionData.ePoint.End];
                        break;
                    case MotionData.eMotionType.Linear:
                        do
                        {
                            canvasgroup.alpha = Mathf.Lerp(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        canvasgroup.alpha = Point[(int)MotionData.ePoint.End];

                        break;
                    case MotionData.eMotionType.Spring:
                        do
                        {
                            canvasgroup.alpha = Curve.Spring(Point[(int)MotionData.ePoint.Start], Point[(int)MotionData.ePoint.End], time);
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);
                        canvasgroup.alpha = Point[(int)MotionData.ePoint.End];


                        break;
                }
                offsetTime = time - 1;
            }
            yield return null;
        } while (IsLoop_CanvasGroup);

        bPlayed_CanvasGroup = true;
        isPlay_CanvasGroup = false;
        yield break;
    }
    /// <summary>
    /// UVスクロール制御のコルーチン
    /// </summary>
    /// <returns>コルーチン</returns>
    public IEnumerator MotionUVScrollCor()
    {
        // UV scrolling needs a RawImage, because it works by moving uvRect.
        if (!rawimage)
        {
            Debug.LogError(gameObject + " : RawImageがアタッチされてません。");
            yield break;
        }

        bPlayed_UVScroll = false;
        isPlay_UVScroll = true;
        yield return new WaitForSeconds(InvokeTime);
        // Repeat wrapping makes offsets outside 0 to 1 tile the texture. The scroll depends on
        // this to show a continuous image.
        rawimage.texture.wrapMode = TextureWrapMode.Repeat;
        float offsetTime = offSetTime / PointRateGet(UVScrollDataList[0], MotionData.ePoint.Start, eVector.t);
        do
        {
            for (int m = 0; m < UVScrollDataList.Count; m++)
            {
                float time = offsetTime;

                Vector3[] Point = {   new Vector3(PointRateGet(UVScrollDataList[m], MotionData.ePoint.Start, eVector.x)
                                                , PointRateGet(UVScrollDataList[m], MotionData.ePoint.Start, eVector.y)
                                                , PointRateGet(UVScrollDataList[m], MotionData.ePoint.Start, eVector.z)),
                                    new Vector3(PointRateGet(UVScrollDataList[m], MotionData.ePoint.Point1, eVector.x)
                                                , PointRateGet(UVScrollDataList[m], MotionData.ePoint.Point1, eVector.y)
                                                , PointRateGet(UVScrollDataList[m], MotionData.ePoint.Point1, eVector.z)),
                                    new Vector3(PointRateGet(UVScrollDataList[m], MotionData.ePoint.Point2, eVector.x)
                                                , PointRateGet(UVScrollDataList[m], MotionData.ePoint.Point2, eVector.y)
                                                , PointRateGet(UVScrollDataList[m], MotionData.ePoint.Point2, eVector.z)),
                                    new Vector3(PointRateGet(UVScrollDataList[m], MotionData.ePoint.End, eVector.x)
                                                , PointRateGet(UVScrollDataList[m], MotionData.ePoint.End, eVector.y)
                                                , PointRateGet(UVScrollDataList[m], MotionData.ePoint.End, eVector.z)),
                                    new Vector3(PointRateGet(UVScrollDataList[m], MotionData.ePoint.Vec, eVector.x)
                                                , PointRateGet(UVScrollDataList[m], MotionData.ePoint.Vec, eVector.y)
                                                , PointRateGet(UVScrollDataList[m], MotionData.ePoint.Vec, eVector.z))
                                };

                // Each leg first shows the start offset at a 1 x 1 size, which is the whole
                // texture exactly once.
                rawimage.uvRect = new Rect(Point[(int)MotionData.ePoint.Start].x, Point[(int)MotionData.ePoint.Start].y, 1.0f, 1.0f);

                float x = 0;
                float y = 0;
                // Only the sign of each Vec component matters. Vec (0.3, -2) gives EndRect (1,
                // -1): a shift of exactly one texture repeat along each axis per leg.
                if(Point[(int)MotionData.ePoint.Vec].x>0)
                {
                    x = 1;
                }
                else if(Point[(int)MotionData.ePoint.Vec].x<0)
                {
                    x = -1;
                }
                if(Point[(int)MotionData.ePoint.Vec].y>0)
                {
                    y = 1;
                }
                else if(Point[(int)MotionData.ePoint.Vec].y<0)
                {
                    y = -1;
                }
                Vector2 EndRect = new Vector2(x, y);

                float TimeMax = PointRateGet(UVScrollDataList[m], MotionData.ePoint.Start, eVector.t);
                switch (UVScrollDataList[m].motionType)
                {
                    case MotionData.eMotionType.Beziers:

                        break;
                    case MotionData.eMotionType.Hermite:

                        break;
                    case MotionData.eMotionType.Linear:

                        break;
                    // Vector lerps the offset from 0 toward EndRect over TimeMax seconds. With
                    // Repeat wrapping an offset of 1 shows the same image as 0, so a looped scroll
                    // joins without a visible jump.
                    case MotionData.eMotionType.Vector:
                        do
                        {
                            rawimage.uvRect = new Rect(Mathf.Lerp(0, EndRect.x, time), Mathf.Lerp(0, EndRect.y, time), 1.0f, 1.0f);
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);

                        rawimage.uvRect = new Rect(EndRect.x, EndRect.y, 1.0f, 1.0f);
                        break;
                    case MotionData.eMotionType.Spring:

                        break;
                }
                offsetTime = time - 1;
            }
            yield return null;

        } while (IsLoop_UVScroll);

        bPlayed_UVScroll = true;
        isPlay_UVScroll = false;

        yield break;
    }
    /// <summary>
    /// 関数呼び出し制御のコルーチン
    /// </summary>
    /// <returns>コルーチン</returns>
    public IEnumerator MotionFunctionCor()
    {
        // Function calls are scheduled in elapsed seconds rather than normalised time, and
        // offSetTime is not applied to this channel.
        bPlayed_Function = false;
        isPlay_Function = true;
        yield return new WaitForSeconds(InvokeTime);
        do
        {
            // time counts real seconds from the start of this pass and restarts at 0 on every loop
            // pass.
            float time = 0;
            List<bool> bMessageEnd = new List<bool> { };

            for (int m = 0; m < FunctionDataList.Count; m++)
            {
                // Each entry's fire time is resolved once per pass and written back into its Time
                // array. A Random UpdateTime is therefore drawn again each pass and stays fixed
                // within it.
                FunctionDataList[m].Time[(int)MotionData.eTime.UpdateTime] = PointRateGet(FunctionDataList[m], MotionData.ePoint.Start, eVector.u);
                bMessageEnd.Add(false);
            }
            // The pass ends once every entry has fired. An empty list ends it after one frame,
            // because Contains(false) is then false.
            do
            {
                for (int m = 0; m < FunctionDataList.Count; m++)
                {
                    // Entries are checked in list order and each fires at most once per pass, on
                    // the first frame whose elapsed time has reached its UpdateTime. With entries
                    // at 0.5 and 0.2 at 60 frames per second, the second fires on about frame 13
                    // and the first on about frame 31.
                    if (FunctionDataList[m].Time[(int)MotionData.eTime.UpdateTime] <= time && !bMessageEnd[m])
                    {
                        // SendMessage calls the named method on every MonoBehaviour of the
                        // target's GameObject.
                        FunctionDataList[m].FunctionTarget.SendMessage(FunctionDataList[m].FunctionName);
                        bMessageEnd[m] = true;
                    }
                }
                time += Time.deltaTime;
                yield return null;
            } while (bMessageEnd.Contains(false));
            yield return null;
        } while (IsLoop_Function);

        bPlayed_Function = true;
        isPlay_Function = false;
        yield break;
    }
    /// <summary>
    /// 文章表示制御のコルーチン
    /// </summary>
    /// <returns>コルーチン</returns>
    public IEnumerator MotionTextCor()
    {
        // The text channel needs a Text component. Awake caches one only when no Image, RawImage
        // or SpriteRenderer was found first.
        if (!text)
        {
            Debug.LogError(gameObject + " : Textがアタッチされてません。");
            yield break;
        }

        bPlayed_Text = false;
        isPlay_Text = true;
        yield return new WaitForSeconds(InvokeTime);
        do
        {
            float time = 0;
            List<bool> bMessageEnd = new List<bool> { };

            for (int m = 0; m < TextDataList.Count; m++)
            {
                // Fire times are resolved and stored once per pass, in the same way as in the
                // function channel.
                TextDataList[m].Time[(int)MotionData.eTime.UpdateTime] = PointRateGet(TextDataList[m], MotionData.ePoint.Start, eVector.u);
                bMessageEnd.Add(false);
            }
            // Each pass starts from InitText, so Add entries append to a fresh base rather than to
            // the previous pass's output.
            text.text = InitText;
            do
            {
                for (int m = 0; m < TextDataList.Count; m++)
                {
                    if (TextDataList[m].Time[(int)MotionData.eTime.UpdateTime] <= time && !bMessageEnd[m])
                    {
                        // Update replaces the whole text and Add appends to it. Entries that come
                        // due in the same frame apply in list order, so an Update listed after an
                        // Add wipes out the appended part.
                        switch(TextDataList[m].TextCreate)
                        {
                            case MotionData.eTextCreate.Update:
                                text.text = TextDataList[m].NewText;
                                break;
                            case MotionData.eTextCreate.Add:
                                text.text += TextDataList[m].NewText;
                                break;
                        }
                        
                        bMessageEnd[m] = true;
                    }
                }
                time += Time.deltaTime;
                yield return null;
            } while (bMessageEnd.Contains(false));
            yield return null;
        } while (IsLoop_Text);
        bPlayed_Text = true;
        isPlay_Text = false;
        yield break;
    }
    /// <summary>
    /// UVアニメーションのコルーチン
    /// </summary>
    /// <returns>コルーチン</returns>
    public IEnumerator MotionUVAnimationCor()
    {
        // Frame animation needs a RawImage, because it selects sheet cells through uvRect.
        if (!rawimage)
        {
            Debug.LogError(gameObject + " : RawImageがアタッチされてません。");
            yield break;
        }

        bPlayed_UVAnimation = false;
        isPlay_UVAnimation = true;
        yield return new WaitForSeconds(InvokeTime);
        // Converted to a fraction of the first segment's duration, in the same way as the curve
        // channels.
        float offsetTime = offSetTime / PointRateGet(UVAnimationDataList[0], MotionData.ePoint.Start, eVector.t);
        do
        {
            for (int m = 0; m < UVAnimationDataList.Count; m++)
            {
                // Each leg first shows StartUVNo and records it in NowUVNo.
                rawimage.uvRect = new Rect(OffsetGet(UVAnimationDataList[m].UVCut, UVAnimationDataList[m].StartUVNo)
                                        , ScaleGet(UVAnimationDataList[m].UVCut, UVAnimationDataList[m].StartUVNo));
                UVAnimationDataList[m].NowUVNo = UVAnimationDataList[m].StartUVNo;

                float time = offsetTime;

                float TimeMax = PointRateGet(UVAnimationDataList[m], MotionData.ePoint.Start, eVector.t);
                // UVMax is the number of frames cycled: the whole sheet, such as 8 on a 4 x 2
                // sheet, or with Custom size the inclusive span from AnimationSize_Min to
                // AnimationSize_Max, so 2 to 5 gives 4.
                int UVMax = (int)(UVAnimationDataList[m].UVCut.x * UVAnimationDataList[m].UVCut.y);

                if(UVAnimationDataList[m].UVAnimationSize == MotionData.eUVAnimationSize.Custom)
                {
                    UVMax = UVAnimationDataList[m].AnimationSize_Max - UVAnimationDataList[m].AnimationSize_Min + 1;
                }

                switch (UVAnimationDataList[m].UVAnimationType)
                {
                    case MotionData.eUVAnimationType.Slide:
                        do
                        {
                            // The Min terms cancel, leaving floor(time times UVMax) plus
                            // StartUVNo, and a single subtraction of UVMax keeps the result inside
                            // the range. On an 8-frame sheet with Min 0 and StartUVNo 2, time 0.5
                            // gives 6 and time 0.9 gives 9, wrapped to 1.
                            int no = (int)(time * UVMax) + UVAnimationDataList[m].AnimationSize_Min + (UVAnimationDataList[m].StartUVNo- UVAnimationDataList[m].AnimationSize_Min);
                            if (no >= UVAnimationDataList[m].AnimationSize_Min + UVMax)
                            {
                                no -= UVMax;
                            }
                            rawimage.uvRect = new Rect(OffsetGet(UVAnimationDataList[m].UVCut, no), ScaleGet(UVAnimationDataList[m].UVCut, no));
                            UVAnimationDataList[m].NowUVNo = no;
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);

                        break;
                    case MotionData.eUVAnimationType.ReturnSlide:
                        do
                        {
                            // ReturnSlide runs the same index backwards. On an 8-frame sheet from
                            // frame 2, time 0 gives 10, wrapped to 2, and the frames then count
                            // down 1, 0, 7, 6 and so on back to 2.
                            int no = (int)((1f - time) * UVMax) + UVAnimationDataList[m].AnimationSize_Min + (UVAnimationDataList[m].StartUVNo- UVAnimationDataList[m].AnimationSize_Min);
                            if (no >= UVAnimationDataList[m].AnimationSize_Min + UVMax)
                            {
                                no -= UVMax;
                            }
                            rawimage.uvRect = new Rect(OffsetGet(UVAnimationDataList[m].UVCut, no), ScaleGet(UVAnimationDataList[m].UVCut, no));
                            UVAnimationDataList[m].NowUVNo = no;
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);

                        break;
                    case MotionData.eUVAnimationType.Stop:
                        do
                        {
                            // Stop holds StartUVNo for TimeMax seconds, keeping both the shown
                            // frame and NowUVNo fixed.
                            int no = UVAnimationDataList[m].StartUVNo;
                            rawimage.uvRect = new Rect(OffsetGet(UVAnimationDataList[m].UVCut, no), ScaleGet(UVAnimationDataList[m].UVCut, no));
                            UVAnimationDataList[m].NowUVNo = no;
                            time += Time.deltaTime / TimeMax;
                            yield return null;
                        } while (time <= 1);

                        break;
                }
                // The overshoot past 1 carries into the next leg, in the same way as the curve
                // channels.
                offsetTime = time - 1;
            }
            yield return null;
        } while (IsLoop_UVAnimation);

        bPlayed_UVAnimation = true;
        isPlay_UVAnimation = false;
        yield break;
    }
    /// <summary>
    /// 自分自身を削除する
    /// </summary>
    public void Delete()
    {
        // Playing flags are cleared first because Destroy only takes effect at the end of the
        // frame, so code that reads them in the meantime sees the channels as stopped. OnDisable
        // and OnDestroy then run, and OnDestroy releases addMaterial.
        isPlay_Pos = false;
        isPlay_Scale = false;
        isPlay_Angle = false;
        isPlay_Color = false;
        isPlay_Additive = false;
        isPlay_CanvasGroup = false;
        isPlay_UVScroll = false;
        isPlay_Function = false;
        isPlay_Text = false;
        isPlay_UVAnimation = false;

        Destroy(gameObject);
    }
    /// <summary>
    /// 自分自身を非表示にする
    /// </summary>
    public void ActiveFalse()
    {
        // Deactivating the object runs OnDisable, which rewinds every channel to its first
        // segment's start, and Unity stops this object's coroutines. With bPlayOnAwake set, the
        // next activation replays from the beginning.
        gameObject.SetActive(false);
    }
}
