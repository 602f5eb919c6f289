/*
 * A creature placed by SwarmManager that notes when its placement motion has finished and can be
 * caught once. Get pays coins by rarity, records its number in the saved capture list and frees
 * its landing spot if that spot still points to it. It then shrinks over half a second and
 * destroys itself.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 生き物(SwarmManagerが配置する)
/// タップ、またはGetメッセージ(SwarmManager.AllGet)で捕まえる：コインを得て、番号を記録し、場所を空けて去る
/// </summary>
public class GetSwarm : MonoBehaviour
{
    public enum eMoveType
    {
        Walk,
        Crawl,
        Fly,
        Dangle,
        Swim,
        Swim2,
        Rolling,
        Rotation,
        Jump,
        SwimJump,
        Fantasy1,
    }

    // 去る時間
    private const float LEAVE_TIME = 0.5f;

    public eMoveType moveType;

    // 移動中の動き(ジャンプなど)
    public MotionSetting ChildMotion;

    /// <summary>
    /// Set by the placer: No is recorded on capture, Rare indexes GameStatusData.RareCoin and
    /// UsedPosNo indexes manager.SwarmLandPosList.
    /// </summary>
    [HideInInspector]
    public int No;
    [HideInInspector]
    public int Rare;
    [HideInInspector]
    public int UsedPosNo;
    // 配置場所に着いている
    [HideInInspector]
    public bool isStartUp;
    [HideInInspector]
    public SwarmManager manager;

    private bool isGet = false;

    void Update()
    {
        // 配置場所に着いたら、移動中の動きを止める
        if (!isStartUp && GetComponent<MotionSetting>().bPlayed_Pos)
        {
            isStartUp = true;
            if (ChildMotion)
            {
                ChildMotion.StopMove();
            }
        }
    }

    /// <summary>
    /// タップ(ホームが操作できる時だけ)
    /// </summary>
    public void GetButton()
    {
        if (manager.main.isHomeActive)
        {
            Get();
        }
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// 捕まえる
    /// </summary>
    public void Get()
    {
        // The flag makes a second tap, or an AllGet during Leave, do nothing, so coins and the
        // record are given once.
        if (isGet)
        {
            return;
        }
        isGet = true;

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySound_SE("SE_CreatureTap");
        // Rare 2 pays RareCoin[2], which is 10.
        SingletonMonoBehaviour<CoinGetEffect>.Instance.GetEffectStart(RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position), GameStatusData.RareCoin[Rare], false);

        SaveData.GetInternalData().nCreatureCapture.Add(No);
        SaveData.Save();

        // 場所を空ける
        if (manager.SwarmLandPosList[UsedPosNo].instance == this)
        {
            manager.SwarmLandPosList[UsedPosNo].isUsed = false;
            manager.SwarmLandPosList[UsedPosNo].instance = null;
        }

        StartCoroutine(Leave());
    }

    // 小さくなって去る
    IEnumerator Leave()
    {
        GetComponent<MotionSetting>().StopMove();
        // time climbs by deltaTime/0.5 each frame, so the scale falls from 1 toward 0 in about 0.5
        // s, about 30 frames at 60 fps.
        for (float time = 0; time < 1f; time += Time.deltaTime / LEAVE_TIME)
        {
            transform.localScale = Vector3.one * (1f - time);
            yield return null;
        }
        Destroy(gameObject);
    }
}
