using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class CSVLoad { public static Dictionary<string, CSVLoad> CSVData; public static void CSVAllLoad(){} public string[] GetNoData(int i)=>null; public int GetRowCount()=>0; }
