using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public static class Common { public static IEnumerator SendData<T>(T t, UnityAction<string> a){yield break;} public static int Lottery(List<float> l)=>0; public static void SafeCreateDirectory(string s){} }
