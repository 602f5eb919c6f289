/*
 * Drives an event scoreboard panel that compares a left and a right team on two counts,
 * creature_count and game_score. Init fills the title, period, team names, formatted counts and
 * two fill gauges from the EventData it is given. It also sets what the close button does by Id:
 * Id 0 destroys the panel, and Id 1 opens the result screen. The reward, overview and result
 * sub-panels instead read NowEventData or ResultEventData from the UserManager on
 * GameStateManager.Instance. Each handler toggles its GameObject and ends with
 * ButtonSystem.ButtonEventEnd.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class EventStatus : MonoBehaviour
{
    public Text TitleText;
    public Text PeriodText;
    public Text MyTeamText;
    public Text LeftTeamText;
    public Text RightTeamText;
    public Text LeftCnt1Text;
    public Text RightCnt1Text;
    public Text LeftCnt2Text;
    public Text RightCnt2Text;
    public Text MiniGameTitleText;
    public GameObject RewardButton;
    public Image Cnt1Gauge;
    public Image Cnt2Gauge;
    public Image TeamFrame;
    /// <summary>
    /// Init only ever assigns element 1, so the array needs at least two sprites.
    /// </summary>
    public Sprite[] TeamFrameSprite = new Sprite[2];
    public GameObject RewardCheckObj;
    public Text collect_win_coinText;
    public Text collect_lose_coinText;
    public Text game_win_coinText;
    public Text game_lose_coinText;
    public Text RewardCheck_MinigameText;
    public GameObject OverviewObj;
    public Text OverviewPeriod;
    public Text OverviewMiniGame;
    public Text OverviewText;
    public ButtonSystem CloseButton;
    public GameObject QuestionButton;
    public GameObject EventResultObj;
    public Text ResultMyTeam1;
    public Text ResultMyTeam2;
    public Text ResultCnt1;
    public Text ResultCnt2;
    public Text ResultCnt2Title;
    public Text ResultCoin;
    public Color ResultWinColor;
    public Color ResultLoseColor;

    /// <summary>
    /// Cached totals set by Init: Left is scores[0] and Right is scores[1], Cnt1 holds
    /// creature_count and Cnt2 holds game_score.
    /// </summary>
    private ulong LeftCnt1 = 0;
    private ulong LeftCnt2 = 0;
    private ulong RightCnt1 = 0;
    private ulong RightCnt2 = 0;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int Id, EventData data)
    {
        // Only Id 0 and 1 are handled; any other Id leaves the title, buttons and close listener
        // untouched, while the rest of Init still runs.
        switch (Id)
        {
            case 0:
                TitleText.LocalizeTextSet("現在の成績");
                RewardButton.SetActive(true);
                QuestionButton.SetActive(true);
                CloseButton.Event.AddListener(() => { Close(); });
                break;
            case 1:
                TitleText.LocalizeTextSet("今回の成績");
                RewardButton.SetActive(false);
                QuestionButton.SetActive(false);
                // In result mode, closing leads to the result screen instead of destroying the
                // panel; EventResultClose destroys it afterwards.
                CloseButton.Event.AddListener(() => { EventResultOpen(); });
                break;
        }

        PeriodText.LocalizeFontSet();
        PeriodText.text = data.event_start_date + "  ～ \n     " + data.event_end_date;
        // team_id is used directly as an index here, so it must be a valid position in
        // join_team_strings.
        MyTeamText.LocalizeTextSet(data.join_team_strings[data.team_id]);

        MyTeamText.color = Color.white;

        TeamFrame.sprite = TeamFrameSprite[1];

        // scores must hold at least two entries; element 0 feeds the left column and element 1 the
        // right.
        LeftCnt1 = data.scores[0].creature_count;
        LeftCnt2 = data.scores[0].game_score;
        RightCnt1 = data.scores[1].creature_count;
        RightCnt2 = data.scores[1].game_score;

        LeftTeamText.LocalizeTextSet(data.join_team_strings[0]);
        RightTeamText.LocalizeTextSet(data.join_team_strings[1]);

        // "N0" formats with group separators and no decimals, for example 1234567 becomes
        // "1,234,567" under a culture that groups with commas.
        LeftCnt1Text.text = LeftCnt1.ToString("N0");
        RightCnt1Text.text = RightCnt1.ToString("N0");
        LeftCnt2Text.text = LeftCnt2.ToString("N0");
        RightCnt2Text.text = RightCnt2.ToString("N0");

        ulong Cnt1All = LeftCnt1 + RightCnt1;
        // The gauge shows the left share of the total, e.g. 30 left and 10 right gives 30 / 40 =
        // 0.75; when both are 0 it shows an even 0.5 instead of dividing by zero.
        float Percent1 = Cnt1All == 0 ? 0.5f : System.Convert.ToSingle(LeftCnt1) / System.Convert.ToSingle(Cnt1All);

        Cnt1Gauge.fillAmount = Percent1;

        ulong Cnt2All = LeftCnt2 + RightCnt2;
        float Percent2 = Cnt2All == 0 ? 0.5f : System.Convert.ToSingle(LeftCnt2) / System.Convert.ToSingle(Cnt2All);

        Cnt2Gauge.fillAmount = Percent2;

        MiniGameTitleText.LocalizeFontSet();
        // select_game indexes GameStatusData.MiniGameName; RewardCheckOpen builds the same label
        // the same way.
        MiniGameTitleText.text = GameStatusData.MiniGameName[data.select_game].localize() + " " + "総合スコア".localize();
    }

    public void RewardCheckOpen()
    {
        // Reads the manager's NowEventData rather than the data passed to Init, so it shows the
        // current event's reward values.
        var data = GameStateManager.Instance.GetComponent<UserManager>().NowEventData;

        RewardCheckObj.SetActive(true);

        collect_win_coinText.text = data.reward_collect_win_coin.ToString();
        collect_lose_coinText.text = data.reward_collect_lose_coin.ToString();
        game_win_coinText.text = data.reward_game_win_coin.ToString();
        game_lose_coinText.text = data.reward_game_lose_coin.ToString();
        RewardCheck_MinigameText.text = GameStatusData.MiniGameName[data.select_game].localize() + " " + "総合スコア".localize();
        RewardCheck_MinigameText.LocalizeFontSet();

        ButtonSystem.ButtonEventEnd();
    }

    public void RewardCheckClose()
    {
        RewardCheckObj.SetActive(false);

        ButtonSystem.ButtonEventEnd();
    }



    public void OverviewOpen()
    {
        var data = GameStateManager.Instance.GetComponent<UserManager>().NowEventData;

        OverviewPeriod.text = data.event_start_date + "　～　" + data.event_end_date;


        OverviewText.text = data.event_content;
        OverviewText.LocalizeFontSet();


        OverviewMiniGame.LocalizeTextSet(GameStatusData.MiniGameName[data.select_game]);

        OverviewObj.SetActive(true);

        ButtonSystem.ButtonEventEnd();
    }

    public void OverviewClose()
    {
        OverviewObj.SetActive(false);
        ButtonSystem.ButtonEventEnd();
    }

    public void EventResultOpen()
    {
        // Uses ResultEventData, a separate record from the NowEventData the other sub-panels read.
        var data = GameStateManager.Instance.GetComponent<UserManager>().ResultEventData;

        int coin = 0;
        EventResultObj.SetActive(true);

        ResultMyTeam1.LocalizeTextSet(data.join_team_strings[data.team_id]);
        ResultMyTeam2.LocalizeTextSet(data.join_team_strings[data.team_id]);



        // Left wins on creature_count; the player's team counts as the left side only when team_id
        // equals join_teams[0], so otherwise the left win is the player's loss.
        if (data.scores[0].creature_count > data.scores[1].creature_count)
        {
            if (data.team_id == data.join_teams[0])
            {
                ResultCnt1.LocalizeTextSet("勝利！");
                ResultCnt1.color = ResultWinColor;
                coin += data.reward_collect_win_coin;
            }
            else
            {
                ResultCnt1.LocalizeTextSet("敗北…");
                ResultCnt1.color = ResultLoseColor;
                coin += data.reward_collect_lose_coin;
            }
        }
        else if (data.scores[0].creature_count < data.scores[1].creature_count)
        {
            if (data.team_id == data.join_teams[0])
            {
                ResultCnt1.LocalizeTextSet("敗北…");
                ResultCnt1.color = ResultLoseColor;
                coin += data.reward_collect_lose_coin;
            }
            else
            {
                ResultCnt1.LocalizeTextSet("勝利！");
                ResultCnt1.color = ResultWinColor;
                coin += data.reward_collect_win_coin;
            }
        }
        else
        {
            ResultCnt1.LocalizeTextSet("引き分け");
            ResultCnt1.color = Color.black;
            // A draw pays the truncated average of the win and lose rewards, e.g. 100 and 51 give
            // 151 / 2 = 75.
            coin += (data.reward_collect_win_coin + data.reward_collect_lose_coin) / 2;
        }

        // Same left/right comparison as above, applied to game_score with the game rewards.
        if (data.scores[0].game_score > data.scores[1].game_score)
        {
            if (data.team_id == data.join_teams[0])
            {
                ResultCnt2.LocalizeTextSet("勝利！");
                ResultCnt2.color = ResultWinColor;
                coin += data.reward_game_win_coin;
            }
            else
            {
                ResultCnt2.LocalizeTextSet("敗北…");
                ResultCnt2.color = ResultLoseColor;
                coin += data.reward_game_lose_coin;
            }
        }
        else if (data.scores[0].game_score < data.scores[1].game_score)
        {
            if (data.team_id == data.join_teams[0])
            {
                ResultCnt2.LocalizeTextSet("敗北…");
                ResultCnt2.color = ResultLoseColor;
                coin += data.reward_game_lose_coin;
            }
            else
            {
                ResultCnt2.LocalizeTextSet("勝利！");
                ResultCnt2.color = ResultWinColor;
                coin += data.reward_game_win_coin;
            }
        }
        else
        {
            ResultCnt2.LocalizeTextSet("引き分け");
            ResultCnt2.color = Color.white;
            coin += (data.reward_game_win_coin + data.reward_game_lose_coin) / 2;
        }
 

        ResultCnt2Title.text = GameStatusData.MiniGameName[data.select_game].localize() + "総合スコア".localize();
        ResultCnt2Title.LocalizeFontSet();
        // coin is the sum of both outcomes, e.g. a collect win of 100 plus a game loss of 20 shows
        // 120.
        ResultCoin.text = coin + " " + "コインプレゼント！".localize();
        ResultCoin.LocalizeFontSet();

        ButtonSystem.ButtonEventEnd();
    }

    public void EventResultClose()
    {
        EventResultObj.SetActive(false);
        // Close destroys the whole panel, so dismissing the result also removes the scoreboard.
        Close();
        ButtonSystem.ButtonEventEnd();
    }

    public void Close()
    {
        // Unity defers the object's destruction to the end of the frame, so the ButtonEventEnd
        // call below still runs.
        Destroy(gameObject);

        ButtonSystem.ButtonEventEnd();
    }

}
