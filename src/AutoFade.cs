using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Full-screen fade between views, on its own DontDestroyOnLoad object. FadeOut darkens the screen
/// over fadeTime, runs the action at full black and clears the cover (what comes next, usually the
/// loading screen, takes over); FadeInFadeOut runs the action at full black and then lightens the
/// screen again over fadeTime. alpha is the cover's opacity.
/// </summary>
public class AutoFade : MonoBehaviour
{
    public float fadeTime = 0.3f;

    public float alpha;

    private static AutoFade _instance;

    private static AutoFade instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("AutoFade");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<AutoFade>();
            }
            return _instance;
        }
    }

    public static void FadeOut(Action action)
    {
        instance.StartCoroutine(instance._Fade(action, false));
    }

    public static void FadeInFadeOut(Action action)
    {
        instance.StartCoroutine(instance._Fade(action, true));
    }

    private IEnumerator _Fade(Action action, bool fadeBack)
    {
        while (alpha < 1f)
        {
            alpha = Mathf.Clamp01(alpha + (fadeTime > 0f ? Time.deltaTime / fadeTime : 1f));
            yield return null;
        }
        if (action != null)
        {
            action();
        }
        if (!fadeBack)
        {
            alpha = 0f;
            yield break;
        }
        while (alpha > 0f)
        {
            yield return null;
            alpha = Mathf.Clamp01(alpha - (fadeTime > 0f ? Time.deltaTime / fadeTime : 1f));
        }
    }
}
