/*
 * Debug panel handlers that change saved or live game values directly: adding coins or battery
 * time, setting power, light colour or face on the active main screen, and wiping save data. The
 * panel also shows a frame-rate counter. Each button handler except InitDatele ends by calling
 * ButtonSystem.ButtonEventEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class Debug_UI : MonoBehaviour
{
    public Text PowerText;
    public Text BatteryTimeText;
    public Text MainTypeText;
    public Text ColorText;
    public Text CoinText;
    public Text fps;
    // Use this for initialization
    void Start ()
    {
        // Passing the component keeps its GameObject alive across scene loads, so the panel
        // survives state changes.
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update ()
    {
        // Frames per second from the last frame's duration, rounded to a whole number: a deltaTime
        // of 0.02 shows 50.
        fps.text = (1.0f / Time.deltaTime).ToString("0");
    }

    public void CoinGet()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_CreatureTap");
        // Starts the coin effect at the screen position of the world origin with an amount of
        // 10000.
        SingletonMonoBehaviour<CoinGetEffect>.Instance.GetEffectStart(RectTransformUtility.WorldToScreenPoint(Camera.main, Vector3.zero), 10000,true);

        ButtonSystem.ButtonEventEnd();
    }

    public void InitDatele()
    {
        SaveData.SaveDataReset();
        // Instead of ending the button event, wipes the save and goes back to the title state.
        SingletonMonoBehaviour<GameStateManager>.Instance.StateChange(GameStateManager.eGameState.Title);
    }

    public void BatteryUp()
    {
        SaveData.GetInternalData().fBatteryNowTime += 30;
        SaveData.Save();
        ButtonSystem.ButtonEventEnd();
    }

    public void PowerChange(int no)
    {
        // Not saved by this handler, unlike LightChange.
        UserManager.userdata.NowPower = no;
        ButtonSystem.ButtonEventEnd();
    }

    public void LightChange(int no)
    {
        UserManager.userdata.NowLightColor = no;
        SaveData.Save();

        // Only the first active state whose state list includes Main is re-initialised with the
        // new colour; if none is active, only the saved value changes.
        foreach(GameStateManager.GameState state in SingletonMonoBehaviour<GameStateManager>.Instance.GameStateList)
        {
            if (state.isActive && state.MyState.Contains(GameStateManager.eGameState.Main))
            {
                state.MyObjectInstance.GetComponent<Main>().mainObject.Init(no);
                break;
            }
                
        }

        ButtonSystem.ButtonEventEnd();
    }

    public void FaceChange(int no)
    {

        foreach (GameStateManager.GameState state in SingletonMonoBehaviour<GameStateManager>.Instance.GameStateList)
        {
            if (state.isActive && state.MyState.Contains(GameStateManager.eGameState.Main))
            {
                state.MyObjectInstance.GetComponent<Main>().mainObject.FaceChange(no);
                break;
            }

        }

        ButtonSystem.ButtonEventEnd();
    }

    public void CoinUp()
    {
        // Added to the pending coin count but not saved by this handler.
        SaveData.GetInternalData().nAddCoin += 100;
        ButtonSystem.ButtonEventEnd();
    }

    public void DataReset()
    {
        SaveData.SaveDataReset();
        ButtonSystem.ButtonEventEnd();
    }
}
