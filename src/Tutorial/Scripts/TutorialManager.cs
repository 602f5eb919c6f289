/*
 * Runs the new-player tutorial as a saved step number. TutorialStateChange clamps a step and saves
 * it to InternalSaveData.nTutorialNo. It then tells ButtonSystem which button id the step allows
 * and shows the step's localized message, with the next button only on the first and last steps.
 * NextButton moves on from Start and ends the tutorial from End_MiniGame, while Update moves from
 * End_Photo to End_BGSelect once the game has left BGSelect. Update acts only while
 * bTutorialActive is true, and TutorialEnd clears that flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新しいプレイヤーのチュートリアル(写真、背景、ミニゲームの順に案内する)
/// 進み具合は InternalSaveData.nTutorialNo に保存(-1で終了)
/// </summary>
public class TutorialManager : SingletonMonoBehaviour<TutorialManager>
{
    public enum eTutorialState
    {
        Start,              // ようこそ
        Start_Photo,        // カメラで写真を撮る
        End_Photo,          // 写真を撮った：背景を変える
        End_BGSelect,       // 背景を変えた：ミニゲームへ
        End_LightSelect,    // ミニゲームを選ぶ
        End_MiniGameSelect, // ミニゲームで遊ぶ
        End_MiniGame,       // おしまい
    }

    // 各ステートで押せるボタンの番号(ButtonSystem.id)
    private static readonly int[] TutorialIdList = { 0, 1, 2, 3, 2, 4, 5 };

    // 各ステートの案内
    private static readonly string[] TutorialMessage =
    {
        "ネコライトへようこそ！",
        "カメラボタンで写真を撮ってみよう！",
        "メニューから背景を変えてみよう！",
        "ミニゲームでライトを充電しよう！",
        "ミニゲームを選んでね！",
        "ミニゲームで遊んでみよう！",
        "これでチュートリアルはおしまい！",
    };

    /// <summary>
    /// チュートリアル中ならtrue
    /// </summary>
    public bool bTutorialActive = false;

    public GameObject TutorialObj;
    public Text MessageText;
    public GameObject NextButtonObj;

    /// <summary>
    /// 初期化(タイトルで呼ぶ)
    /// </summary>
    public void Init()
    {
        bTutorialActive = false;
        TutorialObj.SetActive(false);
    }

    public bool GetisTutorial()
    {
        return bTutorialActive;
    }

    public int GetTutorialState()
    {
        // The step is read from save data, so it survives a restart; after TutorialEnd it is -1,
        // which matches no eTutorialState.
        return SaveData.GetInternalData().nTutorialNo;
    }

    public void TutorialStateChange(eTutorialState state)
    {
        TutorialStateChange((int)state);
    }

    /// <summary>
    /// ステートを変えて、案内を表示
    /// </summary>
    public void TutorialStateChange(int state)
    {
        // Steps outside the tables are pinned to their ends: -1 gives Start (0) and 9 gives
        // End_MiniGame (6), so both arrays get an index in range.
        state = Mathf.Clamp(state, 0, TutorialIdList.Length - 1);
        SaveData.GetInternalData().nTutorialNo = state;
        SaveData.Save();

        // End_Photo and End_LightSelect both map to button id 2 here.
        ButtonSystem.nTutorialId = TutorialIdList[state];

        TutorialObj.SetActive(true);
        MessageText.LocalizeTextSet(TutorialMessage[state]);
        // Next is shown only on the two steps that NextButton handles; on any other step,
        // NextButton would change nothing.
        NextButtonObj.SetActive(state == (int)eTutorialState.Start || state == (int)eTutorialState.End_MiniGame);
    }

    void Update()
    {
        if (!bTutorialActive)
        {
            return;
        }

        // 背景選択から出たら、背景の案内は終わり
        GameStateManager manager = SingletonMonoBehaviour<GameStateManager>.Instance;
        // GetisStateChange must be false, so the step waits until the move out of BGSelect has
        // finished. Once the step becomes End_BGSelect, this test fails, so it fires only once.
        if (GetTutorialState() == (int)eTutorialState.End_Photo && !manager.GetisStateChange()
            && manager.GetOldState() == GameStateManager.eGameState.BGSelect && manager.GetNowState() != GameStateManager.eGameState.BGSelect)
        {
            TutorialStateChange(eTutorialState.End_BGSelect);
        }
    }

    /// <summary>
    /// 次へボタン
    /// </summary>
    public void NextButton()
    {
        if (GetTutorialState() == (int)eTutorialState.Start)
        {
            TutorialStateChange(eTutorialState.Start_Photo);
        }
        else if (GetTutorialState() == (int)eTutorialState.End_MiniGame)
        {
            TutorialEnd();
        }
        // This runs on every press, even on a step that NextButton does not handle, so the button
        // event is always closed.
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// チュートリアル終了
    /// </summary>
    private void TutorialEnd()
    {
        bTutorialActive = false;
        // -1 marks the tutorial as finished in the save and puts GetTutorialState outside every
        // step.
        SaveData.GetInternalData().nTutorialNo = -1;
        SaveData.Save();
        TutorialObj.SetActive(false);
    }
}
