/*
 * Turns Japanese keys into text for the current language and puts it, with that language's font,
 * on UI Text. localize loads Resources Localize/Localize.json into LocalizeTable on first use and
 * falls back to the key itself. LocalizeTextSet formats the result with invariant-culture numbers
 * and then calls LocalizeFontSet, which caches fonts under the name "<language>_<n>".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

/// <summary>
/// パス：GarrirelGames/Scripts/Common/UIAddon/TextExtension
/// 多言語テキストの拡張メソッド
/// 表は Resources/Localize/Localize.json：{ "日本語のキー": [ eLanguage の順に8言語の文 ] }
/// 空文字・無い言語はキーそのまま（日本語は説明文や {0} 入りのキーだけ文を持つ）
/// </summary>
public static class TextExtension
{
    // 多言語の表（初めて使うときに読み込む）
    static Dictionary<string, string[]> LocalizeTable;
    // 言語ごとのフォント（Resources/Font/言語名_番号）
    static Dictionary<string, Font> FontList = new Dictionary<string, Font>();

    /// <summary>
    /// キーを今の言語の文にする
    /// </summary>
    public static string localize(this string key)
    {
        // A null key gives an empty string here; passed on, it would make Dictionary.TryGetValue
        // throw.
        if (key == null)
        {
            return string.Empty;
        }
        if (LocalizeTable == null)
        {
            TextAsset asset = Resources.Load<TextAsset>("Localize/Localize");
            // A missing asset leaves an empty, non-null table, so it is not loaded again and every
            // key comes back unchanged.
            LocalizeTable = asset ? JsonConvert.DeserializeObject<Dictionary<string, string[]>>(asset.text) : new Dictionary<string, string[]>();
        }

        string[] textList;
        int nLanguage = (int)LocalizeLoad.NowLanguage;
        // For example, with NowLanguage 1 and the row ["", "Welcome"], the key gives "Welcome";
        // with language 0, the empty entry falls back to the key, as does a row too short for the
        // language.
        if (LocalizeTable.TryGetValue(key, out textList) && nLanguage < textList.Length && !string.IsNullOrEmpty(textList[nLanguage]))
        {
            return textList[nLanguage];
        }
        return key;
    }

    /// <summary>
    /// キーの文をテキストに入れる（values があれば {0}… に入れる）
    /// </summary>
    /// <param name="n">フォントの番号（LocalizeFontSet と同じ）</param>
    public static void LocalizeTextSet(this Text t, string key, int n = 0, List<float> values = null)
    {
        string text = key.localize();
        if (values != null && values.Count > 0)
        {
            object[] args = new object[values.Count];
            for (int i = 0; i < values.Count; i++)
            {
                args[i] = values[i];
            }
            // Invariant culture keeps a decimal point in values such as 1.5 whatever the device
            // locale; a text with no {0} simply ignores the values.
            text = string.Format(System.Globalization.CultureInfo.InvariantCulture, text, args);
        }
        t.text = text;
        t.LocalizeFontSet(n);
    }

    /// <summary>
    /// 今の言語のフォントをテキストに設定する
    /// </summary>
    /// <param name="n">フォントの番号（0 = 通常）</param>
    public static void LocalizeFontSet(this Text t, int n = 0)
    {
        string name = LocalizeLoad.NowLanguage.ToString() + "_" + n;
        Font font;
        // The load result is cached even when it is null, so Resources is searched once per
        // language and font number.
        if (!FontList.TryGetValue(name, out font))
        {
            font = Resources.Load<Font>("Font/" + name);
            FontList.Add(name, font);
        }
        t.font = font;
    }
}
