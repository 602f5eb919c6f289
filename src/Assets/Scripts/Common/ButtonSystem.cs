using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class ButtonSystem : MonoBehaviour { public static void ButtonEventEnd(){} public UnityEvent Event; public List<int> id; public static int nTutorialId; public eButtonSE ButtonSEType; public enum eButtonSE { SE_Jump } }
