/*
 * Base for UI views that carries an arbitrary data object and blocks UI camera input when enabled.
 * With isPopup set, OnEnable starts a coroutine that shrinks the panel to 0.1 scale, then eases it
 * back to full size over popOutTime. While doing so it scales an optional mask by the inverse of
 * the panel scale. Input comes back at the end of the frame after the animation, or at once when
 * isPopup is off.
 */
using UnityEngine;
using System.Collections;

public class UIViewBase:MonoBehaviour
{
    public UIManager.ObjectType nType = UIManager.ObjectType.OT_NONE;
    private object mObje;

	public bool isPopup  = false; //界面是弹出还是缩小消失
	private const float popOutTime = 0.3f;
	private const EaseType popOutType = EaseType.easeInOutBack; //缩小效果
	private Transform mTransformMask;

	/// <summary>
	/// When true the popup starts fully transparent, and the loop restores alpha to 1 on its first
	/// pass.
	/// </summary>
	bool isPopupZeroAlpha = true;

    public void SetDataEx(object obj)
    {
        mObje = obj;
    }

    public object GetDataEx()
    {
        return mObje;
    }

    public virtual void BaseUpdateData(object da)
    {

    }

	public void SetMaskTransform(Transform mask)
	{
		mTransformMask = mask;
	}

	public void SetPanelPopIsZeroAlpha(bool isZero)
	{
		isPopupZeroAlpha = isZero;
	}

    protected virtual void OnEnable()
    {
        UIUtil.SetUICameraTouchEnable(false);
		if (isPopup) {
			StartCoroutine(_Popup());
		}
		else
		{
			UIUtil.SetUICameraTouchEnable(true);
		}
    }

	/// <summary>
	/// Function 名称：UpdateMaskTransform
	/// 作用：缩小mask
	/// </summary> 
	void UpdateMaskTransform(float scale)
	{
		if (mTransformMask == null) {
			return;
		}

		if (mTransformMask != null) {
			// Example: a panel scale of 0.1 gives the mask a scale of 10 on x and y, with z kept
			// at 1.
			mTransformMask.localScale = new Vector3(1/scale,1/scale,1f);
		}
	}

    /// <summary>
	/// Function 名称：_Popup
	/// 作用：弹出式
	/// </summary> 
    IEnumerator _Popup()
    {
        UIPanel _uiPanel = GetComponent<UIPanel>();
		// Without a UIPanel the animation is skipped, but input is still re-enabled at the end of
		// the frame.
		if (_uiPanel)
        {
			if (isPopupZeroAlpha == true)
			{
				_uiPanel.alpha = 0;
			}
			else
			{
				_uiPanel.alpha = 1;
			}


			_uiPanel.transform.localScale = new Vector3(0.1f,0.1f,1f);
			UpdateMaskTransform(0.1f);
            yield return null;
            // isPopup is re-read after one frame, so clearing it in the meantime skips the easing
            // and snaps to full scale.
            if (isPopup)
            {
                float time = 0;
                float scale = 1;
                while (time < popOutTime)
                {
                    yield return null;
                    scale = EaseUtil.easeOutBack(popOutTime, 1, time / popOutTime);
                    time += Time.deltaTime;
                    _uiPanel.transform.localScale = new Vector3(scale, scale, 1);

                    if(_uiPanel.alpha < 0.1f)
                    {
                        _uiPanel.alpha = 1;
                    }

					UpdateMaskTransform(scale);
                }
            }
            // Snaps to exactly 1, because the loop ends on elapsed time rather than on reaching
            // scale 1.
            _uiPanel.transform.localScale = Vector3.one;
        }
        yield return new WaitForEndOfFrame();
        UIUtil.SetUICameraTouchEnable(true);
    }
}
