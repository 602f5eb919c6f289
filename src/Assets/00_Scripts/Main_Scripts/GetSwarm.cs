using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class GetSwarm : MonoBehaviour { public enum eMoveType {Walk, Crawl, Fly, Dangle, Swim, Swim2, Rolling, Rotation, Jump, SwimJump, Fantasy1} public eMoveType moveType; public int No, Rare, UsedPosNo; public bool isStartUp; public MotionSetting ChildMotion; public SwarmManager manager; public void Get(){} }
