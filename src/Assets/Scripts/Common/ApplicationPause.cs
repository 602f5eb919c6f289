/*
 * Responds to the app's pause and resume signals based on the state GameStateManager reports. On
 * pause it saves time through the TimeManager on the same object; in Main it also pauses Main and
 * its swarm. On resume it flags the TimeManager and asks it to apply the elapsed time. Any state
 * other than Main and MiniGameSelect does nothing in either direction.
 */
using UnityEngine;

/// <summary>
/// アプリの一時停止と再開(ホームとミニゲームセレクトの時間を保存し、再開時に経過時間を反映する)
/// </summary>
public class ApplicationPause : MonoBehaviour
{
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            OnPauseMove();
        }
        else
        {
            OnResumeMove();
        }
    }

    /// <summary>
    /// 一時停止(ホームやミニゲームセレクトを離れる時も)：時間と状態を保存
    /// </summary>
    public void OnPauseMove()
    {
        GameStateManager.eGameState state = SingletonMonoBehaviour<GameStateManager>.Instance.GetNowState();
        TimeManager time = GetComponent<TimeManager>();

        if (state == GameStateManager.eGameState.Main)
        {
            // Time is saved before Main is paused, and it is saved even when no Main object is
            // found.
            time.PauseTimeSave();

            GameObject obj = GameStateManager.GetGameInstans(GameStateManager.eGameState.Main);
            if (obj)
            {
                Main main = obj.GetComponent<Main>();
                // Main and its swarm are both paused, so pausing Main alone is not enough to
                // freeze the swarm.
                main.Pause();
                main.swarmManager.Pause();
            }
        }
        else if (state == GameStateManager.eGameState.MiniGameSelect)
        {
            time.BatteryPauseTimeSave();
        }
    }

    /// <summary>
    /// 再開：経過時間をサーバーの時間で反映
    /// </summary>
    private void OnResumeMove()
    {
        GameStateManager.eGameState state = SingletonMonoBehaviour<GameStateManager>.Instance.GetNowState();
        if (state == GameStateManager.eGameState.Main || state == GameStateManager.eGameState.MiniGameSelect)
        {
            TimeManager time = GetComponent<TimeManager>();
            // The flag is set before ResumeTime is called, so it is already true while ResumeTime
            // runs.
            time.bApplicationResume = true;
            time.ResumeTime();
        }
    }
}
