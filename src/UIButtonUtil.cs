/*
 * Normalises button label text on init and on label change by stripping spaces and then choosing
 * letter spacing from the remaining length.
 */
using UnityEngine;

/// <summary>
/// 设置按钮文字
/// </summary>
public class UIButtonUtil
{

    public static void OnButtonLabelChanged(UIButton btn)
    {
        _AdjustLabelSpace(btn);
    }

    public static void OnInit(UIButton btn)
    {
        _AdjustLabelSpace(btn);
    }

    private static void _AdjustLabelSpace(UIButton btn)
    {
        // Buttons with no label, or with the ExceptBlank text type, are left untouched.
        if (null == btn.mLabel || btn.textType == UIButton.StaticTextType.ExceptBlank) return;
        //去除空白
        btn.mLabel.text = btn.mLabel.text.Replace(" ", string.Empty);
        // Example: "O K" becomes "OK" (2 characters) and gets spacing 10, while "Start" keeps
        // spacing 2.
        if (btn.mLabel.text.Length <= 2)
        {
            btn.mLabel.spacingX = 10;
        }
        else
        {
            btn.mLabel.spacingX = 2;
        }
    }
}
