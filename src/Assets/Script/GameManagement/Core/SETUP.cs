/*
 * Runs the entry or exit routine for one game state. StartUp and CloseUp each compare the given
 * state with a fixed list of states. For the state that matches, they start the routine of the
 * same name on the GameStateManager singleton's startup or closeup object, then wait until it has
 * finished before ending. The routines run on the manager's own object, so a caller only has to
 * yield on StartUp or CloseUp. A state with no branch makes the method end at once without doing
 * anything.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Holds no state of its own; everything it uses is reached through the GameStateManager singleton,
/// which must exist before either method runs.
/// </summary>
public static class SETUP
{
    /// <summary>
    /// Yielding the Coroutine that StartCoroutine returns makes this routine pause until the chosen
    /// state's startup routine has completed, so a caller yielding on StartUp resumes only once
    /// that state is set up. The checks are separate ifs rather than else-ifs, and state is never
    /// reassigned, so only a branch whose member equals state runs. The per-state routine is
    /// created only inside its own branch.
    /// </summary>
    public static IEnumerator StartUp(GameStateManager.eGameState state)
    {
        //Title
        if (state == GameStateManager.eGameState.Title)
        {
            // The routine is hosted by the manager rather than by whatever object runs StartUp, so
            // it runs under the manager's object; Instance is looked up once for the host and once
            // for the startup object.
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.Title_StartUp());
        }
        //Main
        if (state == GameStateManager.eGameState.Main)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.Main_StartUp());
        }
        //Photo
        if (state == GameStateManager.eGameState.Photo)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.Photo_StartUp());
        }
        //Shop
        if (state == GameStateManager.eGameState.Shop)
        {
            // For example, StartUp(eGameState.Shop) skips the Title, Main and Photo tests, starts
            // Shop_StartUp and waits for it, then tests the remaining states, finds no match and
            // ends.
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.Shop_StartUp());
        }
        //MiniGame_1
        if (state == GameStateManager.eGameState.MiniGame_1)
        {
            // Each of the five mini-game states is mapped to its own routine, both here and in
            // CloseUp.
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.MiniGame_1_StartUp());
        }
        //MiniGame_2
        if (state == GameStateManager.eGameState.MiniGame_2)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.MiniGame_2_StartUp());
        }
        //MiniGame_3
        if (state == GameStateManager.eGameState.MiniGame_3)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.MiniGame_3_StartUp());
        }
        //MiniGame_4
        if (state == GameStateManager.eGameState.MiniGame_4)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.MiniGame_4_StartUp());
        }
        //MiniGame_5
        if (state == GameStateManager.eGameState.MiniGame_5)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.MiniGame_5_StartUp());
        }
        //Menu
        if (state == GameStateManager.eGameState.Menu)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.Menu_StartUp());
        }
        //BGSelect
        if (state == GameStateManager.eGameState.BGSelect)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.BGSelect_StartUp());
        }
        //LightSelect
        if (state == GameStateManager.eGameState.LightSelect)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.LightSelect_StartUp());
        }
        //Item
        if (state == GameStateManager.eGameState.Item)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.Item_StartUp());
        }
        //Configuration
        if (state == GameStateManager.eGameState.Configuration)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.Configuration_StartUp());
        }
        //Other
        if (state == GameStateManager.eGameState.Other)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.Other_StartUp());
        }
        //PictureMenu
        if (state == GameStateManager.eGameState.PictureMenu)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.PictureMenu_StartUp());
        }
        //CreaturePicture
        if (state == GameStateManager.eGameState.CreaturePicture)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.CreaturePicture_StartUp());
        }
        //LightPicture
        if (state == GameStateManager.eGameState.LightPicture)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.LightPicture_StartUp());
        }
        //MiniGameSelect
        if (state == GameStateManager.eGameState.MiniGameSelect)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.MiniGameSelect_StartUp());
        }
        //TitleBadge
        if (state == GameStateManager.eGameState.TitleBadge)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.TitleBadge_StartUp());
        }
        //Notice
        if (state == GameStateManager.eGameState.Notice)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.Notice_StartUp());
        }
        //Help
        if (state == GameStateManager.eGameState.Help)
        {
            // A new eGameState member needs a branch here, a matching branch in CloseUp and a
            // routine on each of the startup and closeup objects; without the branches, entering
            // or leaving that state does nothing.
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.startup.Help_StartUp());
        }
    }

    /// <summary>
    /// Mirror of StartUp for leaving a state. It covers the same states in the same order, each
    /// mapped to the same-named routine on the closeup object and awaited the same way, so a caller
    /// can finish tearing down one state before starting the next.
    /// </summary>
    public static IEnumerator CloseUp(GameStateManager.eGameState state)
    {
        if (state == GameStateManager.eGameState.Title)
        {
            // As in StartUp, nothing after this yield runs until Title_CloseUp has finished, and
            // the remaining tests then fail and the routine ends.
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.Title_CloseUp());
        }
        if (state == GameStateManager.eGameState.Main)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.Main_CloseUp());
        }
        if (state == GameStateManager.eGameState.Photo)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.Photo_CloseUp());
        }
        if (state == GameStateManager.eGameState.Shop)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.Shop_CloseUp());
        }
        if (state == GameStateManager.eGameState.MiniGame_1)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.MiniGame_1_CloseUp());
        }
        if (state == GameStateManager.eGameState.MiniGame_2)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.MiniGame_2_CloseUp());
        }
        if (state == GameStateManager.eGameState.MiniGame_3)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.MiniGame_3_CloseUp());
        }
        if (state == GameStateManager.eGameState.MiniGame_4)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.MiniGame_4_CloseUp());
        }
        if (state == GameStateManager.eGameState.MiniGame_5)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.MiniGame_5_CloseUp());
        }
        if (state == GameStateManager.eGameState.Menu)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.Menu_CloseUp());
        }
        if (state == GameStateManager.eGameState.BGSelect)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.BGSelect_CloseUp());
        }
        if (state == GameStateManager.eGameState.LightSelect)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.LightSelect_CloseUp());
        }
        if (state == GameStateManager.eGameState.Item)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.Item_CloseUp());
        }
        if (state == GameStateManager.eGameState.Configuration)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.Configuration_CloseUp());
        }
        if (state == GameStateManager.eGameState.Other)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.Other_CloseUp());
        }
        if (state == GameStateManager.eGameState.PictureMenu)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.PictureMenu_CloseUp());
        }
        if (state == GameStateManager.eGameState.CreaturePicture)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.CreaturePicture_CloseUp());
        }
        if (state == GameStateManager.eGameState.LightPicture)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.LightPicture_CloseUp());
        }
        if (state == GameStateManager.eGameState.MiniGameSelect)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.MiniGameSelect_CloseUp());
        }
        if (state == GameStateManager.eGameState.TitleBadge)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.TitleBadge_CloseUp());
        }
        //Notice
        if (state == GameStateManager.eGameState.Notice)
        {
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.Notice_CloseUp());
        }
        //Help
        if (state == GameStateManager.eGameState.Help)
        {
            // If state matches none of the branches above, CloseUp finishes on its first step
            // without yielding anything.
            yield return SingletonMonoBehaviour<GameStateManager>.Instance.StartCoroutine(SingletonMonoBehaviour<GameStateManager>.Instance.closeup.Help_CloseUp());
        }
    }
}
