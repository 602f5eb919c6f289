using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class Title_UI : MonoBehaviour { public static bool isGarrirelLogoView; public GameObject TitleObj, LanguageSelectObj; public void Init(){} public bool InitLanguage()=>false; public void TitleLogChange(){} public IEnumerator GarrirelLogoView(){yield break;} }
