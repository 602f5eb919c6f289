using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public static class TextExtension { public static string localize(this string s)=>s; public static void LocalizeTextSet(this Text t, string key, int n = 0, List<float> values = null){} public static void LocalizeFontSet(this Text t, int n = 0){} }
