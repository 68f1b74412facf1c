using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loading screen that LoadingMediator drives, on its own DontDestroyOnLoad object: whether it
/// is up, its opacity, the bar value and the description. Callbacks wait in Update for what they
/// need: the screen fully up, the bar having shown a value (the next frame), or the screen gone.
/// Showing fades in over fadeTime when asked; hiding fades out once the first map has been entered
/// (needRunAni), otherwise it goes at once.
/// </summary>
public class LoadingView : MonoBehaviour
{
    public static bool needRunAni = false;

    public float fadeTime = 0.3f;

    public bool isShowing;
    public float alpha;
    public float value;
    public string desc = string.Empty;
    public bool showDesc;
    public bool bgHidden;

    private bool _fading;

    private readonly List<Action> _whenShown = new List<Action>();
    private readonly List<Action> _whenShownValue = new List<Action>();
    private readonly List<Action> _whenHidden = new List<Action>();

    private static LoadingView _instance;

    public static LoadingView instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("LoadingView");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<LoadingView>();
            }
            return _instance;
        }
    }

    public void Show(bool fadeIn, bool showDescription, bool hideBackground, Action onShown)
    {
        if (!isShowing)
        {
            // A hide cut short still counts as done for those waiting on it.
            _RunAll(_whenHidden);
        }
        isShowing = true;
        showDesc = showDescription;
        bgHidden = hideBackground;
        _fading = fadeIn && alpha < 1f;
        if (!_fading)
        {
            alpha = 1f;
        }
        if (onShown != null)
        {
            _whenShown.Add(onShown);
        }
    }

    public void SetValue(float loadingValue, string description, Action onShownValue)
    {
        value = Mathf.Clamp01(loadingValue);
        if (description != null)
        {
            desc = description;
        }
        if (onShownValue != null)
        {
            _whenShownValue.Add(onShownValue);
        }
    }

    /// <summary>
    /// Runs onHidden once the screen has gone (the next frame when it is not up).
    /// </summary>
    public void AfterHide(Action onHidden)
    {
        if (onHidden != null)
        {
            _whenHidden.Add(onHidden);
        }
    }

    public void Hide(Action onHidden)
    {
        AfterHide(onHidden);
        if (!isShowing)
        {
            return;
        }
        isShowing = false;
        _fading = needRunAni && alpha > 0f;
        if (!_fading)
        {
            alpha = 0f;
        }
    }

    private void Update()
    {
        if (_fading)
        {
            float step = fadeTime > 0f ? Time.deltaTime / fadeTime : 1f;
            alpha = Mathf.Clamp01(alpha + (isShowing ? step : -step));
            _fading = isShowing ? alpha < 1f : alpha > 0f;
        }
        _RunAll(_whenShownValue);
        if (isShowing && !_fading)
        {
            _RunAll(_whenShown);
        }
        if (!isShowing && !_fading)
        {
            _RunAll(_whenHidden);
        }
    }

    private static void _RunAll(List<Action> actions)
    {
        if (actions.Count == 0)
        {
            return;
        }
        Action[] run = actions.ToArray();
        actions.Clear();
        for (int i = 0; i < run.Length; i++)
        {
            run[i]();
        }
    }
}
