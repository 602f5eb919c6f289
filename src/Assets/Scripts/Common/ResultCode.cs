/// <summary>
/// サーバーの結果コード（event.join の resultCode など）
/// -1:システムエラー　0:イベント期間外　1:エントリー済　2:エントリー成功
/// </summary>
public static class ResultCode
{
    /// <summary>成功（エントリー成功）</summary>
    public const int success = 2;
    /// <summary>パラメータが不正</summary>
    public const int error_parameter = 100;
    /// <summary>セッションが不正</summary>
    public const int error_session = 101;
    /// <summary>レコードが存在しない</summary>
    public const int error_not_exist_record = 102;
    /// <summary>ユーザーがアクティブの値でない</summary>
    public const int user_not_active = 103;
}
