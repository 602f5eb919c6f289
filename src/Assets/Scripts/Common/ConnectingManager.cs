using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class ConnectingManager : SingletonMonoBehaviour<ConnectingManager> { public static ConnectingManager connectingManager; public static bool ConnectingCancel; public bool isConnecting()=>false; public void LoadViewEnd(){} }
