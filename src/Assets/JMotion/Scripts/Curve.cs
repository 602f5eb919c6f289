/*
 * Pure easing curves that map a progress t, meant to run from 0 to 1, to a value: a cubic Bezier,
 * a cubic Hermite and a damped spring. Each has a Vector3 form that applies the float form to x, y
 * and z separately. Nothing is stored between calls, so results never depend on call order. A t
 * outside 0 to 1 is not clamped; the formulas simply continue past the ends.
 */
using UnityEngine;

/// <summary>
/// モーション用の曲線（ベジェ・エルミート・ばね）。t は 0～1
/// </summary>
public static class Curve
{
    /// <summary>
    /// 3次ベジェ曲線
    /// </summary>
    /// <param name="start">始点</param>
    /// <param name="point1">制御点１</param>
    /// <param name="point2">制御点２</param>
    /// <param name="end">終点</param>
    public static float Bezier3(float start, float point1, float point2, float end, float t)
    {
        float u = 1f - t;
        // The four weights u³, 3u²t, 3ut² and t³ always add up to 1. For example, CoinGetEffect's
        // Bezier3(0,0,1,1,t) gives 0.375+0.125 = 0.5 at t=0.5 but only 0.1406+0.0156 ≈ 0.156 at
        // t=0.25, which makes it ease in and out.
        return u * u * u * start + 3f * u * u * t * point1 + 3f * u * t * t * point2 + t * t * t * end;
    }

    /// <summary>
    /// 3次ベジェ曲線（Vector3）
    /// </summary>
    public static Vector3 GetBezier(Vector3 start, Vector3 point1, Vector3 point2, Vector3 end, float t)
    {
        return new Vector3(Bezier3(start.x, point1.x, point2.x, end.x, t),
                           Bezier3(start.y, point1.y, point2.y, end.y, t),
                           Bezier3(start.z, point1.z, point2.z, end.z, t));
    }

    /// <summary>
    /// エルミート曲線
    /// </summary>
    /// <param name="start">始点</param>
    /// <param name="vec1">始点での向き（接線）</param>
    /// <param name="vec2">終点での向き（接線）</param>
    /// <param name="end">終点</param>
    public static float Hermite(float start, float vec1, float vec2, float end, float t)
    {
        float t2 = t * t;
        float t3 = t2 * t;
        // At t=0 only the start term is 1, and at t=1 only the end term is 1, so vec1 and vec2
        // only bend the path in between. For example, start 0, end 1 and zero tangents at t=0.5
        // give -2·0.125+3·0.25 = 0.5.
        return (2f * t3 - 3f * t2 + 1f) * start + (t3 - 2f * t2 + t) * vec1 + (t3 - t2) * vec2 + (-2f * t3 + 3f * t2) * end;
    }

    /// <summary>
    /// エルミート曲線（Vector3）
    /// </summary>
    public static Vector3 Hermite(Vector3 start, Vector3 vec1, Vector3 vec2, Vector3 end, float t)
    {
        return new Vector3(Hermite(start.x, vec1.x, vec2.x, end.x, t),
                           Hermite(start.y, vec1.y, vec2.y, end.y, t),
                           Hermite(start.z, vec1.z, vec2.z, end.z, t));
    }

    /// <summary>
    /// ばね：始点から終点へ行き過ぎては戻り、揺れが小さくなって t = 1 で終点に止まる
    /// </summary>
    public static float Spring(float start, float end, float t)
    {
        float u = 1f - t;
        // The u² factor shrinks the swing to zero at t=1, while cos(3πt) changes sign three times
        // along the way. For example, start 0 and end 1 at t=1/3 give 1 + (-1)(4/9)(-1) ≈ 1.44, an
        // overshoot past end.
        return end + (start - end) * u * u * Mathf.Cos(3f * Mathf.PI * t);
    }

    /// <summary>
    /// ばね（Vector3）
    /// </summary>
    public static Vector3 Spring(Vector3 start, Vector3 end, float t)
    {
        return new Vector3(Spring(start.x, end.x, t), Spring(start.y, end.y, t), Spring(start.z, end.z, t));
    }
}
