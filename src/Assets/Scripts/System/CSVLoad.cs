/*
 * Loads each CSV named in CSVNameList from Resources/CSV into a CSVLoad that CSVData keeps under
 * that name. Each CSVLoad holds the file's non-blank, non-"#" lines in file order, and GetNoData
 * splits one of those lines at commas. CSVAllLoad must run before CSVData is used.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CSVデータ（Resources/CSV/*.csv）の読み込みと参照
/// 行番号 = No。0行目は使わないダミー行（SwarmManager が0行目から回すので読める形にしておく）
/// "#" で始まる行は説明なので飛ばす
/// </summary>
public class CSVLoad
{
    // 読み込むCSV
    static readonly string[] CSVNameList = { "Creature", "LightModel", "BackGround" };

    /// <summary>
    /// 読み込んだCSV（"Creature"・"LightModel"・"BackGround"）
    /// </summary>
    public static Dictionary<string, CSVLoad> CSVData = new Dictionary<string, CSVLoad>();

    // 1行ずつ
    List<string> RowList = new List<string>();

    /// <summary>
    /// すべてのCSVを読み込む
    /// </summary>
    public static void CSVAllLoad()
    {
        // A new dictionary on each call, so a reload does not throw on the keys that Add meets
        // again.
        CSVData = new Dictionary<string, CSVLoad>();
        for (int i = 0; i < CSVNameList.Length; i++)
        {
            CSVLoad csv = new CSVLoad();
            string[] lines = Resources.Load<TextAsset>("CSV/" + CSVNameList[i]).text.Split('\n');
            for (int j = 0; j < lines.Length; j++)
            {
                // Removes the \r that CRLF files leave, so blank CRLF lines are skipped and last
                // columns carry no \r.
                string line = lines[j].TrimEnd('\r');
                if (line == string.Empty || line.StartsWith("#"))
                {
                    continue;
                }
                csv.RowList.Add(line);
            }
            CSVData.Add(CSVNameList[i], csv);
        }
    }

    /// <summary>
    /// No の行を列に分けて返す
    /// </summary>
    public string[] GetNoData(int no)
    {
        // The index counts kept lines only; a value outside 0..GetRowCount()-1 throws
        // ArgumentOutOfRangeException.
        return RowList[no].Split(',');
    }

    /// <summary>
    /// 行数（0行目を含む）
    /// </summary>
    public int GetRowCount()
    {
        return RowList.Count;
    }
}
