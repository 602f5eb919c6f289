// Stand-in for the Unity scene "Game_Main": the menu and the screens it leads to.
using UnityEngine;
using State = GameStateManager.eGameState;

public static partial class GameMainScene
{
    static (GameObject game, GameObject ui, State[] alive) MenuArea(State state)
    {
        switch (state)
        {
            case State.Menu: return (null, Screen<Menu_UI>(state), new State[0]);
            case State.BGSelect: return (null, Screen<BGSelect_UI>(state), new State[0]);
            case State.LightSelect: return (null, Screen<LightSelect_UI>(state), new State[0]);
            case State.Configuration: return (null, Screen<Configuration_UI>(state), new State[0]);
            case State.Other: return (null, Screen<Other_UI>(state, typeof(Inheriting)), new State[0]);
            case State.TitleBadge: return (null, Screen<TitleBadge_UI>(state), new State[0]);
            case State.Notice: return (null, Screen<Notice_UI>(state), new State[0]);
            default: return (null, Screen<HelpManager>(state), new State[0]);
        }
    }
}
