using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class AdsCreature : MonoBehaviour { public BatteryManager batteryManager; public void Resume(double d){} }
