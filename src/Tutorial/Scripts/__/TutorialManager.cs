using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class TutorialManager : SingletonMonoBehaviour<TutorialManager> { public enum eTutorialState { Start_Photo, End_Photo, End_BGSelect, End_LightSelect, End_MiniGameSelect, End_MiniGame } public bool bTutorialActive; public void Init(){} public bool GetisTutorial()=>false; public int GetTutorialState()=>0; public void TutorialStateChange(eTutorialState s){} public void TutorialStateChange(int s){} }
