// Stand-in for the Unity scene "Game_Main": the prefabs of the other game states, each with the scripts
// its StartUp and CloseUp look for. Each area has its own file.
using UnityEngine;
using State = GameStateManager.eGameState;

public static partial class GameMainScene
{
    static (GameObject game, GameObject ui, State[] alive) AreaPrefabs(State state)
    {
        switch (state)
        {
            case State.Shop:
            case State.Item:
                return ShopArea(state);
            case State.MiniGame_1:
            case State.MiniGame_2:
            case State.MiniGame_3:
            case State.MiniGame_4:
            case State.MiniGame_5:
            case State.MiniGameSelect:
                return MiniGameArea(state);
            case State.Photo:
            case State.PictureMenu:
            case State.CreaturePicture:
            case State.LightPicture:
                return PictureArea(state);
            default:
                return MenuArea(state);
        }
    }

    /// <summary>A screen: its UI script and a StateMoveButton on the root, with other scripts beside them.</summary>
    static GameObject Screen<T>(State state, params System.Type[] others) where T : Component => Prefab(state + "_UI", root =>
    {
        root.AddComponent<T>();
        root.AddComponent<StateMoveButton>();
        foreach (var type in others) root.AddComponent(type);
    });
}
