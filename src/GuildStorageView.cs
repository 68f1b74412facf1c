/*
 * Shows the guild storage as a paged grid of slots on top of CommonStorage, plus a donate panel
 * that lists backpack goods which may be given to the guild. Storage goods come from GuildManager,
 * pass three toggle filters, are sorted, and each page shows up to 50 of them; the page count
 * follows the storage capacity of the guild's current level. _InitStorage wires buttons, toggles
 * and the goods-updated event, then builds page 1. Slot contents are written only after the
 * build-finish callback sets _isBuiltFinished. Filter changes and goods updates rebuild
 * FilteredGoods, and paging rebuilds the slots for the new page.
 */
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;
using PrireLin.Managers;
using Config;
using Item = Config.Goodscfg;

public class GuildStorageView : CommonStorage
{
    public UIToggle		canExchangeToggle;
    public UIToggle		highValueToggle;
    public UIToggle		equipmentToggle;
    public UIButton		backPackBtn;
    public UIButton		logBtn;
    public UIButton		btnNext;
    public UIButton		btnPre;
    public UILabel		curPageTxt;
    /// <summary>
    /// Set by _OnBuildFinish; until then _UpdateContents does nothing, so contents never go into
    /// slots that have not been created yet.
    /// </summary>
    private bool		_isBuiltFinished;
    
    public const int	NUM_PER_PAGE = 50;
    
    private List<GuildStorageGoods>	_filteredGoods;
    /// <summary>
    /// Assigning runs SortByRule, so the stored list is in display order; FindAll hands it a fresh
    /// list, so sorting in place leaves GuildManager's own list unordered.
    /// </summary>
    private List<GuildStorageGoods>	FilteredGoods
    {
        get { return _filteredGoods; }
        set { _filteredGoods = SortByRule(value); }
    }

    /// <summary>
    /// Sorts in place, highest score first, and returns the same list; null and lists of zero or
    /// one item come back unchanged.
    /// </summary>
    private List<GuildStorageGoods> SortByRule(List<GuildStorageGoods> lists)
    {
        if (lists == null)
        {
            return null;
        }
        if ( lists.Count <= 1 )
	    {
	        return lists;
	    }
        lists.Sort(delegate (GuildStorageGoods a , GuildStorageGoods b)
            {
				// Score is 100000000 for an equip of the player's career, plus equip score × 100,
				// plus sub type. A career equip with equip score 5 and sub type 2 scores
				// 100000502; a non-career item with equip score 10 and sub type 1 scores 1001, so
				// bscore - ascore is negative and a sorts first.
				int ascore = ManagerTemplate<ItemManager>.instance.IsCareerEquip(a.goods.goods_id , PlayerManager.me.career) ? 100000000 : 0;
                int bscore = ManagerTemplate<ItemManager>.instance.IsCareerEquip(b.goods.goods_id , PlayerManager.me.career) ? 100000000 : 0;
				ascore += ManagerTemplate<ItemManager>.instance.GetEquipScore(a.goods.goods_id) * 100;
				bscore += ManagerTemplate<ItemManager>.instance.GetEquipScore(b.goods.goods_id) * 100;
                ascore += ManagerTemplate<ItemManager>.instance.GetGoodsSubType(a.goods.goods_id);
                bscore += ManagerTemplate<ItemManager>.instance.GetGoodsSubType(b.goods.goods_id);
                return bscore - ascore;
        });
	    return lists;
    }

    void OnEnable()
    {
        // Marks the view as open for GuildManager and clears both storage red points while the
        // player looks at the storage.
        ManagerTemplate<GuildManager>.instance.isShowingStorageView = true;
        ManagerTemplate<GuildManager>.instance.UpdateGuildStorageExchangeRedPoint(false);
        ManagerTemplate<GuildManager>.instance.UpdateGuildStorageNewGoodsRedPoint(false);
    }

    void OnDisable()
    {
        ManagerTemplate<GuildManager>.instance.isShowingStorageView = false;
    }

