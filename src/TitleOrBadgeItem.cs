/*
 * Drives one title or badge row: it shows the title as coloured text or a sprite, its name and
 * description, and a goto button or review hint chosen by the title's state. It also shows an
 * equipped marker and a red point for new items. Child lookups happen once, from Awake or from
 * SetData, whichever runs first. A review click toggles DesignManager.reviewingBadge between this
 * title and null and dispatches the review event for the parent view. While enabled, the row
 * refreshes its buttons and marker on each current-badge update.
 */
using Config;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class TitleOrBadgeItem : MonoBehaviour
{
    private UILabel _textTitleNameTxt;

    private GameObject _textTitleGo;

    private UISprite _imageTitleImg;

    private UIButton _reviewBtn;

    private UILabel _name;

    private UILabel _desc;

    /// <summary>
    /// Set by _SetButtonStatus, true only for state 1, and shown by _UpdateEquipedFlag.
    /// </summary>
    private bool _isEquiped;

    /// <summary>
    /// Cached by _SetButtonStatus; decides whether the next review click sets or clears the review.
    /// </summary>
    private bool _isInReviewing;

    private bool _isInitialization = false;

    private UIButton _gotoBtn;

    private UIToggle _toggle;

    private UILabel _reviewTipsTxt;

    private UISprite _imageSelect;

    private Titlecfg _titleData;

    private UISprite _equipedSprite;

    private UISprite _redPointSprite;

    public Titlecfg titleData
    {
        get { return _titleData; }
    }

    void Awake()
    {
        Initialization();
    }

    void OnEnable()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<DesignManager>.instance, "EVENT_CURRENT_BADGE_UPDATED", OnBadgeUpdate);
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<DesignManager>.instance, "EVENT_CURRENT_BADGE_UPDATED", OnBadgeUpdate);
    }

    /// <summary>
    /// Rows that have no title yet ignore the event.
    /// </summary>
    void OnBadgeUpdate(params object[] args)
    {
        if (_titleData == null) return;

        _SetButtonStatus();
        _UpdateEquipedFlag();
    }

    void Initialization()
    {
        if (_isInitialization) return;

        _isInitialization = true;
        _textTitleNameTxt = UIUtil.GetChildByName<UILabel>(gameObject, "textItemLabel");
        _textTitleGo = _textTitleNameTxt.transform.parent.gameObject;
        _imageTitleImg = UIUtil.GetChildByName<UISprite>(gameObject, "titleOrBadgeImg");
        _reviewBtn = UIUtil.GetChildByName<UIButton>(gameObject, "reviewBtn");
        _name = UIUtil.GetChildByName<UILabel>(gameObject, "name");
        _desc = UIUtil.GetChildByName<UILabel>(gameObject, "desc");
        _gotoBtn = UIUtil.GetChildByName<UIButton>(gameObject, "gotoBtn");
        _equipedSprite = UIUtil.GetChildByName<UISprite>(gameObject, "equipedSprite");
        _redPointSprite = UIUtil.GetChildByName<UISprite>(gameObject, "hintSprite");
        _reviewTipsTxt = UIUtil.GetChildByName<UILabel>(gameObject, "clickToReviewTxt");
        // Taken from the same child as the review button; the select icon follows its value
        // through OnTogChange.
        _toggle = UIUtil.GetChildByName<UIToggle>(gameObject, "reviewBtn");
        _imageSelect = UIUtil.GetChildByName<UISprite>(gameObject, "selectIcon");

        EventDelegate.Add(_toggle.onChange, OnTogChange);
        Pool.GetComponent<UIEventListener>(_gotoBtn).onClick = _OnClickGoto;
        Pool.GetComponent<UIEventListener>(_reviewBtn).onClick = _OnClickReview;
    }

    void OnTogChange()
    {
        if (_imageSelect == null) return;
        _imageSelect.gameObject.SetActive(_toggle.value);
    }

    private void _Equip()
    {
        EquipTitleReq req = new EquipTitleReq();
        req.title_id = _titleData.id;
        ProtocolManager.instance.SendMessage(CommandCode.EQUIP_TITLE_REQ, req);

        ManagerTemplate<DesignManager>.instance.IsWaitingForEquipTitle = true;
    }

    /// <summary>
    /// Passing null keeps the stored title and reuses the toggle's current value as focus, so a
    /// title must have been given at least once before. Every call then redraws the whole row in
    /// this order.
    /// </summary>
    public void SetData(Titlecfg title = null, bool isFocus = false)
    {
        if (title != null)
        {
            _titleData = title;
        }
        else
        {
            isFocus = _toggle.value;
        }
        Initialization();
        _SetOutlook();
        _SetCommonData();
        _SetButtonStatus();
        _UpdateEquipedFlag();
        _UpdateRedPoint(true);
        _SetFocus(isFocus);
    }

    /// <summary>
    /// 需要Active的时候 将Group设为0,完成后置回2
    /// </summary>
    /// <param name="isFous"></param>
    private void _SetFocus(bool isFous)
    {
        _toggle.group = 0;
        _toggle.value = isFous;
        _toggle.group = 2;
    }

    /// <summary>
    /// With true, shows the red point when the id is in newBadges and reports it through
    /// AddDirtyNewBadge. With false, hands the id to MakeBadgeOldAndUpdateRedPoint without touching
    /// the sprite here.
    /// </summary>
    private void _UpdateRedPoint(bool isDirty = true)
    {
        if (isDirty)
        {
            if (ManagerTemplate<DesignManager>.instance.newBadges.Contains(_titleData.id))
            {
                _redPointSprite.gameObject.SetActive(true);
                ManagerTemplate<DesignManager>.instance.AddDirtyNewBadge(_titleData.id);
            }
            else
            {
                _redPointSprite.gameObject.SetActive(false);
            }
        }
        else
        {
            ManagerTemplate<DesignManager>.instance.MakeBadgeOldAndUpdateRedPoint(_titleData.id);
        }
    }

    /// <summary>
    /// States 0 and 3 show the goto button, state 1 marks the row equipped, and state 2 shows the
    /// review hint only while this title is not under review. Any other state leaves the previous
    /// settings.
    /// </summary>
    private void _SetButtonStatus()
    {
        _isInReviewing = ManagerTemplate<DesignManager>.instance.IsInReviewing(_titleData.id);

        switch (ManagerTemplate<DesignManager>.instance.getTitleState(_titleData.id))
        {
            case 0:
                _isEquiped = false;
                _gotoBtn.gameObject.SetActive(true);
                _reviewTipsTxt.gameObject.SetActive(false);
                break;
            case 1:
                _isEquiped = true;
                _gotoBtn.gameObject.SetActive(false);
                _reviewTipsTxt.gameObject.SetActive(false);
                break;
            case 2:
                _isEquiped = false;
                _gotoBtn.gameObject.SetActive(false);
                _reviewTipsTxt.gameObject.SetActive(!_isInReviewing);
                break;
            case 3:
                _isEquiped = false;
                _gotoBtn.gameObject.SetActive(true);
                _reviewTipsTxt.gameObject.SetActive(false);
                break;
        }
    }

    private void _UpdateEquipedFlag()
    {
        _equipedSprite.gameObject.SetActive(_isEquiped);
    }

    private void _SetCommonData()
    {
        _name.text = _titleData.name;
        _desc.text = _titleData.desc;
    }

    private void _SetOutlook()
    {
        // An isText of 1 shows the label with the config's colour string placed before the name;
        // any other value shows the sprite named by titlePanelId.
        if (_titleData.isText == 1)
        {
            _textTitleGo.SetActive(true);
            _imageTitleImg.gameObject.SetActive(false);
            _textTitleNameTxt.text = _titleData.color + _titleData.name;
        }
        else
        {
            _textTitleGo.SetActive(false);
            _imageTitleImg.gameObject.SetActive(true);
            _imageTitleImg.spriteName = _titleData.titlePanelId;
        }
    }

    private void _OnClickGoto(GameObject go)
    {
        // Only the first uiUrl is used; an empty list makes the click do nothing.
        if (_titleData.uiUrl.Count <= 0) return;
        UiUrl url = _titleData.uiUrl[0];
        ManagerTemplate<UIManager>.instance.ShowUIPanel(url.url,false,url.funcId);
    }

    private void _OnClickReview(GameObject go)
    {
        // Clears the new marker first. A title already under review is un-reviewed, and the event
        // carries _titleData in both cases.
        _UpdateRedPoint(false);
        ManagerTemplate<DesignManager>.instance.reviewingBadge = (!_isInReviewing) ? _titleData : null;
        EventManager.instance.DispatchEvent(ManagerTemplate<DesignManager>.instance, "EVENT_REVIEW_TITLE_OR_BADGE", _titleData);
    }


}
