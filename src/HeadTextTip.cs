/*
 * Shows floating text above a character at half scale and recycles itself when the label's
 * position tween finishes. The two-argument UpdateContent sets the start point and duration first:
 * kill text starts 30 above and runs 0.9 seconds, honor text starts 10 below and runs 1 second.
 */
using System.Linq;
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using Config;

/// <summary>
/// 头顶上的提示
/// </summary>
public class HeadTextTip : MonoBehaviour
{
    private UILabel _labelHint;
    private TweenPosition _tween;

    readonly Vector3 killStartPos = new Vector3(0f, 30f, 0f);
    readonly Vector3 getStartPos = new Vector3(0f, -10f, 0f);

    void Awake()
    {
        _InitReference();
    }
    void _InitReference()
    {
        transform.localScale = Vector3.one * 0.5f;
        _labelHint = UIUtil.GetChildByName<UILabel>(gameObject, "textHint");
        _tween = _labelHint.GetComponent<TweenPosition>();
        _tween.onFinished.Add(new EventDelegate(new EventDelegate.Callback(_DestroyMyself)));
    }
    /// <summary>
    /// Replays the tween with whatever from point and duration were last set.
    /// </summary>
    public void UpdateContent(string text)
    {
        _tween.PlayForward();        
        _labelHint.text = text;
    }

    public void UpdateContent(string text, bool isGetPkHonor)
    {
        if (!isGetPkHonor)
        {
            _tween.transform.localPosition = killStartPos;
            _tween.from = killStartPos;
            _tween.duration = 0.9f;
        }
        else
        {
            _tween.transform.localPosition = getStartPos;
            _tween.from = getStartPos;
            _tween.duration = 1f;
        }

        _tween.PlayForward();
        _labelHint.text = text;
    }

    void _DestroyMyself()
    {
        // Rewinding before recycling makes the next pooled use start from the tween's beginning.
        _tween.ResetToBeginning();
        Pool.Recycle(gameObject, false);
    }
}
