using UnityEngine;

/// <summary>
/// Easing functions (Penner's, as iTween has them): value from start to end at time t in 0..1.
/// </summary>
public class EaseUtil
{
    /// <summary>
    /// Overshoots end a little, then settles on it.
    /// </summary>
    public static float easeOutBack(float start, float end, float t)
    {
        const float s = 1.70158f;
        t = Mathf.Clamp01(t) - 1f;
        return (end - start) * (t * t * ((s + 1f) * t + s) + 1f) + start;
    }
}
