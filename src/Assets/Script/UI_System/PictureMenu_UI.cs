/*
 * Empty MonoBehaviour; its Start and Update contain no statements.
 */
using UnityEngine;
using AudioDefine;
using UnityEngine.UI;

public class PictureMenu_UI : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
