using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲームのパラメータ
/// </summary>
public static class GameStatusData
{
    /// <summary>
    /// ミニゲームの番号（MiniGame_OneScore の添字）
    /// </summary>
    public enum eMiniGame_OneScore
    {
        Index_Bike,         // 自転車
        Index_Panel,        // パネル
        Index_Gomi,         // ゴミ分別
        Index_Cloth,        // 服
        Index_Rendaryoku,   // 連打
    }

    /// <summary>
    /// ミニゲームの記録（SaveData の MiniGame_Score の2つ目の添字）
    /// </summary>
    public enum eMiniGame_Score
    {
        Old = 0,        // 前回
        Best = 1,       // 最高
        PlayCnt = 2,    // プレイ回数
    }

    /// <summary>
    /// バッテリーの最大時間（秒）。バッテリーの保ちレベル 0～12、1レベル30分
    /// </summary>
    public static readonly float[] BatteryStatus = {
        30 * 60f, 60 * 60f, 90 * 60f, 120 * 60f, 150 * 60f, 180 * 60f, 210 * 60f,
        240 * 60f, 270 * 60f, 300 * 60f, 330 * 60f, 360 * 60f, 390 * 60f,
    };

    /// <summary>
    /// 明るさ（パワー 0～4）ごとの生き物の来やすさ（待ち時間を割る）
    /// </summary>
    public static readonly float[] LightPowerPercent = { 1.0f, 1.2f, 1.4f, 1.7f, 2.0f };

    /// <summary>
    /// 明るさ（パワー 0～4）ごとのレアリティ抽選の重み [パワー, レア]
    /// </summary>
    public static readonly float[,] LightPowerEstablishment = {
        { 70, 22, 7, 1 },
        { 65, 24, 9, 2 },
        { 60, 26, 11, 3 },
        { 55, 28, 13, 4 },
        { 50, 30, 15, 5 },
    };

    /// <summary>
    /// 生き物が来る間隔（秒）、フィーバー中の間隔（秒）
    /// </summary>
    public static readonly float CreatureWait = 5f;
    public static readonly float FeverCreatureWait = 1.5f;

    /// <summary>
    /// 昼・夜の来やすさ（待ち時間を割る。夜のほうが来る）
    /// </summary>
    public static readonly float DaytimePercent = 0.8f;
    public static readonly float NightPercent = 1.2f;

    /// <summary>
    /// 画面にいられる数（これを超えるとレアはコモンと入れ替わる）。配置場所の数と同じにする
    /// </summary>
    public static readonly int ScreenSpace = 8;

    /// <summary>
    /// レアリティごとに画面にいられる数
    /// </summary>
    public static readonly int[] RareSpace = { 6, 3, 2, 1 };

    /// <summary>
    /// レアリティごとのコイン
    /// </summary>
    public static readonly int[] RareCoin = { 1, 3, 10, 30 };

    /// <summary>
    /// レアリティ名（多言語キー）
    /// </summary>
    public static readonly string[] RareName = { "ノーマル", "レア", "スーパーレア", "レジェンド" };

    /// <summary>
    /// 色の名前（多言語キー）。7 は色が複数
    /// </summary>
    public static readonly string[] ColorName = { "しろ", "あか", "オレンジ", "みどり", "みずいろ", "あお", "むらさき", "いろいろ" };

    /// <summary>
    /// ライトの色（色番号 0～6）
    /// </summary>
    public static readonly Color[] LightColor = {
        new Color(1f, 0.95f, 0.8f),     // しろ
        new Color(1f, 0.35f, 0.35f),    // あか
        new Color(1f, 0.65f, 0.25f),    // オレンジ
        new Color(0.45f, 1f, 0.45f),    // みどり
        new Color(0.5f, 0.9f, 1f),      // みずいろ
        new Color(0.35f, 0.5f, 1f),     // あお
        new Color(0.75f, 0.45f, 1f),    // むらさき
    };

    /// <summary>
    /// フィーバーの長さ（秒）、次のフィーバーまでの待ち（時間）
    /// </summary>
    public static readonly float FeverTime = 180f;
    public static readonly int FeverWaitTime = 3;

    /// <summary>
    /// ホームのBGM（音の名前）とその名前（多言語キー）
    /// </summary>
    public static readonly string[] HomeBGMList = { "BGM_Home_1", "BGM_Home_2", "BGM_Home_3" };
    public static readonly string[] HomeBGMNameList = { "よるのさんぽ", "ほしぞら", "ホタルのうた" };

    /// <summary>
    /// ミニゲーム名（多言語キー）
    /// </summary>
    public static readonly string[] MiniGameName = { "じてんしゃ発電", "パネルタッチ", "ゴミの分別", "服のつくろい", "れんだ充電" };

    /// <summary>
    /// ミニゲームのクリアライン（30秒で届く点）
    /// </summary>
    public static readonly int[] MiniGame_ClearLine = { 300, 250, 150, 120, 300 };

    /// <summary>
    /// ミニゲームの1回の点（自転車1周・パネル1枚・ゴミ1個・服1回・ゲージ1本）
    /// </summary>
    public static readonly float[] MiniGame_OneScore = { 10, 10, 10, 2, 100 };

    /// <summary>
    /// スロットのコイン（絵柄の番号 1～6 がそろったとき。0 ははずれ）
    /// </summary>
    public static readonly int[] SlotCoin = { 50, 100, 150, 200, 300, 500, 1000 };

    /// <summary>
    /// 公開している生き物・ライトの No
    /// </summary>
    public static readonly List<int> ReleaseCreature = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
    public static readonly List<int> ReleaseLightModel = new List<int> { 1, 2, 3, 4 };
}