    protected override void _InitStorage ()
	{
        base._InitStorage();

        // Pages are 1-based. If page 1 has no slots (no level config, or no capacity), return
        // here, skipping the build and all listener and button wiring below.
        _curPage = 1;
        int slotNum = GetPageSlotNum(_curPage);
        if (slotNum <= 0)
        {
             return;
        } 
		FilteredGoods = ManagerTemplate<GuildManager>.instance.guildStorageGoods.FindAll(e =>_CheckFilter(e));
		Build(slotNum);
        // Next is enabled only when the following page would have at least one slot.
        btnNext.isEnabled = GetPageSlotNum(_curPage + 1) > 0;
        btnPre.isEnabled = false;
        _UpdateCurPageTxt();
		EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_STORAGE_GOODS_UPDATED", _OnGuildStorageGoodsUpdated);
		OnBuildFinish = _OnBuildFinish;
		// One delegate is shared by all three toggles; any change reruns the whole filter.
		EventDelegate callback = new EventDelegate(_OnToggleChanged);
		canExchangeToggle.onChange.Add(callback);
		highValueToggle.onChange.Add(callback);
		equipmentToggle.onChange.Add(callback);
        // Config picks the left button's role: yellow opens the donate panel when guild donation
        // is open, otherwise blue opens the backpack. _OnClickBackpackBtn branches on this type.
        if (ConfigDataManage.getInstance().DataContant.guildDonateIsOpen == 1)
        {
            backPackBtn.myType = MyButtonMananger.MyButtonType.Yellow;
            backPackBtn.SetButtonLabel("捐献道具", true); 
        }
        else
        {
            backPackBtn.myType = MyButtonMananger.MyButtonType.Blue;  
            backPackBtn.SetButtonLabel("背包",true); 
        }
        DonatePanel.SetActive(false);
		Pool.GetComponent<UIEventListener>(backPackBtn).onClick += _OnClickBackpackBtn;
        Pool.GetComponent<UIEventListener>(logBtn).onClick += _OnClickLogBtn;
        Pool.GetComponent<UIEventListener>(btnNext).onClick += _OnClickNextPage;
        Pool.GetComponent<UIEventListener>(btnPre).onClick += _OnClickPrePage;
        Pool.GetComponent<UIEventListener>(CloseDonatePanelButton).onClick += (go) => { DonatePanel.SetActive(false); };
	}

    private int GetTotalPages()
    {
        Config.GuildUplv entry = ManagerTemplate<GuildManager>.instance.GetGuildUpConfig(ManagerTemplate<GuildManager>.instance.guildInfo.level);
        // Capacity divided by 50, rounded up; capacity 120 gives 3 pages.
        return Mathf.CeilToInt(entry.storageCapacity / (NUM_PER_PAGE * 1f));
    }
    
    private int _curPage = 1;
    
    private void _OnClickNextPage(GameObject go)
    {
        // Advance first, then check the page after the new one: with capacity 120, moving to page
        // 2 checks page 3 (20 slots) and keeps Next on; moving to page 3 checks page 4 (-30) and
        // turns it off.
        btnNext.isEnabled = GetPageSlotNum(++ _curPage + 1) > 0;
        btnPre.isEnabled = true;
        Build(GetPageSlotNum(_curPage));
        _UpdateCurPageTxt();
    }
    
    private void _UpdateCurPageTxt()
    {
        curPageTxt.text = _curPage + "/" + GetTotalPages();
    }
    
    private void _OnClickPrePage(GameObject go)
    {
        // Step back; Prev stays enabled only above page 1.
        btnNext.isEnabled = GetPageSlotNum(-- _curPage + 1) > 0;
        btnPre.isEnabled = _curPage > 1;
        Build(GetPageSlotNum(_curPage));
        _UpdateCurPageTxt();
    }
    
    #region Build
    /// <summary>
    /// Typed slots of the current page, added by GetSlot as the base builds them and emptied by
    /// ClearStorage.
    /// </summary>
    private List<GuildStorageItemSlot>	slots = new List<GuildStorageItemSlot>();

    private int	GetPageSlotNum(int pageNum)
    {
        Config.GuildUplv entry = ManagerTemplate<GuildManager>.instance.GetGuildUpConfig(ManagerTemplate<GuildManager>.instance.guildInfo.level);
        if (entry == null)
        {
            return 0;
        }
        // Capacity left after earlier pages, capped at 50; for capacity 120, page 3 gets 20 and
        // page 4 gets -30, which callers treat as no page.
        int remainNum = Mathf.Min(entry.storageCapacity - (pageNum - 1) * NUM_PER_PAGE , NUM_PER_PAGE);
        return remainNum;
    }

    private void	_OnClickBackpackBtn(GameObject go)
    {
		// Blue opens the role panel with a CloseParam naming the guild panel; yellow opens the
		// donate panel and rebuilds its list.
		if (backPackBtn.myType==MyButtonMananger.MyButtonType.Blue)
		{
			CloseParam param = new CloseParam();
			param.name = "UI/Prefab/Guild/GuildPanel";
			param.funEx = "6";
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/BackPack/RoleComPanel",true, "4", 0, param, 100, false);
		}
        else
        {
            DonatePanel.SetActive(true);
            ShowDonateGoods();
        }
    }

