using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class BatteryManager : MonoBehaviour { public float GetBatteryTime()=>0; public int MainType; public MainObject mainObj; public void PercentSave(){} public void BatteryTimePercent(int i){} public void BatteryControllerStart(){} public void SetBatteryTime(){} public void Resume(double d){} }
