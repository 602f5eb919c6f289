using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public static class Curve { public static float Bezier3(float a,float b,float c,float d,float t)=>0; public static Vector3 GetBezier(Vector3 a,Vector3 b,Vector3 c,Vector3 d,float t)=>a; public static Vector3 Hermite(Vector3 a,Vector3 b,Vector3 c,Vector3 d,float t)=>a; public static float Hermite(float a,float b,float c,float d,float t)=>a; public static Vector3 Spring(Vector3 a,Vector3 b,float t)=>a; public static float Spring(float a,float b,float t)=>a;}
