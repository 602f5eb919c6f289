/*
 * Gates UI taps through one static lock. OnClick runs Event only when no other button's event is
 * still open. During a tutorial, it also requires the button's id list to hold the current
 * tutorial number. The lock stays taken until something calls ButtonEventEnd, so every path
 * reached from Event has to release it, or all buttons stay unresponsive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// ボタン：押されたらEventを呼ぶ
/// ボタンのイベントは一度に一つ(ButtonEventEndで次を受け付ける)
/// チュートリアル中は、idにButtonSystem.nTutorialIdがあるボタンだけ押せる
/// </summary>
public class ButtonSystem : MonoBehaviour
{
    public enum eButtonSE
    {
        SE_Jump,
        SE_Page,
    }

    public UnityEvent Event = new UnityEvent();

    // チュートリアルで押せる番号
    public List<int> id = new List<int>();

    // チュートリアルで今押せる番号
    public static int nTutorialId = 0;

    public eButtonSE ButtonSEType = eButtonSE.SE_Jump;

    // ボタンのイベント中
    private static bool isButtonEvent = false;

    /// <summary>
    /// ボタンのイベントを終わる(次のボタンを受け付ける)
    /// </summary>
    public static void ButtonEventEnd()
    {
        isButtonEvent = false;
    }

    /// <summary>
    /// ボタンが押された
    /// </summary>
    public void OnClick()
    {
        // Inactive or disabled buttons are ignored even when called directly, as the console tap
        // command does.
        if (isButtonEvent || !isActiveAndEnabled)
        {
            return;
        }
        TutorialManager tutorial = SingletonMonoBehaviour<TutorialManager>.Instance;
        if (tutorial && tutorial.GetisTutorial() && !id.Contains(nTutorialId))
        {
            return;
        }

        // The lock is taken before the sound and Event, so a tap on another button from inside
        // Event is ignored.
        isButtonEvent = true;
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE(ButtonSEType.ToString());
        Event.Invoke();
    }
}
