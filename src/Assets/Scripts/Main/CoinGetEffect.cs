using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class CoinGetEffect : SingletonMonoBehaviour<CoinGetEffect> { public void GetEffectStart(Vector2 p, int c, bool b){} }
