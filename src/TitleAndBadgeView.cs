/*
 * Shows the player's titles or badges of one type and subtype in a looping scroll list, alongside
 * a role preview, a description line and an equip button. UpdateContent stores the type, subtype
 * and focused id and redraws everything; events from DesignManager call back into it or into
 * _ReviewBadgeOrTitle. DesignManager.reviewingBadge holds the entry being previewed and is shared
 * with the list rows, which set it on click. IsWaitingForEquipTitle is set when an equip or
 * unequip request is sent and makes the next UpdateContent skip the list rebuild. Listeners are
 * added in Awake and removed in OnDestroy, so they also run while the view is disabled.
 */
using Config;
using PrireLin.Managers;
using NetProtocol;
using System.Collections.Generic;
using UnityEngine;

public class TitleAndBadgeView : MonoBehaviour
{
    private GameObject _titleOrBadgeList;

    private RoleEquipView _roleView;

    private LoopScrollView _loopScrollView;

    private UIButton _equipBtn;

    private UILabel _descTitle;

    private UILabel _descContent;

    /// <summary>
    /// Set by UpdateContent; a value of 0 makes _ResetList build nothing.
    /// </summary>
    private int _type;

    private int _subtype;

    /// <summary>
    /// Set by UpdateContent; when non-zero, it alone decides which row starts active in
    /// InitScrollViewDataLit.
    /// </summary>
    private int _id;

    private bool _hasSortedByEquipedStatus = false;

    private void Awake()
    {
        _titleOrBadgeList = UIUtil.FindFromChild<GameObject>(gameObject, "titleOrBadgeList");
        _roleView = UIUtil.GetChildByName<RoleEquipView>(gameObject, "roleView");
        _loopScrollView = _titleOrBadgeList.gameObject.GetComponent<LoopScrollView>();
        _equipBtn = UIUtil.GetChildByName<UIButton>(gameObject, "equipBtn");
        _descTitle = UIUtil.GetChildByName<UILabel>(gameObject, "descTitle");
        _descContent = UIUtil.GetChildByName<UILabel>(gameObject, "descContent");

        _InitListerner();
    }

    private void OnDestroy()
    {
        _RemoveListener();
    }

    /// <summary>
    /// Clears any leftover preview and schedules a delayed check through DelayCallManager. If the
    /// view is still active when the check runs and the list has no items, the list is rebuilt with
    /// no id moved to the front.
    /// </summary>
    private void OnEnable()
    {
        ManagerTemplate<DesignManager>.instance.reviewingBadge = null;

        _hasSortedByEquipedStatus = false;

        DelayCallManager.Instance().AddDelay((object msg) =>
        {
            if (!gameObject.activeInHierarchy) return;

            if (_loopScrollView.GetItemMaxCount() == 0)
            {
                _ResetList(0);
            }
        }, null, 5, true, false, true);
    }

    private void OnDisable()
    {
        _loopScrollView.Clean();
        
    }

    /// <summary>
    /// Refreshes the role view, description and button first, after clearing any preview. While an
    /// equip or unequip request is pending, the flag is consumed and the call returns, so only the
    /// header changes on that call.
    /// </summary>
    public void UpdateContent(int type, int subtype = 0, int id = 0)
    {
        _type = type;

        _subtype = subtype;

        _id = id;

        ManagerTemplate<DesignManager>.instance.reviewingBadge = null;
        _UpdateRoleView();
        _UpdateCurrentTitle();
        _UpdateButtonStatus();

        if (ManagerTemplate<DesignManager>.instance.IsWaitingForEquipTitle)
        {
            ManagerTemplate<DesignManager>.instance.IsWaitingForEquipTitle = false;
        

            return;
        }

        _ResetList(id);

        if (id != 0)
        {
            // With a focused id, rows are re-flagged. The row with that id turns active and a row
            // that was active turns inactive; both return 0, and every other row returns -1.
            _loopScrollView.UpdateData((_data)=>
            {
                TitleAndBadgeScrollViewData data = _data as TitleAndBadgeScrollViewData;
                if(data.GetInfo().id == id)
                {
                    data.SetIsActive(true);
                    return 0;
                }
                else
                {
                    if(data.GetIsActive())
                    {
                        data.SetIsActive(false);
                        return 0;
                    }
                    //不需要刷头尾
                    return -1;
                }
                
            },true,OnScrollViewItemUpdate);
        }
    }

    private void _UpdateRoleView()
    {
        _roleView.UpdateEquipView(PlayerManager.PlayerVO);
    }

