/*
 * Notice panel that fades in its scroll view when initialized. On closing, it closes itself
 * through the UI manager and advances the login state machine.
 */
using UnityEngine;
using PureMVC.Patterns;

public class PageNotice : Panel {
	public UIButton btnClose;
	public UIButton btnClosePlatformNotice;
	public UIPlayTween twNotice;
	public UILabel txtNotice;
	public TweenScale scale;

	public UIPanel scrollViewPael;
	public TweenAlpha tweenAlpha;

	TweenTransform transform;

	// Use this for initialization
	protected override void _Init () {

		base._Init ();

		Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
		Pool.GetComponent<UIEventListener>(btnClosePlatformNotice).onClick = OnClickbtnClose;

		// Alpha starts at 0 and the tween is rewound before playing, so the fade runs from the
		// start each time.
		scrollViewPael.alpha = 0;
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.PlayForward ();
	}
	
	void OnClickbtnClose(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/AccountLogin/PagePlatformNotice", true);
		OnComplate ();
	}

	void OnComplate()
	{
		// FinishLogin is sent only while the machine is in AccountState.
		if (StateMachine.Instance.IsCurrentState<AccountState>()) {
			StateMachine.Instance.Event ("FinishLogin", 1f);
		}
	}

	void OnClickbtnClosePlatformNotice(GameObject go)
	{
		gameObject.SetActive (false);
		StateMachine.Instance.Event ("ShowSelectServer", 1f);
	}
}
