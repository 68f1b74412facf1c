/*
 * One floating tip line driven by its position and alpha tweens. AddMoveToTween starts a move and
 * PlayTweenAlpha starts a fade. PlayTweenAlphaToDisable moves the line up 30 units while fading,
 * and leaves the object inactive. Each finish callback is cleared before it runs, so it fires once
 * per start. SetDelayDestroy arms a countdown in Update that starts that fade-out, and OnDestroy
 * drops the item from the TipsGetItem2 cache.
 */
using Config;
using System;
using UnityEngine;

public class TipItem : MonoBehaviour {

	public UILabel message;
    public UIPlayTween playTween;

	private TipsGetItem2 manager;

	private Action<TipItem> moveToCallFinish;
    private Action<TipItem> alphaToCallFinish;
    private Action<TipItem> disableToCallFinish;
    private TweenPosition tweenPosition;
	private TweenAlpha tweenAlpha;
    /// <summary>
    /// Seconds left before the automatic fade-out; zero or less means no countdown.
    /// </summary>
    private float delayDestroy = -1;

    public void SetDelayDestroy(float time)
    {
        delayDestroy = time;
    }

    private void Update()
    {
        if (delayDestroy>0)
        {
            delayDestroy -= Time.deltaTime;
            if (delayDestroy <= 0)
            {
                // Passing null means no callback runs after the item is hidden.
                PlayTweenAlphaToDisable(null);
            }
        }
    }

    public void Render(string msg, TipsGetItem2 manager) {
        if(message) message.text = msg;
		this.manager = manager;
    }
    public void ClearMessage()
    {
        if(message) message.text = string.Empty;
    }
    
	/// <summary>
	/// Components are looked up lazily, so every tween method calls this first.
	/// </summary>
	public void Init() {
        if (tweenPosition == null) 
			tweenPosition = GetComponent<TweenPosition>();
		if (tweenAlpha == null)
			tweenAlpha = GetComponent<TweenAlpha>();
	}

	public void AddMoveToTween(Vector3 from, Vector3 to, Action<TipItem> callFinish = null) {
		Init();
		moveToCallFinish = callFinish;
		tweenPosition.AddOnFinished(TweenMoveToEnd);
		tweenPosition.from = from;
		tweenPosition.to = to;
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
        tweenPosition.enabled = true;
        // Rewinds the alpha tween and turns it off, so a moving item shows at the fade's starting
        // alpha.
        ResetTweenAlpha();
    }

	public void TweenMoveToEnd() {
		if (moveToCallFinish == null)
			return;
		var action = moveToCallFinish;
		moveToCallFinish = null;
		action(this);
	}

    public void TweenAlphaEnd()
    {
        if (alphaToCallFinish == null)
            return;
        var action = alphaToCallFinish;
        alphaToCallFinish = null;
        action(this);
    }

    public void PlayTweenAlpha(Action<TipItem> callFinish)
    {
        Init();
        alphaToCallFinish = callFinish;
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        tweenAlpha.Play();
        tweenAlpha.AddOnFinished(TweenAlphaEnd);
        tweenAlpha.enabled = true;
    }

    public void TweenAlphaToDisable()
    {
        // Cancels any pending countdown so a hidden item does not fade again.
        SetDelayDestroy(-1);
        gameObject.SetActive(false);
        if (disableToCallFinish == null)
            return;
        var action = disableToCallFinish;
        disableToCallFinish = null;
        action(this);
    }

    public void PlayTweenAlphaToDisable(Action<TipItem> callFinish)
    {
        Init();
        disableToCallFinish = callFinish;
        // The move has no callback; only the fade's end hides the item and fires the stored
        // callback.
        AddMoveToTween(transform.localPosition, transform.localPosition + new Vector3(0, 30, 0));
        PlayTweenAlpha((TipItem msg) =>
        {
            TweenAlphaToDisable();
        });
    }

    public void ResetTweenAlpha()
    {
        Init();
        if (tweenAlpha != null)
        {
            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();
            tweenAlpha.enabled = false;
        }
    }

    void OnDestroy()
    {
        if(TipsGetItem2.Instance() != null)
        {
            TipsGetItem2.Instance().RemoveItemCache(this);
        }
    }
}
