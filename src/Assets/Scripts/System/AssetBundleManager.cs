using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class AssetBundleManager : SingletonMonoBehaviour<AssetBundleManager> { public static Dictionary<string, AssetBundle> AssetBundleData; public static string[] AssetBundleName; public bool isAssetBundleLoad; public Sprite BGSpriteGet(int i)=>null; public Sprite CreatureSpriteGet(int i)=>null; public GameObject CreaturePrefabGet(int i)=>null; }