    public UIGrid DonateGoodsGrid;
    public UIScrollView DonageGoodsScrollView;
    public UILabel TxtNoGoodsHint;
    public GameObject DonatePanel;
    public UIButton CloseDonatePanelButton;

    /// <summary>
    /// Grid cell for the next donate slot; reset to 0 before each rebuild.
    /// </summary>
    private int _currentRow = 0;
    private int _currentCol = 0;

    /// <summary>
    /// Donate slot lists: goods still to place, slots shown for the current list, and slots free
    /// for reuse.
    /// </summary>
    List<InvGameItem> _needCreateGoodsItems = new List<InvGameItem>();
    List<CommonItemSlot> _beenCreateGoodsItems = new List<CommonItemSlot>();
    List<CommonItemSlot> _canUseGoodsItems = new List<CommonItemSlot>();
    /// <summary>
    /// Cell step in local units; y is negative so rows go downward.
    /// </summary>
    Vector2 _spacing = new Vector2(95f, -95f);
    private Coroutine _donateCoroutine;
    
    void ShowDonateGoods()
    {
        TxtNoGoodsHint.gameObject.SetActive(false);
        // Works on a copy of the backpack list, so removing ineligible goods leaves ItemManager's
        // list intact.
        _needCreateGoodsItems = new List<InvGameItem>(ManagerTemplate<ItemManager>.instance.BackpackList);
        bool isBindGoodsCanDonate = ConfigDataManage.getInstance().DataContant.guildDonateCanAccepetBindGoods == 1;
        // remove goods that can't be donated
        for (int i = _needCreateGoodsItems.Count - 1; i >= 0; i--)
        {
            // Bound goods are dropped unless config accepts them, as are goods without a positive
            // guild donation reward; walking backward keeps indexes valid after removals.
            if ((!isBindGoodsCanDonate) && (_needCreateGoodsItems[i].miteminfo.bind == ConfigGroup.GOOD_BIND_TYPE_BIND) )
            {
                _needCreateGoodsItems.Remove(_needCreateGoodsItems[i]);
                continue;
            }

            if (_needCreateGoodsItems[i].mitemcfg.guildDonateReward <= 0)
            {
                _needCreateGoodsItems.Remove(_needCreateGoodsItems[i]);
                continue;
            }
        }

        // A rebuild may start while the last one is still placing slots, so the old coroutine is
        // stopped before its lists are reset.
        if (_donateCoroutine != null)
        {
            StopCoroutine(_donateCoroutine);
        }
        // Every slot from the last build goes back to the reuse pool, and placement restarts at
        // the first cell.
        _canUseGoodsItems.AddRange(_beenCreateGoodsItems);
        _beenCreateGoodsItems.Clear();
        _currentCol = 0;
        _currentRow = 0;
        _donateCoroutine = StartCoroutine(CreateDonateGoods());
        DelayCallManager.Instance().AddDelay(v =>
        {
            DonageGoodsScrollView.ResetPosition();
        }, null);
    }

    /// <summary>
    /// Places one donate slot per frame in rows of six, taking pooled slots before creating new
    /// ones.
    /// </summary>
    private IEnumerator CreateDonateGoods()
    {
        while (_needCreateGoodsItems.Count > 0)
        {
            CommonItemSlot item;
            if (_canUseGoodsItems.Count > 0)
            {
                item = _canUseGoodsItems[0];
                _canUseGoodsItems.Remove(_canUseGoodsItems[0]);
                item.ResetSlotStyle();
            }
            else
            {
                item = ManagerTemplate<UIManager>.instance.createItemSlot(DonateGoodsGrid.gameObject);
                item.transform.parent = DonateGoodsGrid.transform;
            }
            item.UpdateCommonItemSlot(_needCreateGoodsItems[0], true, false, false, CommonItemSlot.ShowLevelType.strength, true);
            item.OnClickCommonItemSlot = delegate(GameObject go)
                {
                    CommonItemSlot comp = go.GetComponent<CommonItemSlot>();
                    if (comp == null)
                    {
                        return;
                    }
                    Facade.Instance.SendNotification("GUILD_STORAGE_SELECT_ITEM_WITH_INV", comp.Item);
                };
            item.transform.localPosition = new Vector3(_currentCol * _spacing.x, _currentRow * _spacing.y);
            _currentCol++;
            // The seventh item (column index 6) wraps to column 0 of row 1, at local position (0,
            // -95).
            if (_currentCol % 6 == 0)
            {
                _currentRow++;
                _currentCol = 0;
            }
            item.gameObject.SetActive(true);
            _beenCreateGoodsItems.Add(item);
            _needCreateGoodsItems.Remove(_needCreateGoodsItems[0]);
            yield return new WaitForEndOfFrame();
        }
        
        TxtNoGoodsHint.gameObject.SetActive(_beenCreateGoodsItems.Count <= 0);
        
        // Pooled slots left unused are hidden, one per frame.
        for (int i = 0; i < _canUseGoodsItems.Count; i++)
        {
            _canUseGoodsItems[i].gameObject.SetActive(false);
            yield return new WaitForEndOfFrame();
        }
    }

