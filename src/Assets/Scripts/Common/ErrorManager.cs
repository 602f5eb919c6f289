/// <summary>
/// サーバAPIでのエラーチェックerrorクラス
/// </summary>
public class ErrorManager
{
    /// <summary>
    ///エラーチェックerrorクラス
    /// </summary>
    /// <param name="isError">エラー状態フラグ</param>
    /// <param name="Code">エラーコード</param>
    public bool ErrorView(bool isError, string Code) {
        // A false flag shows nothing and returns false.
        if (isError) {

            // Shows a localized error dialog of the OK type whose text ends with the support code
            // in brackets, such as [3-1].
            SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask("エラー".localize(), "エラーが発生しました。".localize() + "\n\n" + "タイトルに戻ります。".localize() + "\n\n" + "サポートコード".localize() + "\n" + "[" + Code + "]", MessageManager.eMessageType.OK, null, 0, true));

            // True tells the caller an error was shown.
            return true;

        }
        
        return false;

    }
}
