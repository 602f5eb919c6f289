using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class MovieInterstitialManager : SingletonMonoBehaviour<MovieInterstitialManager> { public enum eAdsType { Interstitial } public void ShowInterstitialAd(eAdsType t){} public void NextInterstitialCheck(){} }
