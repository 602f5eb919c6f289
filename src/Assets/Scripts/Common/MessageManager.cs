/*
 * Shows queued message boxes one at a time. MessageView enqueues a box; if none is open, NextView
 * dequeues it, fills the texts and turns on the OK or YES/NO buttons. The button handlers pass the
 * box's id to an IOKMessage or IYESNOMessage on its Target. With no such handler the box closes;
 * with one, the box stays open until MessageClose is called. A non-null NowTask marks a box as
 * open. Each step releases the ButtonSystem lock so the box's own buttons can be pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// OKボタンのメッセージを受け取る
/// </summary>
public interface IOKMessage
{
    void OnOK(int id);
}

/// <summary>
/// YES/NOボタンのメッセージを受け取る
/// </summary>
public interface IYESNOMessage
{
    void OnYES(int id);
    void OnNO(int id);
}

/// <summary>
/// メッセージボックスの管理(一度に一つ、順番に表示)
/// </summary>
public class MessageManager : SingletonMonoBehaviour<MessageManager>
{
    /// <summary>
    /// Every type except OK uses the YES/NO buttons. The two ad types replace the title and message
    /// with fixed text.
    /// </summary>
    public enum eMessageType
    {
        OK,         // OKのみ
        YESNO,      // はい・いいえ
        ADS_Coin,   // 動画広告でコイン
        ADS_Fever,  // 動画広告でフィーバー
    }

    public class MessageTask
    {
        public string Title;
        public string Message;
        public eMessageType Type;
        public GameObject Target;
        public int Id;
        public bool BackToTitle;

        /// <summary>
        /// Target may be null; the answer then just closes the box.
        /// </summary>
        public MessageTask(string title, string message, eMessageType type = eMessageType.OK, GameObject target = null, int id = 0, bool backToTitle = false)
        {
            Title = title;
            Message = message;
            Type = type;
            Target = target;
            Id = id;
            BackToTitle = backToTitle;
        }
    }

    public GameObject MessageObj;
    public Text TitleText;
    public Text MessageText;
    public GameObject OKButtonObj;
    public GameObject YESNOButtonObj;

    private Queue<MessageTask> TaskList = new Queue<MessageTask>();
    /// <summary>
    /// The box on screen, or null when none is open; this is the only check for whether a new box
    /// can be shown at once.
    /// </summary>
    private MessageTask NowTask = null;

    void Awake()
    {
        // Hidden at start, so the first NextView is what reveals the box.
        MessageObj.SetActive(false);
    }

    /// <summary>
    /// メッセージを表示(表示中なら後で表示)
    /// </summary>
    public void MessageView(MessageTask task)
    {
        TaskList.Enqueue(task);
        // While a box is open, the new one waits in the queue until MessageClose reaches it.
        if (NowTask == null)
        {
            NextView();
        }
    }

    private void NextView()
    {
        // An empty queue clears NowTask and hides the box; this is also how closing the last box
        // hides it.
        if (TaskList.Count == 0)
        {
            NowTask = null;
            MessageObj.SetActive(false);
            return;
        }

        NowTask = TaskList.Dequeue();

        switch (NowTask.Type)
        {
            case eMessageType.ADS_Coin:
                TitleText.text = "確認".localize();
                MessageText.text = "動画を見てコインをもらいますか？".localize();
                break;
            case eMessageType.ADS_Fever:
                TitleText.text = "確認".localize();
                MessageText.text = "動画を見てフィーバータイムにしますか？".localize();
                break;
            default:
                TitleText.text = NowTask.Title;
                MessageText.text = NowTask.Message;
                break;
        }
        OKButtonObj.SetActive(NowTask.Type == eMessageType.OK);
        YESNOButtonObj.SetActive(NowTask.Type != eMessageType.OK);
        MessageObj.SetActive(true);
        // 箱が出たら、そこに至ったボタンのイベントは終わり(箱に答えられるように)
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// 表示中のメッセージを閉じる
    /// </summary>
    public void MessageClose()
    {
        if (NowTask == null)
        {
            return;
        }
        // NowTask is cleared before NextView so that an empty queue hides the box. The guard above
        // makes a second close do nothing.
        NowTask = null;
        TitleText.text = string.Empty;
        MessageText.text = string.Empty;
        NextView();
    }

    /// <summary>
    /// バッジ獲得のお知らせ
    /// </summary>
    public void TitleBadgeGetView()
    {
        MessageView(new MessageTask("確認".localize(), "称号を獲得しました！".localize()));
    }

    public void OKButton()
    {
        MessageTask task = NowTask;
        if (task != null && task.Type == eMessageType.OK)
        {
            // A Target without an IOKMessage counts as no target, so the box closes itself.
            IOKMessage target = task.Target ? task.Target.GetComponent<IOKMessage>() : null;
            if (target != null)
            {
                target.OnOK(task.Id);
            }
            else
            {
                MessageClose();
            }

            // The return to the title happens after either the close or the handler call,
            // whichever ran.
            if (task.BackToTitle)
            {
                SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Title, -1, true);
            }
        }
        // The lock is released even when no OK box is open.
        ButtonSystem.ButtonEventEnd();
    }

    public void YESButton()
    {
        Answer(true);
    }

    public void NOButton()
    {
        Answer(false);
    }

    private void Answer(bool yes)
    {
        MessageTask task = NowTask;
        if (task != null && task.Type != eMessageType.OK)
        {
            // With no handler, both YES and NO just close the box. With a handler, the box stays
            // open after its call until something closes it.
            IYESNOMessage target = task.Target ? task.Target.GetComponent<IYESNOMessage>() : null;
            if (target == null)
            {
                MessageClose();
            }
            else if (yes)
            {
                target.OnYES(task.Id);
            }
            else
            {
                target.OnNO(task.Id);
            }
        }
        ButtonSystem.ButtonEventEnd();
    }
}
