using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class LogInBonus : MonoBehaviour { public IEnumerator BonusStart(Login_Login.type.function.Bonus b){yield break;} public bool GetisSlot()=>false; }
