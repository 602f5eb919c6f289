/*
 * Counts requests in flight to show the connecting overlay, hides the startup load screen when
 * asked, and asks the player whether to retry a failed request. Each RetryAsk queues its callback
 * and shows a YES/NO dialog. The answer goes to the oldest queued callback, and a NO also sets
 * ConnectingCancel and returns to the title once no request or state change is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 通信中の表示と、起動時のロード画面
/// </summary>
public class ConnectingManager : SingletonMonoBehaviour<ConnectingManager>, IYESNOMessage
{
    public static ConnectingManager connectingManager;

    /// <summary>
    /// 通信失敗で再接続しなかった
    /// </summary>
    public static bool ConnectingCancel = false;

    // 通信中の表示
    public GameObject ConnectingObj;
    // 起動時のロード画面
    public GameObject LoadViewObj;

    /// <summary>
    /// Counts nested ConnectingStart calls; the overlay stays up until each one has had its
    /// ConnectingEnd.
    /// </summary>
    private int nConnectingCnt = 0;
    // 再接続を聞いている通信の答え先(箱の順)
    private Queue<UnityAction<bool>> retryAnswer = new Queue<UnityAction<bool>>();

    void Awake()
    {
        connectingManager = this;
        ConnectingObj.SetActive(false);
    }

    public bool isConnecting()
    {
        return nConnectingCnt > 0;
    }

    public void ConnectingStart()
    {
        nConnectingCnt++;
        ConnectingObj.SetActive(true);
    }

    public void ConnectingEnd()
    {
        // The floor at 0 means an extra End cannot push the count negative and hide the overlay
        // during a later Start.
        nConnectingCnt = Mathf.Max(0, nConnectingCnt - 1);
        ConnectingObj.SetActive(nConnectingCnt > 0);
    }

    /// <summary>
    /// 起動時のロード画面を終わる
    /// </summary>
    public void LoadViewEnd()
    {
        LoadViewObj.SetActive(false);
    }

    /// <summary>
    /// 通信失敗時、再接続するか聞く
    /// </summary>
    public void RetryAsk(UnityAction<bool> answer)
    {
        retryAnswer.Enqueue(answer);
        SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask("通信エラー".localize(), "通信に失敗しました。".localize() + "\n" + "再接続しますか？".localize(), MessageManager.eMessageType.YESNO, gameObject));
    }

    public void OnYES(int id)
    {
        SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();
        // Callbacks are answered in the order RetryAsk queued them.
        retryAnswer.Dequeue()(true);
    }

    public void OnNO(int id)
    {
        SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();
        ConnectingCancel = true;
        retryAnswer.Dequeue()(false);
        StartCoroutine(BackToTitle());
    }

    // 通信を待っていた処理(ステートチェンジも)がキャンセルを見てから、タイトルに戻る
    private IEnumerator BackToTitle()
    {
        yield return new WaitWhile(() => isConnecting() || SingletonMonoBehaviour<GameStateManager>.Instance.GetisStateChange());
        // One more frame passes after the wait ends, before the title state change.
        yield return null;
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Title, -1, true);
    }
}