    /// <summary>
    /// Handles a row's review click. Under state 1, which TitleOrBadgeItem marks as equipped, the
    /// role previews nothing; any other state previews the reviewed title; with no review, the role
    /// shows the player's own equipment. The list highlight then moves to cfg.
    /// </summary>
    private void _ReviewBadgeOrTitle(Titlecfg cfg)
    {

        _UpdateCurrentTitle();
        _UpdateButtonStatus();

        if (ManagerTemplate<DesignManager>.instance.reviewingBadge != null)
        {
            if (ManagerTemplate<DesignManager>.instance.getTitleState(ManagerTemplate<DesignManager>.instance.reviewingBadge.id) == 1)
            {
                _roleView.ReviewTitleOrBadge(null);
            }
            else
            {
                _roleView.ReviewTitleOrBadge(ManagerTemplate<DesignManager>.instance.reviewingBadge);
            }
        }
        else
        {
            _UpdateRoleView();
        }
        
        
        _UpdateList(cfg);
    }

    /// <summary>
    /// The equip button is shown only while a title is under review and its state is 1 or 2.
    /// </summary>
    private void _UpdateButtonStatus()
    {
        if (ManagerTemplate<DesignManager>.instance.reviewingBadge != null &&
            (ManagerTemplate<DesignManager>.instance.getTitleState(ManagerTemplate<DesignManager>.instance.reviewingBadge.id) == 1 ||
            ManagerTemplate<DesignManager>.instance.getTitleState(ManagerTemplate<DesignManager>.instance.reviewingBadge.id) == 2))
        {
            _equipBtn.gameObject.SetActive(true);
        }
        else
        {
            _equipBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the reviewed title when there is one and it is not the first entry of
    /// nTitleInfoResp.current; otherwise it shows the worn one. For example, reviewing id 5 with
    /// current [5] falls through to GetTitleCfg(5), while current [3] shows id 5. Type 2 makes the
    /// same check but falls back to currentBadge, and other types clear only the title label.
    /// </summary>
    private void _UpdateCurrentTitle()
    {
        Config.Titlecfg cfg = null;
        switch (_type)
        {
            case 1:
                if (ManagerTemplate<DesignManager>.instance.reviewingBadge != null &&
                    (ManagerTemplate<DesignManager>.instance.nTitleInfoResp.current.Length <= 0 ||
                    ManagerTemplate<DesignManager>.instance.reviewingBadge.id != ManagerTemplate<DesignManager>.instance.nTitleInfoResp.current[0]))
                {
                    cfg = ManagerTemplate<DesignManager>.instance.reviewingBadge;
                }
                else if (ManagerTemplate<DesignManager>.instance.nTitleInfoResp.current.Length > 0)
                {
                    cfg = ManagerTemplate<DesignManager>.instance.GetTitleCfg(ManagerTemplate<DesignManager>.instance.nTitleInfoResp.current[0]);
                }
                if (cfg != null)
                {
                    _descTitle.text = "称号：";
                    _descContent.text = cfg.name + "（" + cfg.desc + "）";
                }
                else
                {
                    _descTitle.text = string.Empty;
                    _descContent.text = string.Empty;
                }
                break;
            case 2:
                if (ManagerTemplate<DesignManager>.instance.reviewingBadge != null &&
                    (ManagerTemplate<DesignManager>.instance.nTitleInfoResp.current.Length <= 0 ||
                    ManagerTemplate<DesignManager>.instance.reviewingBadge.id != ManagerTemplate<DesignManager>.instance.nTitleInfoResp.current[0]))
                {
                    cfg = ManagerTemplate<DesignManager>.instance.reviewingBadge;
                }
                else if (ManagerTemplate<DesignManager>.instance.currentBadge.Length > 0)
                {
                    cfg = ManagerTemplate<DesignManager>.instance.GetTitleCfg(ManagerTemplate<DesignManager>.instance.currentBadge[0]);
                }
                if (cfg != null)
                {
                    _descTitle.text = "徽章：";
                    _descContent.text = cfg.name + "（" + cfg.desc + "）";
                }
                else
                {
                    _descTitle.text = string.Empty;
                    _descContent.text = string.Empty;
                }
                break;
            default:
                _descTitle.text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Reviewing the title already in currentBadge[0] sends an unequip; any other reviewed title
    /// sends an equip. The review is cleared right after the request is sent, before any reply.
    /// </summary>
    private void _OnClickEquipBtn(GameObject go)
    {
        if (ManagerTemplate<DesignManager>.instance.currentBadge == null || ManagerTemplate<DesignManager>.instance.reviewingBadge == null) return;
        if (ManagerTemplate<DesignManager>.instance.currentBadge.Length > 0 && ManagerTemplate<DesignManager>.instance.reviewingBadge.id == ManagerTemplate<DesignManager>.instance.currentBadge[0])
        {
            _UnEquip();
        }
        else
        {
            _Equip();
        }

        ManagerTemplate<DesignManager>.instance.reviewingBadge = null;
    }

    private void _UnEquip()
    {
        UnequipTitleReq req = new UnequipTitleReq();
        // The unequip request carries the worn title's type, narrowed to a byte, not its id.
        req.type = (byte)ManagerTemplate<DesignManager>.instance.GetTitleCfg(ManagerTemplate<DesignManager>.instance.currentBadge[0]).type;
        ProtocolManager.instance.SendMessage(CommandCode.UNEQUIP_TITLE_REQ, req);

        ManagerTemplate<DesignManager>.instance.IsWaitingForEquipTitle = true;
    }

    private void _Equip()
    {
        EquipTitleReq req = new EquipTitleReq();
        req.title_id = ManagerTemplate<DesignManager>.instance.reviewingBadge.id;
        ProtocolManager.instance.SendMessage(CommandCode.EQUIP_TITLE_REQ, req);

        ManagerTemplate<DesignManager>.instance.IsWaitingForEquipTitle = true;
    }

    /// <summary>
    /// Builds the rows for _type. A subtype of 0 becomes the first subtype listed for the type,
    /// only configs for the player's career are kept, and the sort puts held titles first. An id
    /// found at an index above 0 is moved to the front, so sorted ids [3, 7, 9] with id 9 become
    /// [9, 3, 7]. Which row starts active comes from _id, not from this argument.
    /// </summary>
    private void _ResetList(int id)
    {
        if (_type == 0) return;

        int subType = _subtype;
        if (subType == 0)
            subType = ManagerTemplate<DesignManager>.instance.typeSubtypesDict[_type][0];

        List<Titlecfg> cfgs = ManagerTemplate<DesignManager>.instance.GetTitleConfigsByType(_type, subType).FindAll(e => e.career == PlayerManager.me.career);
        _SortTitle(cfgs);
        
        if (id != 0)
        {
            int index = ListUtils.FindIndex<Titlecfg>(ref cfgs, e => e.id == id);
            if (index > 0)
            {
                Titlecfg temp = cfgs[index];
                cfgs.RemoveAt(index);
                cfgs.Insert(0, temp);
            }

            
        }

        
        InitScrollViewDataLit(cfgs);
    }

    /// <summary>
    /// An empty list is rebuilt with cfg moved to the front. Otherwise rows are re-flagged in
    /// place: with cfg null, every row returns 0 and keeps its flag. With a cfg, the matching row
    /// turns active, the previously active row turns inactive, and the rest return -1.
    /// </summary>
    private void _UpdateList(Titlecfg cfg)
    {
        if(_loopScrollView != null)
        {
            if(_loopScrollView.GetItemMaxCount() == 0)
            {
                _ResetList(cfg==null?0:cfg.id);
            }
            else
            {
                _loopScrollView.UpdateData((_data)=>
                {
                    if(cfg == null)
                    {
                        return 0;
                    }
                    TitleAndBadgeScrollViewData data = _data as TitleAndBadgeScrollViewData;
                    if(data.Compare(cfg) == 0)
                    {
                        data.SetIsActive(true);
                        return 0;
                    }
                    if(data.GetIsActive())
                    {
                        data.SetIsActive(false);
                        return 0;
                    }
                    //不需要刷头尾
                    return -1;
                },true,OnScrollViewItemUpdate);
                
            }
        }
    }

    #region Listerner
    private void _InitListerner()
    {
        // Both badge events lead to a full UpdateContent with the last stored type, subtype and
        // id.
        EventManager.instance.AddEventListener(ManagerTemplate<DesignManager>.instance, "EVENT_CURRENT_BADGE_UPDATED", _OnTitleUpdated);
        EventManager.instance.AddEventListener(ManagerTemplate<DesignManager>.instance, "EVENT_OWNED_BADGE_UPDATED", _OnTitleUpdated);
        EventManager.instance.AddEventListener(ManagerTemplate<DesignManager>.instance, "EVENT_REVIEW_TITLE_OR_BADGE", _OnReviewTitleOrBadge);

        Pool.GetComponent<UIEventListener>(_equipBtn.gameObject).onClick += _OnClickEquipBtn;
    }

    private void _RemoveListener()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<DesignManager>.instance, "EVENT_CURRENT_BADGE_UPDATED", _OnTitleUpdated);
        EventManager.instance.RemoveEventListener(ManagerTemplate<DesignManager>.instance, "EVENT_OWNED_BADGE_UPDATED", _OnTitleUpdated);
        EventManager.instance.RemoveEventListener(ManagerTemplate<DesignManager>.instance, "EVENT_REVIEW_TITLE_OR_BADGE", _OnReviewTitleOrBadge);

        Pool.GetComponent<UIEventListener>(_equipBtn.gameObject).onClick -= _OnClickEquipBtn;
    }

    private void _OnTitleUpdated(params object[] args)
    {
        UpdateContent(_type, _subtype, _id);
    }

    private void _OnReviewTitleOrBadge(params object[] args)
    {
        // The first argument is the clicked Titlecfg; anything else becomes null, which
        // _UpdateList treats as no selection.
        Titlecfg cfg = args[0] as Titlecfg;
        _ReviewBadgeOrTitle(cfg);
    }
    #endregion

    /// <summary>
    /// Merges states 1 and 2 and sorts them ahead of all other states, with ids ascending within
    /// each group. For example, ids 4 (state 0), 2 (state 2) and 8 (state 1) end as [2, 8, 4].
    /// </summary>
    private void _SortTitle(List<Titlecfg> cfgs)
    {
        cfgs.Sort((a, b) =>
        {
            int aState = ManagerTemplate<DesignManager>.instance.getTitleState(a.id);
            int bState = ManagerTemplate<DesignManager>.instance.getTitleState(b.id);

            if (aState == 1) aState = 2;
            if (bState == 1) bState = 2;

            _hasSortedByEquipedStatus = true;
            if (aState == 2 && bState != 2) return -1;
            else if (aState != 2 && bState == 2) return 1;
            else return a.id.CompareTo(b.id);
        });
    }


    void InitScrollViewDataLit(List<Config.Titlecfg> listCfg)
    {
        // When no configs match, the scroll view is hidden and its earlier data is left as it was.
        if(listCfg == null || listCfg.Count == 0)
        {
            _loopScrollView.gameObject.SetActive(false);
            return;
        }
        _loopScrollView.gameObject.SetActive(true);

        List<LoopScrollViewItemData> dataList = new List<LoopScrollViewItemData>();
        int maxCount = listCfg.Count;
        for(int i = 0; i < maxCount; ++i)
        {   
            Titlecfg info = listCfg[i];
            bool isActive = false;
            // With a focused id, only that row starts active; otherwise each title that
            // DesignManager reports as in use does.
            if(_id != 0)
            {
                if(info.id == _id)
                {
                    isActive = true;
                }
            }
            else
            {
                if(ManagerTemplate<DesignManager>.instance.IsInUse(info.id))
                {
                    isActive = true;
                }
            }

            TitleAndBadgeScrollViewData data = new TitleAndBadgeScrollViewData();
            data.SetIsActive(isActive);
            data.SetInfo(listCfg[i]);
            dataList.Add(data);
        }
        _loopScrollView.SetItemMinNum(4);
        _loopScrollView.Init(dataList,OnScrollViewItemInit);
        
    }

    /// <summary>
    /// Both the first fill and later updates push the same two values, the config and the active
    /// flag, into the row's TitleAndBadgeScrollView.
    /// </summary>
    void OnScrollViewItemInit(LoopScrollViewObject item,LoopScrollViewItemData _data)
    {
        TitleAndBadgeScrollViewData data = _data as TitleAndBadgeScrollViewData;
        TitleAndBadgeScrollView view = item.mWidget.GetComponent<TitleAndBadgeScrollView>();
        view.SetInfo(data.GetInfo(),data.GetIsActive());
    }

    void OnScrollViewItemUpdate(LoopScrollViewObject item,LoopScrollViewItemData _data)
    {
        TitleAndBadgeScrollViewData data = _data as TitleAndBadgeScrollViewData;
        //更新
        TitleAndBadgeScrollView view = item.mWidget.GetComponent<TitleAndBadgeScrollView>();
        view.SetInfo(data.GetInfo(),data.GetIsActive());
        
    }
}
