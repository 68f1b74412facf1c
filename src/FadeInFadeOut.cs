/*
 * Fades the UIPanel on the same GameObject by moving its alpha by speed once per frame.
 * startFadeIn and startFadeOut set the alpha to its starting value, arm a flag and store a
 * one-shot callback. Update only runs the fade that status allows, so callers must set status as
 * well, and a fade stops once alpha reaches 1 or 0. OnEnable caches the panel, so nothing fades,
 * and start calls do not reset alpha, until the component has been enabled.
 */
using UnityEngine;

public class FadeInFadeOut : MonoBehaviour
{
    public delegate void FadeInFadeOutEvent();

    public enum FadeInFadeOutStatus
    {
        None,
        FadeIn,
        FadeOut,
        FadeInOut
    };

    public FadeInFadeOutEvent onInFinish;
    public FadeInFadeOutEvent onOutFinish;
    /// <summary>
    /// With the default None, Update does nothing even after a fade has been started.
    /// </summary>
    public FadeInFadeOutStatus status = FadeInFadeOutStatus.None;

    public float speed;

    private UIPanel panel;

    private bool isFadeInOver = true;
    private bool isFadeoutOuver = true;

    void Start()
    {
    }

    void Update()
    {
        if (null != panel)
        {
            switch (status)
            {
                case FadeInFadeOutStatus.FadeIn:
                    if (!isFadeInOver)
                        fadeIn();
                    break;
                case FadeInFadeOutStatus.FadeOut:
                    if (!isFadeoutOuver)
                        fadeOut();
                    break;
                // If both fades are armed, each frame adds speed and then subtracts it, so the two
                // steps cancel out.
                case FadeInFadeOutStatus.FadeInOut:
                    if (!isFadeInOver)
                        fadeIn();
                    if (!isFadeoutOuver)
                        fadeOut();
                    break;
            }
        }
    }

    void OnEnable()
    {
        if (panel == null)
        {
            panel = transform.GetComponent<UIPanel>();
        }
    }

    void fadeIn()
    {
        // The step is per frame and not scaled by time, so speed 0.05 reaches 1 from 0 in 20
        // frames.
        if (panel.alpha != 1) panel.alpha += speed;
        if (panel.alpha >= 1)
        {
            isFadeInOver = true;
            if (onInFinish != null)
            {
                onInFinish();
                // The callback is cleared after it fires, so it runs once for each start call.
                onInFinish = null;
            }
        }
    }

    void fadeOut()
    {
        if (panel.alpha != 0) panel.alpha -= speed;
        if (panel.alpha <= 0)
        {
            isFadeoutOuver = true;
            if (onOutFinish != null)
            {
                onOutFinish();
                onOutFinish = null;
            }
            // After the callback, alpha goes back to 1, so a faded-out panel is fully visible
            // again unless the callback hides it.
            panel.alpha = 1;
        }
    }

    public void startFadeIn(FadeInFadeOutEvent callback = null)
    {
        onInFinish = callback;
        isFadeInOver = false;
        if (null != panel)
            panel.alpha = 0;
    }

    public void startFadeOut(FadeInFadeOutEvent callback = null)
    {
        onOutFinish = callback;
        isFadeoutOuver = false;
        if (null != panel)
            panel.alpha = 1;
    }
}
