/*
 * A check box that a click can only turn on: OnClickButton ignores clicks while checked, so
 * unchecking happens only by setting IsChecked from code. OnClick fires only on that change from
 * unchecked to checked. IsEnabled swaps the button for the disabled sprite. When the box is
 * re-enabled, it rewires the click and restores the check sprite from IsChecked.
 */
using UnityEngine;

public class MallCheckBox : MonoBehaviour
{
    public UIButton enabledButton;

    public UISprite checkState;

    public UISprite disableState;

    public UIEventListener.VoidDelegate OnClick;

    private bool _isEnabled = true;

    private bool _isChecked = true;

    public bool IsEnabled
    {
        get
        {
            return this._isEnabled;
        }
        set
        {
            // Returns when nothing changes. Because _isEnabled starts true, Start wires the click
            // handler for a box that begins enabled.
            if (this._isEnabled == value)
            {
                return;
            }
            this._isEnabled = value;
            enabledButton.gameObject.SetActive(_isEnabled);
            disableState.gameObject.SetActive(!_isEnabled);
            if (value)
            {
                Pool.GetComponent<UIEventListener>(enabledButton).onClick = OnClickButton;
                checkState.gameObject.SetActive(IsChecked);
            }
        }
    }

    void OnClickButton(GameObject go)
    {
        // Already checked: a second click neither unchecks the box nor fires OnClick.
        if (IsChecked) return;
        IsChecked = !IsChecked;
        if (OnClick != null)
        {
            OnClick(gameObject);
        }
    }

    public bool IsChecked
    {
        get
        {
            return this._isChecked;
        }
        set
        {
            // The sprite is touched only on a change, so it keeps its prefab state until the first
            // one.
            if (this._isChecked == value)
            {
                return;
            }
            _isChecked = value;
            checkState.gameObject.SetActive(_isChecked);
        }
    }

    void Start()
    {
        if (_isEnabled)
        {
            Pool.GetComponent<UIEventListener>(enabledButton).onClick = OnClickButton;
        }
    }

    void Update()
    {

    }
}
