using UnityEngine;

/// <summary>
/// Transform の拡張メソッド
/// </summary>
public static class TransformExtension
{
    /// <summary>
    /// ローカル角度の Z だけを変える（X・Y はそのまま）
    /// </summary>
    public static void SetLocalEulerAnglesZ(this Transform transform, float z)
    {
        Vector3 angles = transform.localEulerAngles;
        angles.z = z;
        transform.localEulerAngles = angles;
    }
}
