// Stand-in for the NGUI plugin: UISlider, a progress bar that can also slide its value to a target
// over time (the project's MoveToByTime).
using UnityEngine;

public class UISlider : UIProgressBar
{
    private bool mMoving;
    private float mTarget;
    private float mSpeed;
    private float mLeft;
    private bool mWrap;
    private EventDelegate mOnMoveFinished;
    private EventDelegate.Callback mOnEndReached;

    /// <summary>
    /// Slides the value to <paramref name="target"/> in <paramref name="time"/> seconds over the frames,
    /// then runs <paramref name="onFinished"/>. Moving forward with <paramref name="wrap"/> and a target
    /// not above the current value, it runs to the end (1), calls <paramref name="onEndReached"/>,
    /// and goes on from 0 to the target.
    /// </summary>
    public void MoveToByTime(float target, bool forward, float time, bool wrap, EventDelegate onFinished = null, EventDelegate.Callback onEndReached = null)
    {
        target = Mathf.Clamp01(target);
        float current = value;
        mWrap = forward && wrap && target <= current;
        float distance = mWrap ? (1f - current) + target : Mathf.Abs(target - current);
        mTarget = target;
        mLeft = distance;
        mSpeed = time > 0f ? distance / time : float.MaxValue;
        mOnMoveFinished = onFinished;
        mOnEndReached = onEndReached;
        mMoving = true;
        if (time <= 0f) Step(float.MaxValue);
    }

    void Update()
    {
        if (mMoving) Step(Time.deltaTime);
    }

    private void Step(float deltaTime)
    {
        float step = mSpeed == float.MaxValue ? mLeft : Mathf.Min(mLeft, mSpeed * deltaTime);
        mLeft -= step;
        float v = value;
        if (mWrap)
        {
            if (v + step >= 1f)
            {
                step -= 1f - v;
                value = 1f;
                mWrap = false;
                if (mOnEndReached != null) mOnEndReached();
                value = 0f;
                v = 0f;
            }
            else { value = v + step; step = 0f; }
        }
        if (!mWrap && step > 0f) value = mTarget >= v ? Mathf.Min(mTarget, v + step) : Mathf.Max(mTarget, v - step);
        if (mLeft <= 0f)
        {
            mMoving = false;
            value = mTarget;
            EventDelegate done = mOnMoveFinished;
            mOnMoveFinished = null;
            if (done != null) done.Execute();
        }
    }
}
