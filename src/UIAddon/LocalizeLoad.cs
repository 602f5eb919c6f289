/// <summary>
/// パス：GarrirelGames/Scripts/Common/UIAddon/LocalizeLoad
/// 多言語の言語設定
/// </summary>
public class LocalizeLoad
{
    /// <summary>
    /// 言語（名前はそのままサーバーに送る。番号は Resources/Localize/Localize.json の並び）
    /// </summary>
    public enum eLanguage
    {
        Japanese,
        English,
        ChineseSimplified,
        ChineseTraditional,
        Hindi,
        Korean,
        Spanish,
        Arabic,
    }

    /// <summary>
    /// 現在の言語
    /// </summary>
    public static eLanguage NowLanguage = eLanguage.Japanese;
}
