/// <summary>
/// 左右の向き（Main の昼夜の流れの向きにも使う）
/// </summary>
public class Plant_Move
{
    /// <summary>
    /// 向き
    /// </summary>
    public enum eMoveStat
    {
        Left,
        Right,
    }
}
