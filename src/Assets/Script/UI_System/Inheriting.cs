/*
 * Shows this device's user ID and handover code, and asks the server for a code when the saved one
 * is still the placeholder. It also lets the player enter another device's ID and code to take
 * over that account. Entering runs in three steps: a local check and a validate request, a YES/NO
 * confirmation that calls back into OnYES or OnNO on this object, and an accept request whose
 * response replaces the stored user ID and token. The ID and code stay in fields from the validate
 * step to OnYES, so the accept sends exactly what was validated, even if the inputs are edited in
 * between.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

/// <summary>
/// 引き継ぎ(Other_UIの引き継ぎ画面)
/// この端末のユーザーIDと引き継ぎコードを見せる／他の端末のユーザーIDとコードを入れて、そのデータを引き継ぐ
/// </summary>
public class Inheriting : MonoBehaviour, IYESNOMessage
{
    // 引き継ぎコードが未発行のときの表示
    private const string NO_CODE = "--------";

    public Text UserIdText;             // この端末のユーザーID
    public Text PasswordText;           // この端末の引き継ぎコード
    public InputField UserIdInput;      // 引き継ぐユーザーIDの入力
    public InputField PasswordInput;    // 引き継ぐコードの入力

    /// <summary>
    /// Set by InheritingValidate and read by OnYES; a failed TryParse also writes 0 here.
    /// </summary>
    private int nUserId;                // 確認できたユーザーID
    private string Password = string.Empty;

    /// <summary>
    /// 引き継ぎ画面の初期化(コードが未発行なら発行する)
    /// </summary>
    public void InheritingIssueInit()
    {
        UserIdText.text = UserManager.userdata.UserId.ToString();
        PasswordText.text = SaveData.GetInternalData().InheritingCode;

        // The placeholder means no code has been issued yet; a saved real code skips the request.
        if (SaveData.GetInternalData().InheritingCode == NO_CODE)
        {
            StartCoroutine(Common.SendData(new Inheriting_Issue(), InheritingIssueRequest));
        }
    }

    /// <summary>
    /// 引き継ぎコード発行レスポンス
    /// </summary>
    public void InheritingIssueRequest(string Request)
    {
        Inheriting_Issue res = JsonConvert.DeserializeObject<Inheriting_Issue>(Request);

        // On error the placeholder stays saved and shown, so the next InheritingIssueInit asks
        // again.
        if (res.ErrorCheck())
        {
            return;
        }

        // The code is saved before it is shown, so later visits read it without a request.
        SaveData.GetInternalData().InheritingCode = res.Type.Function.password;
        SaveData.Save();
        PasswordText.text = res.Type.Function.password;
    }

    /// <summary>
    /// 引き継ぐボタン：入力したユーザーIDとコードを確認する
    /// </summary>
    public void InheritingValidate()
    {
        Password = PasswordInput.text.Trim();
        // A non-numeric ID or an empty code is rejected here with no request, e.g. " 12a " fails
        // TryParse.
        if (!int.TryParse(UserIdInput.text.Trim(), out nUserId) || Password == string.Empty)
        {
            WrongView();
            return;
        }

        StartCoroutine(Common.SendData(new Inheriting_Validate(Password, nUserId), InheritingValidateRequest));
    }

    /// <summary>
    /// 確認レスポンス：正しければ引き継ぐか聞く
    /// </summary>
    public void InheritingValidateRequest(string Request)
    {
        Inheriting_Validate res = JsonConvert.DeserializeObject<Inheriting_Validate>(Request);

        // A rejected pair shows the same message as bad local input.
        if (res.Type.Function.isError)
        {
            WrongView();
            return;
        }

        // Passing gameObject makes the YESNO dialog call OnYES or OnNO on this component.
        SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask("確認".localize(), "本当に良いですか？".localize() + "\n\n" + "引き継ぎ後の注意１".localize(), MessageManager.eMessageType.YESNO, gameObject));
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// ユーザーIDかコードが違う
    /// </summary>
    private void WrongView()
    {
        SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask("エラー".localize(), "ユーザーIDかパスワードが違います。".localize()));
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// 引き継ぐ
    /// </summary>
    public void OnYES(int id)
    {
        SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();
        StartCoroutine(Common.SendData(new Inheriting_Accept(Password, nUserId), InheritingAcceptRequest));
    }

    public void OnNO(int id)
    {
        SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();
    }

    /// <summary>
    /// 引き継ぎレスポンス：引き継いだユーザーで保存して、タイトルに戻る
    /// </summary>
    public void InheritingAcceptRequest(string Request)
    {
        Inheriting_Accept res = JsonConvert.DeserializeObject<Inheriting_Accept>(Request);

        if (res.ErrorCheck())
        {
            return;
        }

        // The new ID and token go both into memory and into encrypted prefs, so they survive a
        // restart.
        UserManager.userdata.UserId = res.Type.Function.user_id;
        EncryptedPlayerPrefs.SaveInt(UserManager.USER_ID_KEY, res.Type.Function.user_id);
        UserManager.userdata.Token = res.Type.Function.token;
        EncryptedPlayerPrefs.SaveString(UserManager.TOKEN_KEY, res.Type.Function.token);

        // この端末のコードは前のユーザーのもの
        SaveData.GetInternalData().InheritingCode = NO_CODE;
        SaveData.Save();

        SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask("確認".localize(), "引き継ぎが完了しました。".localize() + "\n\n" + "タイトルに戻ります。".localize(), MessageManager.eMessageType.OK, null, 0, true));
    }
}
