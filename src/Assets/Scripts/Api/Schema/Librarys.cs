/// <summary>
/// 通信スキーマが using static で読み込む共通ライブラリ（中身なし）
/// </summary>
public static class Librarys
{
}

/// <summary>
/// 通信スキーマが using static で読み込む共通ライブラリ（中身なし）
/// </summary>
public static class Lib_Cmn
{
}
