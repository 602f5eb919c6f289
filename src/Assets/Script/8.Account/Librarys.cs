using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public static class Librarys {} public static class Lib_Cmn {}
