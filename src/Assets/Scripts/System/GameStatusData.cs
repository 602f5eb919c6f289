using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public static class GameStatusData { public enum eMiniGame_OneScore {Index_Bike, Index_Panel, Index_Gomi, Index_Cloth, Index_Rendaryoku} public enum eMiniGame_Score {Old=0, Best=1, PlayCnt=2} public static float[] BatteryStatus; public static float[] LightPowerPercent; public static float[,] LightPowerEstablishment; public static float CreatureWait, FeverCreatureWait, DaytimePercent, NightPercent; public static int ScreenSpace; public static int[] RareSpace, RareCoin; public static string[] RareName, ColorName; public static Color[] LightColor; public static float FeverTime; public static int FeverWaitTime; public static string[] HomeBGMList, HomeBGMNameList, MiniGameName; public static int[] MiniGame_ClearLine; public static float[] MiniGame_OneScore; public static int[] SlotCoin; public static List<int> ReleaseCreature, ReleaseLightModel; }
