/*
 * A confirm/cancel dialog opened through the static Show, which stores a DialoShowInfo and asks
 * the UI manager to open the panel. _Init then binds the buttons and copies the texts from that
 * stored info. DialoShowInfo is a fluent builder whose setters each return the same instance for
 * chaining. Cancel and the close button both close the panel, and cancel also runs onBack. The
 * confirm button only runs onConfirm and leaves closing to that callback.
 */
using UnityEngine;
using PrireLin.Managers;
using System;

/// <summary>
/// VipBar等级礼包触碰弹出的对话框
/// </summary>
public class VipPriDialog : Panel
{

    public class DialoShowInfo
    {
        public string tips1;
        public string tips2;
        public string confirmLabel;
        public string cancelLabel;
        public System.Action onConfirm;
        
        public System.Action onBack;

        public DialoShowInfo Tips1( string tips1 )
        {
            this.tips1 = tips1;
            return this;
        }

        public DialoShowInfo Tips2( string tips2 )
        {
            this.tips2 = tips2;
            return this;
        }

        public DialoShowInfo ConfirmLabel( string confirmLabel )
        {
            this.confirmLabel = confirmLabel;
            return this;
        }

        public DialoShowInfo CancelLabel( string cancelLabel )
        {
            this.cancelLabel = cancelLabel;
            return this;
        }

        public DialoShowInfo OnConfirm( System.Action onConfirm )
        {
            this.onConfirm = onConfirm;
            return this;
        }

        public DialoShowInfo OnBack( System.Action onBack )
        {
            this.onBack = onBack;
            return this;
        }
    }

    public UILabel tips1;
    public UILabel tips2;
    public UIButton cancel;
    public UIButton view;
    public UIButton closeButton;

    /// <summary>
    /// Static, so there is a single pending configuration. Show must set it before the panel's
    /// _Init reads it, and a later Show replaces it.
    /// </summary>
    static DialoShowInfo _showInfo;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(view).onClick = (UnityEngine.GameObject e) =>
        {
            if (_showInfo.onConfirm != null)
            {
                _showInfo.onConfirm();
            }
        };

        // Closes the panel before running onBack, so the callback runs with the dialog already
        // closed.
        Pool.GetComponent<UIEventListener>(cancel).onClick = (GameObject e) => {
            // 点击 "取消" 按钮
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/VIP/VipPriDialog", true);
            if (_showInfo.onBack != null)
            {
                _showInfo.onBack();
            }
        };

        Pool.GetComponent<UIEventListener>(closeButton).onClick = (GameObject e) => {
            // 点击 UI 关闭按钮
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/VIP/VipPriDialog", true);
        };

        tips1.text = _showInfo.tips1;
        tips2.text = _showInfo.tips2;
        // Each caption goes to the first UILabel found under its button.
        view.GetComponentInChildren<UILabel>().text = _showInfo.confirmLabel;
        cancel.GetComponentInChildren<UILabel>().text = _showInfo.cancelLabel;
    }

    

    public static void Show(DialoShowInfo showInfo)
    {
        _showInfo = showInfo;
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/VIP/VipPriDialog", true, string.Empty, 0, null, 100, false);
    }
}