	private void _OnClickLogBtn(GameObject go)
	{
		CloseParam param = new CloseParam();
		param.name = "UI/Prefab/Guild/GuildPanel";
		param.funEx = "6";
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/Page/Log/GuildLogPanel",true,string.Empty,0,param,100,false);
	}
	
	private void	_OnToggleChanged()
	{
		// A filter change returns to page 1, so Prev turns off.
		FilteredGoods = ManagerTemplate<GuildManager>.instance.guildStorageGoods.FindAll(e =>_CheckFilter(e));
        _curPage = 1;
        _UpdateCurPageTxt();
        btnNext.isEnabled = GetPageSlotNum(_curPage + 1) > 0;
        btnPre.isEnabled = _curPage > 1;
        Build(GetPageSlotNum(_curPage));
	}
	#endregion

    /// <summary>
    /// Keeps typed slots in build order so _UpdateContents can index them.
    /// </summary>
    protected override void GetSlot(GameObject go)
    {
        base.GetSlot(go);
        slots.Add(go.GetComponent<GuildStorageItemSlot>());
    }

    protected override void ClearStorage()
    {
        slots.Clear();
    }
	
	#region OnDestroy
	private void	OnDestroy()
	{
		EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_STORAGE_GOODS_UPDATED", _OnGuildStorageGoodsUpdated);
		Pool.GetComponent<UIEventListener>(backPackBtn).onClick -= _OnClickBackpackBtn;
		Pool.GetComponent<UIEventListener>(logBtn).onClick -= _OnClickLogBtn;
		canExchangeToggle.onChange.Clear();
		highValueToggle.onChange.Clear();
		equipmentToggle.onChange.Clear();
	}
	
	
	
	#endregion
	
	
	#region Events
	private void	_OnBuildFinish(GameObject go)
	{
		_isBuiltFinished = true;
		_UpdateContents();
	}
	/// <summary>
	/// Refilters, refreshes the current page and rebuilds the donate list; the page number is kept.
	/// </summary>
	private void	_OnGuildStorageGoodsUpdated(params object[] args)
	{
		FilteredGoods = ManagerTemplate<GuildManager>.instance.guildStorageGoods.FindAll(e =>_CheckFilter(e));
		_UpdateContents();
        ShowDonateGoods();
	}
	#endregion
	
	#region Functions
	private void	_UpdateContents()
	{
		if (!_isBuiltFinished) return;
		if (ManagerTemplate<GuildManager>.instance.guildStorageGoods == null) return;
		int i = 0;
		// Page n starts at filtered index (n-1)*50, so on page 2 slot 0 shows FilteredGoods[50];
		// the loop stops at whichever runs out first, goods or slots.
		for (int n = (_curPage - 1) * NUM_PER_PAGE; n < FilteredGoods.Count && i < slots.Count; ++ n , ++ i)
		{
			slots[i].ResetSlot();
			slots[i].UpdateContent(FilteredGoods[n]);
		}
		// Slots past the last good on this page are emptied.
		for (; i < slots.Count; ++ i)
		{
			slots[i].ResetSlot();
		}
		scrollview.ResetPosition();
	}
	private bool	_CheckFilter(GuildStorageGoods goods)
	{
		// Each check returns true when its toggle is off, so only the enabled filters narrow the
		// list.
		return _CheckCanExchange(goods) && _CheckHighValue(goods) && _CheckEquipment(goods);
	}
	private bool	_CheckCanExchange(GuildStorageGoods goods)	// 可兑换
	{
		if (!canExchangeToggle.value) return true;
		return ManagerTemplate<GuildManager>.instance.CanExchange(goods);
	}
	private bool	_CheckHighValue(GuildStorageGoods goods)	// 橙装及以上
	{
		if (!highValueToggle.value) return true;
		Item cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(goods.goods.goods_id);
		// Keeps items whose config color is Orange or above.
		return cfg.color >= (int)ItemColor.Orange;
	}
	private bool	_CheckEquipment(GuildStorageGoods goods)
	{
		if (!equipmentToggle.value) return true;
		Item cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(goods.goods.goods_id);
		return cfg.type == (int)GoodsGainType.Equip;
	}
	#endregion
	
}
