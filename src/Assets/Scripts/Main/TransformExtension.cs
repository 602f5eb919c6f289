using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public static class TransformExtension { public static void SetLocalEulerAnglesZ(this Transform t, float z){} }
