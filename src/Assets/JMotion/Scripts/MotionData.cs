using UnityEngine;
using System;

/// <summary>
/// モーションのデータ
/// </summary>
[System.Serializable]
public class MotionData
{
    /// <summary>
    /// 演出内容
    /// </summary>
    public enum eType
    {
        Pos,                // 位置
        Scale,          // 拡縮
        Angle,        // 回転
        Color,       // 色
        Additive,       // 加算色
        CanvasGroup,
        UVScroll,   // UVスクロール
        Function,
        Text,       // テキスト
        UVAnimation,    // UVアニメーション
    };

    public eType type;

    /// <summary>
    /// モーションの種別
    /// </summary>
    public enum eMotionType
    {
        Linear,      // 線形補完
        Beziers,    // ベジェ曲線
        Hermite,   // エルミート曲線
        Vector, // 速度
        Advance,    // 加減速
        Spring, // ばね
    };
    [SerializeField]
    public eMotionType motionType;

    /// <summary>
    /// UV派生タイプ
    /// </summary>
    [System.Serializable]
    public enum eUVAnimationType
    {
        Slide,  // スライド
        ReturnSlide,    // 戻りスライド
        Stop,   // ストップ
    }
    public bool AlphaOnly;

    /// <summary>
    /// Function用のターゲット
    /// </summary>
    public MonoBehaviour FunctionTarget;
    public string FunctionName;

    /// <summary>
    /// 座標軸タイプ
    /// </summary>
    [System.Serializable]
    public enum eLocalWorld
    {
        Local,      // ローカル座標
        World,      // ワールド座標
    }
    public eLocalWorld LocalWorld;

    /// <summary>
    /// テキストの生成タイプ
    /// </summary>
    [System.Serializable]
    public enum eTextCreate
    {
        Add,    // 追加
        Update, // 更新
    }
    //テキスト
    public eTextCreate TextCreate;
    public string NewText;

    //UV
    //最初のUV番号		
    public int StartUVNo;
    public int StartUVNo_Min;
    public int StartUVNo_Max;
    //現在のUV番号
    public int NowUVNo;
    //UV番号の抽選タイプ
    public ePointType UVNoType;
    //UVアニメの動作タイプ
    public eUVAnimationType UVAnimationType;
    //UV切れ目
    public Vector2 UVCut;

    //UVアニメのサイズタイプ
    [System.Serializable]
    public enum eUVAnimationSize
    {
        All,    // すべて
        Custom, // カスタム
    }
    public eUVAnimationSize UVAnimationSize;
    public int AnimationSize_Min;
    public int AnimationSize_Max;

    /// <summary>
    /// ポイントタイプ
    /// </summary>
    [System.Serializable]
    public enum ePointType
    {
        Normal, // 通常
        Random, // ランダム
        NowPoint,   // 現在値
    }

    /// <summary>
    /// ポイント
    /// </summary>
    [System.Serializable]
    public enum ePoint
    {
        Start,    // 開始
        Point1,     // ポイント１（ベジェ・エルミート）
        Point2,     // ポイント２（ベジェ・エルミート）
        End,      // 終了
        Vec,      // 方向
        Max,
    };
    public Vector3[] Point = new Vector3[(int)ePoint.Max];
    public Vector3[] Point_Min = new Vector3[(int)ePoint.Max];
    public Vector3[] Point_Max = new Vector3[(int)ePoint.Max];
    public Color[] PointColor = new Color[(int)ePoint.Max];
    public Color[] PointColor_Min = new Color[(int)ePoint.Max];
    public Color[] PointColor_Max = new Color[(int)ePoint.Max];
    public float[] PointRate = new float[(int)ePoint.Max];
    public float[] PointRate_Min = new float[(int)ePoint.Max];
    public float[] PointRate_Max = new float[(int)ePoint.Max];
    public ePointType[] PointType = new ePointType[(int)ePoint.Max];

    /// <summary>
    /// 時間
    /// </summary>
    [System.Serializable]
    public enum eTime
    {
        Time,   // 時間
        Speed,  // スピード
        Limit,  // リミット
        UpdateTime, // 更新の周期
        Max,
    };
    public float[] Time = new float[(int)eTime.Max];
    public float[] Time_Min = new float[(int)eTime.Max];
    public float[] Time_Max = new float[(int)eTime.Max];
    public ePointType[] TimeType = new ePointType[(int)eTime.Max];
}
