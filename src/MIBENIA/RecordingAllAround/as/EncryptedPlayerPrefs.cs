using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public static class EncryptedPlayerPrefs { public static bool HasKey(string k)=>false; public static int LoadInt(string k)=>0; public static string LoadString(string k)=>""; public static void SaveInt(string k,int v){} public static void SaveString(string k,string v){} }
