// Stand-in for the Unity scene "Game_Main": the mini game select screen and the five mini games.
using UnityEngine;
using State = GameStateManager.eGameState;

public static partial class GameMainScene
{
    static (GameObject game, GameObject ui, State[] alive) MiniGameArea(State state)
    {
        switch (state)
        {
            case State.MiniGame_1: return (Prefab("MiniGame_1", r => r.AddComponent<MiniGame_1>()), Screen<MiniGameManager>(state, typeof(MiniGame_1_UI)), new State[0]);
            case State.MiniGame_2: return (Prefab("MiniGame_2", r => r.AddComponent<MiniGame_2>()), Screen<MiniGameManager>(state, typeof(MiniGame_2_UI)), new State[0]);
            case State.MiniGame_3: return (Prefab("MiniGame_3", r => r.AddComponent<MiniGame_3>()), Screen<MiniGameManager>(state, typeof(MiniGame_3_UI)), new State[0]);
            case State.MiniGame_4: return (Prefab("MiniGame_4", r => r.AddComponent<MiniGame_4>()), Screen<MiniGameManager>(state, typeof(MiniGame_4_UI)), new State[0]);
            case State.MiniGame_5: return (Prefab("MiniGame_5", r => r.AddComponent<MiniGame_5>()), Screen<MiniGameManager>(state, typeof(MiniGame_5_UI)), new State[0]);
            default: return (null, Screen<MiniGameSelect_UI>(state), new State[0]);
        }
    }
}
