/*
 * Loads four asset bundles from the streaming assets folder, one per frame, into a static
 * dictionary keyed by name. It serves sprites and prefabs from them by number. isAssetBundleLoad
 * stays true until the last bundle is in. The getters look up dictionary entries that exist only
 * after the matching bundle has loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アセットバンドルの読み込み(背景、クリーチャ、BGM、SE)
/// </summary>
public class AssetBundleManager : SingletonMonoBehaviour<AssetBundleManager>
{
    /// <summary>
    /// 読み込んだアセットバンドル(名前ごと)
    /// </summary>
    public static Dictionary<string, AssetBundle> AssetBundleData = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// アセットバンドル名 [0]背景 [1]クリーチャ [2]BGM [3]SE
    /// </summary>
    public static string[] AssetBundleName = { "background", "creature", "bgm", "se" };

    /// <summary>
    /// 読み込み中ならtrue
    /// </summary>
    public bool isAssetBundleLoad = true;

    void Start()
    {
        StartCoroutine(AssetBundleLoad());
    }

    IEnumerator AssetBundleLoad()
    {
        isAssetBundleLoad = true;

        for (int i = 0; i < AssetBundleName.Length; i++)
        {
            // Assigning by key means a bundle loaded again replaces the old entry instead of
            // throwing on a duplicate key.
            AssetBundleData[AssetBundleName[i]] = AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.streamingAssetsPath, AssetBundleName[i]));
            yield return null;
        }

        isAssetBundleLoad = false;
    }

    public Sprite BGSpriteGet(int no)
    {
        // Asset names are a prefix plus the number; for example, no 3 loads "BG_3".
        return AssetBundleData[AssetBundleName[0]].LoadAsset<Sprite>("BG_" + no);
    }

    public Sprite CreatureSpriteGet(int no)
    {
        return AssetBundleData[AssetBundleName[1]].LoadAsset<Sprite>("Creature_" + no);
    }

    public GameObject CreaturePrefabGet(int no)
    {
        return AssetBundleData[AssetBundleName[1]].LoadAsset<GameObject>("CreaturePrefab_" + no);
    }
}
