// Stand-in for the Unity scene "Game_Main": the photo screen and the picture books.
using UnityEngine;
using State = GameStateManager.eGameState;

public static partial class GameMainScene
{
    static (GameObject game, GameObject ui, State[] alive) PictureArea(State state)
    {
        switch (state)
        {
            case State.Photo: return (null, Screen<Photo_UI>(state), new State[0]);
            case State.PictureMenu: return (null, Screen<PictureMenu_UI>(state), new State[0]);
            case State.CreaturePicture: return (null, Screen<CreaturePicture_UI>(state), new State[0]);
            default: return (null, Screen<LightPicture_UI>(state), new State[0]);
        }
    }
}
