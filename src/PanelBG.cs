/*
 * Sizes a panel frame (center background, header strip, close button and collider) to a given
 * width and height, and handles the close button click. Init sets the title, stores the owning
 * parent transform, wires the click handler, resizes, snapshots the layout fields and then
 * activates the object. In the editor, OnValidate repeats the resize whenever a tracked field
 * differs from that snapshot. On click, a caller-supplied OnClose replaces the default behaviour,
 * which closes the parent's Panel through UIManager or, failing that, deactivates the parent.
 */
using UnityEngine;
using System;

public class PanelBG : UIViewBase
{
    public UIButton closeButton;
    public UILabel titleLabel;
    public UISprite centerBg;
    public UISprite headBG;
    public BoxCollider boxCollider;
    /// <summary>
    /// 是否需要重写响应关闭事件
    /// </summary>
    public Action OnClose;

    private UIWidget widget;
    public int width;
    public int height;
    public int extra = 1;
    public int titleExtra = 10;
    public float headBGExtra = -23.5f;
    public int titleBgXExtra = 3;
    public float titleBgYExtra = -16.5f;
    public int closeButtonWidthExtra = 0;
    public int closeButtonHeightExtra = 0;

    /// <summary>
    /// The last* fields hold the values from the most recent resize so OnValidate can tell whether
    /// anything has changed since.
    /// </summary>
    private int lastWidth = 0;
    private int lastHeight = 0;
    private int lastExtra = 0;
    private int lastTitleExtra = 0;
    private int lastCloseButtonWidthExtra = 0;
    private int lastCloseButtonHeightExtra = 0;
    public Transform parent;

    public void SetBtActive(bool f)
    {
        closeButton.gameObject.SetActive(f);  
    }

    /// <summary>
    /// 只需要调用这个方法就可以了,参数不知道怎么填的话，可以参考对应的ui预制
    /// </summary>
    public void Init(string title, Transform parent, int width, int height, bool isAdjustBoxCollider)
    {
        titleLabel.text = title;
        this.parent = parent;
        // Assigning onClick with = replaces any earlier handler instead of adding one, so calling
        // Init twice still leaves a single handler.
        Pool.GetComponent<UIEventListener>(closeButton.gameObject).onClick = OnButtonClose;
        this.width = width;
        this.height = height;

        AdjustSize(isAdjustBoxCollider);
        // Taking the snapshot after the resize stops OnValidate from resizing again for the same
        // values.
        RefreshLastValue();

        gameObject.SetActive(true);
    }

    private void RefreshLastValue()
    {
        lastWidth = width;
        lastHeight = height;
        lastExtra = extra;
        lastTitleExtra = titleExtra;
        lastCloseButtonWidthExtra = closeButtonWidthExtra;
        lastCloseButtonHeightExtra = closeButtonHeightExtra;
    }

    private void AdjustSize(bool isAdjustBoxCollider = false)
    {
        // Integer division, so a width of 801 gives 400.
        int widthDivide2 = width / 2;

        setWidthAndHeight();

        if (widget == null)
        {
            widget = closeButton.GetComponent<UIWidget>();
        }
        widget.pivot = UIWidget.Pivot.TopRight;
        // The close button's x is half the width minus closeButtonWidthExtra, e.g. width 800 and
        // extra 10 give x 390; y is kept. The pivot is TopRight only while the position is set,
        // then back to Center.
        closeButton.transform.localPosition = new Vector3(widthDivide2 - closeButtonWidthExtra, closeButton.transform.localPosition.y, 0);
        widget.pivot = UIWidget.Pivot.Center;
        // With isAdjustBoxCollider the collider matches the panel size; otherwise it gets a fixed
        // 2000 by 2000 size, which is the case OnValidate always uses.
        if (isAdjustBoxCollider)
        {
            boxCollider.size = new Vector3(width, height, 0);
        }
        else 
        {
            boxCollider.size = new Vector3(2000, 2000, 0);
        }
    }

    private void setWidthAndHeight()
    {
        // Both sprites are optional; headBG only receives the width, and its height is left
        // unchanged.
        if (centerBg != null)
        {
			centerBg.width = width ;
			centerBg.height = height;
        }
        if (headBG != null)
        {
            headBG.width = width ;
        }
    }

    void OnValidate()
    {
        // Skipped while the object has no parent.
        if (this.gameObject.transform.parent == null)
        {
            return;
        }
        if (lastWidth != width || lastHeight != height || lastExtra != extra
            || lastCloseButtonWidthExtra != closeButtonWidthExtra || lastCloseButtonHeightExtra != closeButtonHeightExtra || lastTitleExtra != titleExtra)
        {
            AdjustSize(false);
            RefreshLastValue();
        }
    }

    void OnButtonClose(GameObject go)
    {
        // Only for the panel whose title equals this chat literal: non-empty chat input replaces
        // the contents of PlayerManager's strBuf before closing.
        if (titleLabel.text == "聊 天")
        {
            ChatView chatViewEx = parent.GetComponent<ChatView>();
            if (chatViewEx.InputMsg.value.Length > 0)
            {
                ManagerTemplate<PlayerManager>.instance.strBuf.Clear();
                ManagerTemplate<PlayerManager>.instance.strBuf.Add(chatViewEx.InputMsg.value);
            }
        }

        if (OnClose != null)
        {
            OnClose();
        }
        else
        {
            Panel panel = parent.GetComponent<Panel>();
            // The gem panel also closes the GemShopPanel prefab before closing itself.
            if (null != panel && panel.name == "UI/Prefab/Gem/GemPanel")
            {
                ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Gem/GemShopPanel", true);
            }
            MusicManager.instance.closePanelMusic();
            // Without a Panel component on the parent, the parent is simply deactivated.
            if (panel != null)
            {
                ManagerTemplate<UIManager>.instance.CloseUIPanel(panel, true);
            }
            else
            {
                parent.gameObject.SetActive(false);
            }
        }
    }
}
