using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// パス：GarrirelGames/Scripts/Common/UIAddon/LocalizeImage
/// 多言語用画像管理
/// </summary>

[RequireComponent(typeof(Image))]
public class LocalizeImage : MonoBehaviour
{
    public List<Sprite> localizeImages = new List<Sprite>();

    private void OnEnable()
    {
        GetComponent<Image>().sprite = localizeImages[(int)LocalizeLoad.NowLanguage];
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
