using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class LocalizeLoad { public enum eLanguage { Japanese, English, ChineseSimplified, ChineseTraditional, Hindi, Korean, Spanish, Arabic } public static eLanguage NowLanguage; }
