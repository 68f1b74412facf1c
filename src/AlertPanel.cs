/*
 * Shows a configurable alert dialog. A caller passes an AlertPanelParams to UpdatePanel, which
 * stores it and then refreshes the title on the shared background, an optional subtitle and a grid
 * of content items, in that order. The OK and Cancel buttons are wired in _Start. When clicked,
 * each invokes the matching callback from the stored params and then asks UIManager to close the
 * panel. SetStyle is a simpler path: it writes one text and switches between a lone OK button and
 * an OK/Cancel pair by shifting the OK button from its remembered position. Subclasses override
 * the virtual update steps to add their own layout.
 */
using UnityEngine;
using Config;

public class AlertPanel : Panel
{
    public UILabel txtContent;
    public UIButton btnOK;
    public UIButton btnCancle;
    public UILabel subTitleTxt;
    public UILabel contentTxt;
    public PhalanxBox contentsPhalanxBox;

    protected AlertPanelParams _panelParams;
    public AlertPanelParams panelParams
    {
        get
        {
            return _panelParams;
        }
        set
        {
            _panelParams = value;
        }
    }

    protected BGTemplate _commonBg;
    public BGTemplate commonBg
    {
        get
        {
            return _commonBg;
        }
    }

    /// <summary>
    /// Reads through the current params, so the callback follows whatever UpdatePanel last stored;
    /// it returns null before any params are set.
    /// </summary>
    public System.Action OnClickedOKCallback
    {
        get
        {
            if (panelParams == null)
                return null;

            return panelParams.OnClickedOKCallback;
        }
    }

    public System.Action OnClickedCancelCallBack
    {
        get
        {
            if (panelParams == null)
                return null;

            return panelParams.OnClickedCancelCallBack;
        }
    }

    protected override void _Awake()
    {
        // Looked up once here; _UpdateTitle returns without doing anything when no child
        // BGTemplate was found.
        _commonBg = gameObject.GetComponentInChildren<BGTemplate>();
    }

    protected override void _Start()
    {
        if (null != btnOK)
        {
            Pool.GetComponent<UIEventListener>(btnOK).onClick = OnClickOK;
            // Remembered so SetStyle can offset the OK button from its laid-out position instead
            // of adding the offset again on each call.
            originalOKPos = btnOK.transform.localPosition;
        }

        if (null != btnCancle)
        {
            Pool.GetComponent<UIEventListener>(btnCancle).onClick = OnClickCancle;
        }
    }

    /// <summary>
    /// 传入panelParams, 刷新面板
    /// </summary>
    public virtual void UpdatePanel(AlertPanelParams ppa)
    {
        panelParams = ppa;
        if (ppa.contents.Count == 1 && contentTxt != null)
        {
            contentTxt.text = ppa.contents[0] as string;
            contentTxt.gameObject.SetActive(true);
        }
        _UpdateTitle(ppa);
        _UpdateSubTitle(ppa);
        _UpdateContent(ppa);
    }

    protected virtual void _UpdateTitle(AlertPanelParams ppa)
    {
        if (!ppa.ifUseCommonBg)
            return;
        if (null == commonBg)
            return;
        if (string.IsNullOrEmpty(ppa.title))
            return;

        commonBg.SetTitle(ppa.title);
    }

    protected virtual void _UpdateSubTitle(AlertPanelParams ppa)
    {
        if (null == subTitleTxt)
            return;
        if (string.IsNullOrEmpty(ppa.subTitle))
            return;

        subTitleTxt.text = ppa.subTitle;
        if (ppa.subTitleColor.HasValue)
        {
            subTitleTxt.color = ppa.subTitleColor.Value;
        }
    }

    protected virtual void _UpdateContent(AlertPanelParams app)
    {
        contentsPhalanxBox.gameObject.SetActive(true);
        if (null != contentTxt)
            contentTxt.gameObject.SetActive(false);

        _UpdateMultiContents(app);
    }

    protected void _UpdateMultiContents(AlertPanelParams app)
    {
        if (app.multiContentsSpace.HasValue)
            contentsPhalanxBox.m_Spacing = app.multiContentsSpace.Value;
        // Rows are the ceiling of count divided by columns, with the item count passed as the
        // total. For example, 5 contents in 3 columns give CeilToInt(1.67) = 2 rows holding 5
        // items.
        contentsPhalanxBox.Reset(
            Mathf.CeilToInt((float)app.contents.Count / (float)app.multiContentsColumnNum),
            app.multiContentsColumnNum, app.contents.Count);
        // Each item's AlertPanelContent gets the content at the same index, so every entry must
        // match the type that the item template's SetData casts to.
        for (int i = 0; i < contentsPhalanxBox.items.Count; ++i)
        {
            Pool.GetComponent<AlertPanelContent>(contentsPhalanxBox.items[i]).SetData(app.contents[i]);
        }
    }

    public void SetStyle(string content, string title = "提示", ViewStyle style = ViewStyle.OK)
    {
        txtContent.text = content;

        // A zero position is read as not yet recorded, so a button that really sits at the origin
        // is re-read on each call.
        if (originalOKPos == Vector3.zero)
        {
            originalOKPos = btnOK.transform.localPosition;
        }

        if (ViewStyle.OK == style)
        {
            btnCancle.gameObject.SetActive(false);
            // With Cancel hidden, the OK button moves 100 units right of its recorded spot; the
            // OKCancle branch puts it back on that spot.
            btnOK.transform.localPosition = originalOKPos + Vector3.right * 100;
        }
        else if (ViewStyle.OKCancle == style)
        {
            btnCancle.gameObject.SetActive(true);
            btnOK.gameObject.SetActive(true);
            btnOK.transform.localPosition = originalOKPos;
        }
    }

    protected virtual void OnClickOK(GameObject go)
    {
        if (null != OnClickedOKCallback)
            OnClickedOKCallback();
        // The callback runs before the close request, so it still sees the panel open.
        UIManager.instance.CloseUIPanel(this);
    }

    protected virtual void OnClickCancle(GameObject go)
    {
        if (null != OnClickedCancelCallBack)
            OnClickedCancelCallBack();
        UIManager.instance.CloseUIPanel(this);
    }

    protected Vector3 originalOKPos = Vector3.zero;

}
