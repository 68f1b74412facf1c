/*
 * Slides its object into place with a TweenPosition. The coroutine waits a frame, records the
 * current local position as the tween's end, and waits another frame. It then plays from (0, 250,
 * 0) to that position over test seconds, adding the tween component only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YieldTweener : MonoBehaviour
{
    /// <summary>
    /// Tween duration in seconds.
    /// </summary>
    public float test = 0.5f;

    TweenPosition posTweener;
    Vector3 cachedFromPos = new Vector3(0, 250, 0);
    Vector3 cachedToPos = new Vector3(0, 0, 0);

    void OnEnable()
    {
    }

    public void Reset2()
    {
    }

    IEnumerator YieldTweeener()
    {
        yield return null;
        // 先记录位置
        cachedToPos = transform.localPosition;

        yield return null;

        if (posTweener == null)
        {
            posTweener = gameObject.AddComponent<TweenPosition>();
        }

        posTweener.from = cachedFromPos;
        posTweener.to = cachedToPos;
        posTweener.ResetToBeginning();
        posTweener.duration = test;
        posTweener.PlayForward();
    }

    void OnDisable()
    {
        if (null != posTweener)
        {
            if (Vector3.Distance(transform.localPosition, posTweener.to) > .1f)
            {
            }
        }
    }
}
