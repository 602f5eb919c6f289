// Stand-in for the Unity scene "Game_Main": the shop and item screens.
using UnityEngine;
using State = GameStateManager.eGameState;

public static partial class GameMainScene
{
    static (GameObject game, GameObject ui, State[] alive) ShopArea(State state) => state == State.Shop
        ? (null, Screen<Shop_UI>(state, typeof(Purchaser)), new State[0])
        : (null, Screen<Item_UI>(state), new State[0]);
}
