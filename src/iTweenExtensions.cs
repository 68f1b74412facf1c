using UnityEngine;

/// <summary>
/// iTween's short forms as GameObject extensions: move (world position), rotate (world Euler
/// angles) and scale (local scale) to a target over time seconds after delay seconds, and stop a
/// move.
/// </summary>
public static class iTweenExtensions
{
    public static void MoveTo(this GameObject target, Vector3 position, float time, float delay)
    {
        iTween.MoveTo(target, iTween.Hash("position", position, "time", time, "delay", delay));
    }

    public static void RotateTo(this GameObject target, Vector3 eulerAngles, float time, float delay)
    {
        if (time <= 0f && delay <= 0f)
        {
            target.transform.eulerAngles = eulerAngles;
            return;
        }
        Quaternion world = Quaternion.Euler(eulerAngles);
        Transform parent = target.transform.parent;
        Quaternion local = parent != null ? Quaternion.Inverse(parent.rotation) * world : world;
        TweenRotation tween = TweenRotation.Begin(target, time, local);
        tween.delay = delay;
    }

    public static void ScaleTo(this GameObject target, Vector3 scale, float time, float delay)
    {
        TweenScale tween = UITweener.Begin<TweenScale>(target, time);
        tween.from = target.transform.localScale;
        tween.to = scale;
        tween.delay = delay;
    }

    /// <summary>
    /// Stops every iTween move running on target (e.g. a skill knock-back), leaving it where it is.
    /// </summary>
    public static void StopMove(this GameObject target)
    {
        if (target == null)
        {
            return;
        }
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Object.Destroy(tween);
        }
    }
}
