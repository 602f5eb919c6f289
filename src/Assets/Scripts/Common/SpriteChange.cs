using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shows the sprite at a chosen index of SpriteList on this object's UI Image, its SpriteRenderer,
/// or both.
/// </summary>
public class SpriteChange : MonoBehaviour
{

    //UI
    Image _image = null;
    //オブジェクト
    SpriteRenderer _spriteRenderer = null;

    //UIとオブジェクトのスプライト
    public List<Sprite> SpriteList = new List<Sprite>();

    //スプライト変更
    public void Change(int Index)
    {
        // Change may run before Awake has cached the components, so an empty cache is filled on
        // demand.
        if (!_image)
        {
            _image = GetComponent<Image>();
        }
        if (!_spriteRenderer)
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
        }
        // Index must lie within SpriteList; with neither component present nothing is read or set.
        if (_image)
        {
            _image.sprite = SpriteList[Index];
        }
        if (_spriteRenderer)
        {
            _spriteRenderer.sprite = SpriteList[Index];
        }
    }


    void Awake()
    {
        // Either cache stays null when the component is absent.
        _image = GetComponent<Image>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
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
