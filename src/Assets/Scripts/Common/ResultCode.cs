using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public static class ResultCode { public const int success=2, error_parameter=3, error_session=4, error_not_exist_record=5, user_not_active=6; }
