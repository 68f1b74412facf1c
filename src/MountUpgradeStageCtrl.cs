/*
 * Drives the mount stage-upgrade panel. FirstInit must run first: it captures the icon scale and
 * line position that Reset restores, and it hooks the upgrade button. InitUpgradeStatePanel stores
 * the config and mount info, hides the views in NeedCloseGameObjects, restyles the header, then
 * fills material slots and attribute rows. Reset undoes this and hides the panel. Slots and rows
 * are kept in lists and reused across shows rather than destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PrireLin.Managers;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;



public class MountUpgradeStageCtrl : MonoBehaviour
{
    public UILabel TitleLabel;
    public GameObject TransferIcon;
    public GameObject Line;
    public UISprite BeforeUpgradeStage;
    public UISprite AfterUpgradeStage;
    public UIButton UpStageButton;
    public UILabel PlayerLevelDesc;
    /// <summary>
    /// Views hidden while this panel is shown and reactivated by Reset.
    /// </summary>
    public List<GameObject> NeedCloseGameObjects = new List<GameObject>();
 
    /// <summary>
    /// Captured in FirstInit and restored by Reset after LittleChange alters them.
    /// </summary>
    private Vector3 _transferIconOriginalScalc;
    private Vector3 _lineOriginalPos;
    /// <summary>
    /// Pools reused by index across shows; Reset hides every entry, and each show reactivates only
    /// the entries it fills.
    /// </summary>
    private List<PropertyUnit> _propertyUnits = new List<PropertyUnit>();
    private List<CommonItemSlot> _itemSlots = new List<CommonItemSlot>();

    public UIGrid Grid;
    public UIGrid PropertyGrid;
    public GameObject PropertyItem;

    /// <summary>
    /// Both are set by InitUpgradeStatePanel; the click handler and builders read them without null
    /// checks.
    /// </summary>
    private Mountcfg _cfg;
    private MountGetResp _info;

    /// <summary>
    /// Guards Reset so it does nothing unless InitUpgradeStatePanel got past both null checks.
    /// </summary>
    private bool _beenShow = false;

    /// <summary>
    /// Must run before Reset, or Reset would restore default zero vectors as the icon scale and
    /// line position.
    /// </summary>
    public void FirstInit()
    {
        _transferIconOriginalScalc = TransferIcon.transform.localScale;
        _lineOriginalPos = Line.transform.localPosition;

        UIEventListener.Get(UpStageButton.gameObject).onClick += OnClickUpStageButton;
    }

    /// <summary>
    /// Checks the upgrade conditions in config order and opens the material source panel for the
    /// first one the player has too few of, set to return to the mount panel. Only when every
    /// material suffices is the level checked. For example, needing 5 of an item while holding 3
    /// stops at that item. The request sent has no fields set.
    /// </summary>
    void OnClickUpStageButton(GameObject go)
    {
        for (int ii = 0; ii < _cfg.upgradeCond.Count; ii++)
        {
            if (ItemManager.instance.SpecifyItemCount(_cfg.upgradeCond[ii].goodsId) < _cfg.upgradeCond[ii].num)
            {
                int itemId = _cfg.upgradeCond[ii].goodsId;
                CloseParam param = new CloseParam();
                param.name = "UI/Prefab/Mount/MountPanel";
                TipsManager.ShowMaterialOutPutPanel(itemId, param);
                return;
            }
        }

        // Below upgradeAdvanceLv a tip is shown and nothing is sent.
        if (PlayerManager.me.lv < _cfg.upgradeAdvanceLv)
        {
            TipsManager.ShowTip("等级不足");
            return;
        }
        
        MountUpstageReq req = new MountUpstageReq();
        ProtocolManager.instance.SendMessage(CommandCode.MOUNT_UPSTAGE_REQ, req);
    }

    /// <summary>
    /// cfg is stored before its null check and info after, so a null info keeps the new cfg but
    /// leaves the panel unshown. LittleChange reads cfg, and the material and attribute builders
    /// read both.
    /// </summary>
    public void InitUpgradeStatePanel(Mountcfg cfg, MountGetResp info)
    {
        _cfg = cfg;
        if (_cfg == null) return;
        _info = info;
        if (_info == null) return;

        gameObject.SetActive(true);

        CloseNotNeedGameObject();
        LittleChange();
        CreateUpStageMaterial();
		CreateUpStageProperty();

        _beenShow = true;
    }

    private void CloseNotNeedGameObject()
    {
        for (int ii = 0; ii < NeedCloseGameObjects.Count; ii++)
        {
            NeedCloseGameObjects[ii].SetActive(false);
        }
    }

    /// <summary>
    /// Creates a slot under Grid and places its count label below the icon as held/required. For
    /// example, 3/5 puts the held part in colorString07 when short and in colorString06 otherwise.
    /// </summary>
    CommonItemSlot CreateCommonItemSlot(int goodsId, int num)
    {
        CommonItemSlot itemSlot = UIManager.instance.createItemSlot(Grid.gameObject, UIManager.ObjectType.OT_ITEM);
        itemSlot.gameObject.transform.parent = Grid.transform;
        itemSlot.UpdateCommonItemSlot(goodsId, num, false, levelType: CommonItemSlot.ShowLevelType.strength);
        itemSlot.txtItemNum.pivot = UIWidget.Pivot.Center;
        itemSlot.txtItemNum.gameObject.SetActive(true);
        itemSlot.txtItemNum.transform.localPosition = new Vector3(0f, -65f, 0f);
		itemSlot.txtItemNum.fontSize = 20;
        int itemNum = ItemManager.instance.SpecifyItemCount(goodsId);
        int requestNum = num;
        itemSlot.txtItemNum.text = itemNum < requestNum ? ColorConst.colorString07 + itemNum + "[-]"+ColorConst.colorStringA + "/" + requestNum : ColorConst.colorString06 + itemNum + "[-]"+ColorConst.colorStringA + "/" + requestNum;
        itemSlot.OnClickCommonItemSlot = this.OnClickCommonItemSlot;

        return itemSlot;
    }

    /// <summary>
    /// Opens the material source panel for the clicked slot's item; an object without
    /// CommonItemSlot is ignored.
    /// </summary>
    void OnClickCommonItemSlot(GameObject go)
    {
        CommonItemSlot curItemSlot = go.GetComponent<CommonItemSlot>();
        if (curItemSlot == null)
        {
            return;
        }
		int item_id = curItemSlot.slotitem.mitemcfg.id; 
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/Mount/MountPanel";
        TipsManager.ShowMaterialOutPutPanel(item_id, param);
    }

    /// <summary>
    /// Syncs the slot pool to the upgrade conditions in three cases. An empty pool is filled fresh.
    /// A pool at least as large has its first N slots refreshed. A smaller pool is refreshed and
    /// then topped up. For example, 2 pooled slots and 4 conditions refresh slots 0 and 1 and
    /// create slots for conditions 2 and 3.
    /// </summary>
    void CreateUpStageMaterial()
    {
        if (_itemSlots.Count < 1)
        {
            for (int ii = 0; ii < _cfg.upgradeCond.Count; ii++)
            {
                CommonItemSlot itemSlot = CreateCommonItemSlot(_cfg.upgradeCond[ii].goodsId, _cfg.upgradeCond[ii].num);
                itemSlot.name = ii.ToString();
                _itemSlots.Add(itemSlot);
            }
        }
        else if (_itemSlots.Count >= _cfg.upgradeCond.Count)
        {
            for (int ii = 0; ii < _cfg.upgradeCond.Count; ii++)
            {
                _itemSlots[ii].gameObject.SetActive(true);
                _itemSlots[ii].UpdateCommonItemSlot(_cfg.upgradeCond[ii].goodsId, _cfg.upgradeCond[ii].num, false, levelType: CommonItemSlot.ShowLevelType.strength);
                _itemSlots[ii].txtItemNum.pivot = UIWidget.Pivot.Center;
                _itemSlots[ii].txtItemNum.gameObject.SetActive(true);
                _itemSlots[ii].txtItemNum.transform.localPosition = new Vector3(0f, -65f, 0f);
				_itemSlots[ii].txtItemNum.fontSize = 20;
                int itemNum = ItemManager.instance.SpecifyItemCount(_cfg.upgradeCond[ii].goodsId);
                int requestNum = _cfg.upgradeCond[ii].num;
                _itemSlots[ii].txtItemNum.text = itemNum < requestNum ? ColorConst.colorString07 + itemNum + "[-]" + ColorConst.colorStringA + "/" + requestNum : ColorConst.colorString06 + itemNum + "[-]" + ColorConst.colorStringA + "/" + requestNum;
            }
        }
        else
        {
            // count is the number of new slots needed. They are created from index start, so
            // condition and slot indices stay aligned.
            int count = _cfg.upgradeCond.Count - _itemSlots.Count;
            for (int ii = 0; ii < _itemSlots.Count; ii++)
            {
                _itemSlots[ii].gameObject.SetActive(true);
                _itemSlots[ii].UpdateCommonItemSlot(_cfg.upgradeCond[ii].goodsId, _cfg.upgradeCond[ii].num, false, levelType: CommonItemSlot.ShowLevelType.strength);
                _itemSlots[ii].txtItemNum.pivot = UIWidget.Pivot.Center;
                _itemSlots[ii].txtItemNum.gameObject.SetActive(true);
                _itemSlots[ii].txtItemNum.transform.localPosition = new Vector3(0f, -65f, 0f);
				_itemSlots[ii].txtItemNum.fontSize = 20;
                int itemNum = ItemManager.instance.SpecifyItemCount(_cfg.upgradeCond[ii].goodsId);
                int requestNum = _cfg.upgradeCond[ii].num;
                _itemSlots[ii].txtItemNum.text = itemNum < requestNum ? ColorConst.colorString07 + itemNum + "[-]" + ColorConst.colorStringA + "/" + requestNum : ColorConst.colorString06 + itemNum + "[-]" + ColorConst.colorStringA + "/" + requestNum;
            }

            int start = _itemSlots.Count;
            for (int ii = 0; ii < count; ii++)
            {
                CommonItemSlot itemSlot = CreateCommonItemSlot(_cfg.upgradeCond[start + ii].goodsId, _cfg.upgradeCond[start + ii].num);
                _itemSlots.Add(itemSlot);
            }
        }

        Grid.Reposition();
    }

	/// <summary>
	/// Lists current attribute values with the gain at the next step. Current values come from the
	/// config id and star. The next step uses the star from CalNextupCfg, and when that star is 0
	/// it also uses the following config id. For example, a star rollover at cfg 1001 gives star 0,
	/// so cfg 1002 at star 0 is read.
	/// </summary>
	void CreateUpStageProperty()
	{
		MountAttrsCfg attrcfg = ManagerTemplate<MountManager>.instance.GetMountAttrsCfg(_info.cfg_id, _info.star);
        int star;
        int lv;
        CalNextupCfg(out lv, out star);
        long cfg_id = star == 0 ? _info.cfg_id + 1 : _info.cfg_id;
        MountAttrsCfg nextAttrcfg = ManagerTemplate<MountManager>.instance.GetMountAttrsCfg(cfg_id, star);
		List<StrNum> srcList = new List<StrNum>(attrcfg.clientProperties);
		string propertyName = string.Empty;
		string propertyValue = string.Empty;
		string nextProperyValue = string.Empty;
		PropertyUnit curUint = null;
		for (int ii=0; ii<srcList.Count; ii++)
		{
			propertyName = srcList[ii].str;
			propertyValue = srcList[ii].num.ToString();
			// The gain is the next value minus the current one at the same index, computed only
			// when the next config has that index.
			if (nextAttrcfg != null && ii < nextAttrcfg.clientProperties.Count)
			{
				nextProperyValue = (nextAttrcfg.clientProperties[ii].num - srcList[ii].num).ToString();
			}
			

			// Reuses pooled rows by index and instantiates PropertyItem under PropertyGrid only
			// for rows beyond the pool.
			if (ii < _propertyUnits.Count) 
			{ 
				curUint = _propertyUnits[ii]; 
			}
			else
			{
				GameObject obj = NGUITools.AddChild(PropertyGrid.gameObject, PropertyItem);
				obj.SetActive(true);
				curUint = obj.GetComponent<PropertyUnit>();
				_propertyUnits.Add(curUint);
			}
				
			curUint.SetPropertyDirectly(propertyName, propertyValue);
			curUint.txtNextValue.text = nextProperyValue;
			curUint.gameObject.SetActive(true);

		}

		PropertyGrid.Reposition();
	}
    /// <summary>
    /// Picks the star and level after one upgrade step, using the career's max level and the
    /// current level's max star. Below maxStar - 1 the star rises by one. At it, with levels left,
    /// the level rises and the star resets to 0. At the top, both fall back to maxStar and the
    /// current level. For example, maxStar 10, star 9, lv 3 of 5 gives lv 4, star 0.
    /// </summary>
    public void CalNextupCfg(out int nextLv, out int nextStar)
    {
        int maxLv = ManagerTemplate<MountManager>.instance.getMountMaxLv(PlayerManager.me.career);
        int maxStar = ManagerTemplate<MountManager>.instance.getMountLvMaxStar(PlayerManager.me.career, _cfg.lv);
        int curMaxStar = maxStar - 1;//坐骑升阶时  星级为 恢复为 1星
        if (_info.star == curMaxStar && _cfg.lv >= maxLv)
        {
            //纠错
            nextStar = maxStar;
            nextLv = _cfg.lv;
        }
        else if (_info.star < curMaxStar)
        {
            //没升满阶
            nextStar = _info.star + 1;
            nextLv = _cfg.lv;
        }
        else if (_cfg.lv < maxLv)
        {
            //满阶 没升满级
            nextStar = 0;
            nextLv = _cfg.lv + 1;
        }
        else
        {
            //纠错
            nextStar = maxStar;
            nextLv = _cfg.lv;
        }
    }

    /// <summary>
    /// Adapts the shared layout for the stage view. It shrinks the transfer icon, moves the line
    /// and clears the title. It also shows current and next stage sprites built from the level, so
    /// lv 3 gives CB_3jie and CB_4jie.
    /// </summary>
    void LittleChange()
    {
        TransferIcon.transform.localScale = new Vector3(0.8f, 0.8f);
        Line.transform.localPosition = new Vector3(0f, -70f);
        TitleLabel.text = string.Empty;

        BeforeUpgradeStage.spriteName = "CB_" + _cfg.lv + "jie";
        AfterUpgradeStage.spriteName = "CB_" + (_cfg.lv + 1) + "jie";

        // The required level is shown in colorString07 only when the player is below
        // upgradeAdvanceLv.
        if (PlayerManager.me.lv >= _cfg.upgradeAdvanceLv)
        {
            PlayerLevelDesc.text = ColorConst.colorStringA+"需要角色等级 : " + _cfg.upgradeAdvanceLv + "级";
            UpStageButton.isEnabled = true;
        }
        else
        {
            PlayerLevelDesc.text = ColorConst.colorStringA + "需要角色等级 : [-]" + ColorConst.colorString07 + _cfg.upgradeAdvanceLv + "级";
        }
    }

    /// <summary>
    /// Undoes InitUpgradeStatePanel: reactivates the hidden views, hides every pooled slot and row
    /// without destroying it, restores the captured transforms and deactivates this panel.
    /// </summary>
    public void Reset()
    {
        if (!_beenShow) return;

        for (int ii = 0; ii < NeedCloseGameObjects.Count; ii++)
        {
            NeedCloseGameObjects[ii].SetActive(true);
        }

        for (int ii = 0; ii < _itemSlots.Count; ii++)
        {
            _itemSlots[ii].gameObject.SetActive(false);
        }

		for (int ii = 0; ii < _propertyUnits.Count; ii++)
		{
			_propertyUnits[ii].gameObject.SetActive(false);
		}
        
        TransferIcon.transform.localScale = this._transferIconOriginalScalc;
        Line.transform.localPosition = this._lineOriginalPos;

        _beenShow = false;
        this.gameObject.SetActive(false);
    }
}
