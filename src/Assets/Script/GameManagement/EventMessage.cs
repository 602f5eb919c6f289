/*
 * Drives an event entry dialog. Start copies the current event data and shows the overview;
 * closing the overview reveals the two-team choice, and picking a side asks for confirmation
 * through MessageManager. The confirmation's id is the team index, 0 for left and 1 for right, and
 * it travels through OnYES into the join request. The reply shows either the joined team or an
 * error. A NO answer brings the team choice back, and acknowledging the success message destroys
 * the dialog.
 */
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EventMessage : MonoBehaviour,IYESNOMessage,IOKMessage
{
    #region 変数
    public GameObject InSessionObj;
    public GameObject OverviewObj;
    public Text OverviewPeriod;
    public Text OverviewMiniGame;
    

    public GameObject RewardCheckObj;
    public Text collect_win_coinText;
    public Text collect_lose_coinText;
    public Text game_win_coinText;
    public Text game_lose_coinText;
    public Text RewardCheck_MinigameText;

    public GameObject SelectTeamObj;
    public Text LeftTeamText;
    public Text RightTeamText;
    public Text LeftTeamButtonText;
    public Text RightTeamButtonText;

    public Text OverviewText;
    /// <summary>
    /// Placeholder until Start replaces it with the user's current event; every handler reads team
    /// names, the mini-game and rewards from it.
    /// </summary>
    EventData Eventdata = new EventData();
    #endregion
    #region イベントjoin
    public void EventJoin(int team)
    {
        // SendData passes the reply string to EventJoinRequest, running on this component.
        base.StartCoroutine(Common.SendData<Event_Join>(new Event_Join(Eventdata.event_id,team), new UnityEngine.Events.UnityAction<string>(this.EventJoinRequest)));
    }

    public void EventJoinRequest(string Request)
    {
        Event_Join re = JsonConvert.DeserializeObject<Event_Join>(Request);
        // If ErrorCheck reports a problem, the open confirmation stays open and nothing else
        // happens.
        if (re.ErrorCheck()) return;

        SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();

        switch(re.Type.Function.resultCode)
        {
            case ResultCode.success:
                // The team name shown comes from the reply's teamId, not from the button pressed,
                // so it must be a valid index into join_team_strings; the OK answer goes to OnOK
                // on this object.
                SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask("\n" + TextExtension.localize(Eventdata.join_team_strings[re.Type.Function.teamId]), TextExtension.localize("チームに入りました。"), MessageManager.eMessageType.OK, this.gameObject, 0));
                break;
            case ResultCode.error_parameter:
                // Each error case shows a message and returns early, so bEventStart keeps its
                // value; success and any result code not listed fall through to clear it.
                SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("エラーが発生しました。") + "\n\n" + TextExtension.localize("タイトルに戻ります。")));
                return;
            //セッション
            case ResultCode.error_session:
                SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("エラーが発生しました。") + "\n\n" + TextExtension.localize("タイトルに戻ります。")));
                return;
            //レコードが存在しない。
            case ResultCode.error_not_exist_record:
                SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("エラーが発生しました。") + "\n\n" + TextExtension.localize("タイトルに戻ります。")));
                return;
            //ユーザーがアクティブの値でない。
            case ResultCode.user_not_active:
                SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask(TextExtension.localize("エラー"), TextExtension.localize("エラーが発生しました。") + "\n\n" + TextExtension.localize("タイトルに戻ります。")));
                return;
        }

        SaveData.GetInternalData().bEventStart = false;
        SaveData.Save();
    }
    #endregion

    // Use this for initialization
    void Start ()
    {
        // Read from UserManager on the GameStateManager's object. join_team_strings needs at least
        // two entries, and select_game must index MiniGameName, for this method and the team
        // screens to work.
        Eventdata = SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<UserManager>().NowEventData;
        // The period is shown as the start and end dates joined by a full-width tilde between
        // full-width spaces.
        OverviewPeriod.text = Eventdata.event_start_date + "　～　" + Eventdata.event_end_date;
        TextExtension.LocalizeTextSet(OverviewMiniGame, GameStatusData.MiniGameName[Eventdata.select_game], 0, null);
        OverviewText.text = Eventdata.event_content;
        TextExtension.LocalizeFontSet(OverviewText, 0);
        OverviewObj.SetActive(true);
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void LeftSelectButton()
    {
        SelectTeamObj.SetActive(false);
        // The id 0 given here comes back to OnYES or OnNO, where it stands for the left team.
        SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask("\n" + TextExtension.localize(Eventdata.join_team_strings[0]), TextExtension.localize("チームに入ります。")+ "\n" + TextExtension.localize("本当に良いですか？"), MessageManager.eMessageType.YESNO, this.gameObject, 0));
        ButtonSystem.ButtonEventEnd();
    }

    public void RightSelectButton()
    {
        SelectTeamObj.SetActive(false);
        SingletonMonoBehaviour<MessageManager>.Instance.MessageView(new MessageManager.MessageTask("\n" + TextExtension.localize(Eventdata.join_team_strings[1]), TextExtension.localize("チームに入ります。") + "\n" + TextExtension.localize("本当に良いですか？"), MessageManager.eMessageType.YESNO, this.gameObject, 1));

        ButtonSystem.ButtonEventEnd();
    }

    public void OverviewClose()
    {
        OverviewObj.SetActive(false);
        SelectTeamObj.SetActive(true);
        // Team labels are refilled each time the choice is shown; OnNO repeats these same four
        // calls.
        TextExtension.LocalizeTextSet(LeftTeamText, Eventdata.join_team_strings[0], 0, null);
        TextExtension.LocalizeTextSet(RightTeamText, Eventdata.join_team_strings[1], 0, null);
        TextExtension.LocalizeTextSet(LeftTeamButtonText, Eventdata.join_team_strings[0], 0, null);
        TextExtension.LocalizeTextSet(RightTeamButtonText, Eventdata.join_team_strings[1], 0, null);

        ButtonSystem.ButtonEventEnd();
    }

    public void RewardCheckOpen()
    {
        RewardCheckObj.SetActive(true);
        collect_win_coinText.text = Eventdata.reward_collect_win_coin.ToString();
        collect_lose_coinText.text = Eventdata.reward_collect_lose_coin.ToString();
        game_win_coinText.text = Eventdata.reward_game_win_coin.ToString();
        game_lose_coinText.text = Eventdata.reward_game_lose_coin.ToString();
        // The mini-game name and the overall-score label are localised separately and then joined.
        RewardCheck_MinigameText.text = TextExtension.localize(GameStatusData.MiniGameName[Eventdata.select_game]) + TextExtension.localize("総合スコア");
        TextExtension.LocalizeFontSet(RewardCheck_MinigameText, 0);

        ButtonSystem.ButtonEventEnd();
    }

    public void RewardCheckClose()
    {
        RewardCheckObj.SetActive(false);
        ButtonSystem.ButtonEventEnd();
    }

    public void InSessionEnd()
    {
        // Unlike the button handlers, this does not call ButtonSystem.ButtonEventEnd.
        InSessionObj.SetActive(false);
    }

    #region IYESNOMessageの実装
    public void OnOK(int id)
    {
        SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();
        // Any id closes the message and removes the whole dialog, which ends the flow after a
        // successful join.
        Destroy(this.gameObject);
    }

    public void OnYES(int id)
    {
        // id is the team index set by LeftSelectButton or RightSelectButton.
        EventJoin(id);
    }

    public void OnNO(int id)
    {
        // Declining closes the confirmation and restores the team choice that the select buttons
        // hid.
        SingletonMonoBehaviour<MessageManager>.Instance.MessageClose();
        SelectTeamObj.SetActive(true);
        TextExtension.LocalizeTextSet(LeftTeamText, Eventdata.join_team_strings[0], 0, null);
        TextExtension.LocalizeTextSet(RightTeamText, Eventdata.join_team_strings[1], 0, null);
        TextExtension.LocalizeTextSet(LeftTeamButtonText, Eventdata.join_team_strings[0], 0, null);
        TextExtension.LocalizeTextSet(RightTeamButtonText, Eventdata.join_team_strings[1], 0, null);
    }
    #endregion
}
