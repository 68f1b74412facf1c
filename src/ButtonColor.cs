/*
 * Swaps a UIButton's four state colours with the ones set on this component, and later swaps them
 * back. SetColor applies the component's colours and keeps the button's previous colours in the
 * same public fields; ResetColor writes those saved colours back. _hasSetColor makes each call
 * take effect only once: repeated SetColor or ResetColor calls do nothing until the other one has
 * run.
 */
using UnityEngine;

/// <summary>
/// 按钮颜色
/// </summary>
public class ButtonColor : MonoBehaviour
{
    /// <summary>
    /// 缓存按钮
    /// </summary>
    private UIButton _button;
    /// <summary>
    /// 缓存图片
    /// </summary>
    private UITexture _texture;
    /// <summary>
    /// 缓存初始化边界
    /// </summary>
    private bool _hasSetColor;
    /// <summary>
    /// 设置一般颜色
    /// </summary>
    public Color normalColor = Color.black;
    /// <summary>
    /// 设置经过颜色
    /// </summary>
    public Color hoverColor = Color.black;
    /// <summary>
    /// 设置按下颜色
    /// </summary>
    public Color pressColor = Color.black;
    /// <summary>
    /// 设置禁用颜色
    /// </summary>
    public Color disableColor = Color.black;

    void Awake()
    {
        _button = GetComponent<UIButton>();
        _texture = GetComponent<UITexture>();
    }

    /// <summary>
    /// 设置色彩
    /// </summary>
    /// <param name="buttonEnable"></param>
    public void SetColor(bool buttonEnable = true)
    {
        if (_hasSetColor == false)
        {
            // Each pair is exchanged through tempcolor, so after this block the public fields hold
            // the button's previous colours, which is what ResetColor restores.
            Color tempcolor = _button.defaultColor;
            _button.defaultColor = normalColor;
            normalColor = tempcolor;

            tempcolor = _button.hover;
            _button.hover = hoverColor;
            hoverColor = tempcolor;

            tempcolor = _button.pressed;
            _button.pressed = pressColor;
            pressColor = tempcolor;

            tempcolor = _button.disabledColor;
            _button.disabledColor = disableColor;
            disableColor = tempcolor;

            _button.isEnabled = buttonEnable;
            if (_texture != null)
            {
                // The texture tint is set directly from the button's new default or disabled
                // colour, depending on the enabled flag passed in.
                _texture.color = buttonEnable ? _button.defaultColor : _button.disabledColor;
            }
            _hasSetColor = !_hasSetColor;
        }
    }

    /// <summary>
    /// 还原色彩
    /// </summary>
    /// <param name="buttonEnable"></param>
    public void ResetColor(bool buttonEnable = true)
    {
        if (_hasSetColor)
        {
            _button.defaultColor = normalColor;
            _button.hover = hoverColor;
            _button.pressed = pressColor;
            _button.disabledColor = disableColor;
            _button.isEnabled = buttonEnable;
            if (_texture != null)
            {
                _texture.color = buttonEnable ? _button.defaultColor : _button.disabledColor;
            }
            _hasSetColor = !_hasSetColor;
        }
    }

}
