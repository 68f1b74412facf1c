/*
 * Drives one equipment slot in the character panel: it shows whichever item the bound InvEquipment
 * holds for its slot and opens item tips or forwards clicks to the stone panel. Refreshes come
 * from the "EQUIPSLOT_UPDATE" event, which Awake subscribes and OnDestroy unsubscribes. The
 * strength label and strength effects are recalculated on every refresh. The icon, name, bind
 * marker, colour frame, level text and colour effects are rebuilt only when the observed item
 * reference differs from the one cached in mEquipItem. Tip buttons carry string keys that
 * ClickTipsBt routes to the unload, show and Zhuling handlers, each of which closes the tips when
 * it finishes.
 */
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Config;

/// <summary>
/// Item slot for the equipment manager. Auto-binds itself to the appropriate item and species.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Source of the slot's item; when it is unassigned, observedItem is null and Replace hands the
	/// given item straight back.
	/// </summary>
	public InvEquipment equipment;
	/// <summary>
	/// Its integer value is compared with the "STONE_POS" argument and passed to
	/// StonePanel.UpdateData as the slot position.
	/// </summary>
	public InvGameItem.Slot slot;
    public UILabel txtEquipName;            ///< 名字
    public UIButton btnSlot;                ///< 按钮
    public GameObject slotname;             ///< 栏位的名字
	
	public UISprite spColor;                ///< 颜色
	
	public UILabel txtStrengthenLV;         ///< 强化等级
	
	/// <summary>
	/// nItemEffectSix, nItemEffectTen and nItemEffectFifteen match the strength tiers 6–9, 10–14
	/// and 15 and above; at most one of them is switched on at a time.
	/// </summary>
	public ClonePrefab nItemEffectSix;

	public ClonePrefab nItemEffectTen;
	
	public ClonePrefab nItemEffectFifteen;

	/// <summary>
	/// nItemEffectGloden and nItemEffectGreen follow the item's colour and are only reset when the
	/// observed item changes.
	/// </summary>
	public ClonePrefab nItemEffectGloden;

	public ClonePrefab nItemEffectGreen;
    public UILabel equLV;
    public UISprite nStonePosSp;
    public UISprite nBindSp;
    /// <summary>
    /// Recomputed on every refresh: true when the observed item is not in ItemManager's EquipList,
    /// which also covers an empty slot.
    /// </summary>
    public bool isOtherPlayer;
    /// <summary>
    /// Item last applied to the visuals; refreshSlot compares it with observedItem to decide
    /// whether the item-dependent widgets must be rebuilt.
    /// </summary>
    private InvGameItem mEquipItem;
	
	/// <summary>
	/// Item bound to the slot.
	/// </summary>
	
	protected override InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }
	
	/// <summary>
	/// Helper function that retrieves the equipment item this item would be replaced with.
	/// </summary>
	
	protected override InvGameItem Replace (InvGameItem item) { return equipment != null ? equipment.Replace(slot, item) : item; }
	

    void Awake()
    {
        // Clears the visuals before any event can fire, so a slot that is never refreshed shows as
        // empty.
        if (icon != null)
        {
            icon.spriteName = string.Empty;
        }
        if (equLV != null)
        {
            equLV.text = string.Empty;
        }
        if (nBindSp != null)
        {
            nBindSp.gameObject.SetActive(false);
        }
        // Both subscriptions are removed in OnDestroy with the same event names and handlers, so
        // any change here must also be made there.
        EventManager.instance.AddEventListener(EventManager.instance, "EQUIPSLOT_UPDATE", refreshSlot);
        EventManager.instance.AddEventListener(EventManager.instance, "STONE_POS", UpdateStonePos);
    }
    

    void Start()
    {
        if (nStonePosSp != null)
        {
            nStonePosSp.gameObject.SetActive(false);
        }
        if (btnSlot != null)
        {
            // Clicks reach OnClickbtnSlot through the UIEventListener that Pool returns for the
            // button.
            Pool.GetComponent<UIEventListener>(btnSlot).onClick = OnClickbtnSlot;
        }
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "EQUIPSLOT_UPDATE", refreshSlot);
        EventManager.instance.RemoveEventListener(EventManager.instance, "STONE_POS", UpdateStonePos);
    }

    #region IOC
    private void UpdateStonePos(params object[] args)
    {
        // args[0] must be a boxed int; unboxing any other type throws InvalidCastException.
        int tostonelocation = (int)args[0];
        // Every slot handles the same broadcast, so the marker ends up shown only on the matching
        // slot and hidden on all others.
        if ((int)slot == tostonelocation)
        {
            if (nStonePosSp != null)
            {
                nStonePosSp.gameObject.SetActive(true);
            }
        }
        else
        {
            if (nStonePosSp != null)
            {
                nStonePosSp.gameObject.SetActive(false);
            }
        }
    }

    private string StrenLvString(int partStrenLv)
    {
        string strColorvalue = "[ffffff]";
        // Integer division compares decades: with player level 35, an item level of 30 gives 3 ==
        // 3 and keeps "[ffffff]", while 40 gives 3 != 4 and switches to "[c5c6c7]".
        if (PlayerManager.me.lv / 10 != partStrenLv / 10)
        {
            strColorvalue = "[c5c6c7]";
        }
        return strColorvalue;
    }

	private void refreshSlot(params object[] args)
	{
        InvGameItem item = this.observedItem;
        // The comparison is by reference; when the item is null, Find also yields null, so an
        // empty slot counts as another player's.
        this.isOtherPlayer = ManagerTemplate<ItemManager>.instance.EquipList.Find(delegate(InvGameItem e) { return e == item;}) == null;
        // Own equipment reads strength by equip part from PlayerManager, while another player's
        // reads it from checkingPlayerStrenInfo; with no item, strenInfo is null and the whole
        // strength block is skipped.
        StrenInfo strenInfo = item != null ? ( !this.isOtherPlayer ? ManagerTemplate<PlayerManager>.instance.GetStrenInfoByLoc((byte)item.EquipPart) :
                    ManagerTemplate<PlayerManager>.instance.GetOtherPlayerStrenInfoByLoc(ManagerTemplate<PlayerManager>.instance.checkingPlayerStrenInfo,(byte)item.EquipPart)) : null;
		if (strenInfo != null)
		{
			if (strenInfo.lv > 0)
			{
				if (txtStrengthenLV && item != null)
				{
					txtStrengthenLV.text = "[b]+" + strenInfo.lv;
				}
				// Tiers: 1–5 clears all three effects, 6–9 shows Six, 10–14 shows Ten, 15 and
				// above shows Fifteen; for example, lv 12 takes the second branch.
				if (strenInfo.lv > 5 && strenInfo.lv < 10)
				{
					if (nItemEffectSix != null)
					{
						nItemEffectSix.SetActive(true);
					}
					if (nItemEffectTen != null)
					{
						nItemEffectTen.SetActive(false);
					}
					if (nItemEffectFifteen != null)
					{
						nItemEffectFifteen.SetActive(false);
					}
				}
				else if (strenInfo.lv >= 10 && strenInfo.lv < 15)
				{
					if (nItemEffectSix != null)
					{
						nItemEffectSix.SetActive(false);
					}
					if (nItemEffectTen != null)
					{
						nItemEffectTen.SetActive(true);
					}
					if (nItemEffectFifteen != null)
					{
						nItemEffectFifteen.SetActive(false);
					}
				}
				else if (strenInfo.lv >= 15)
				{
					if (nItemEffectSix != null)
					{
						nItemEffectSix.SetActive(false);
					}
					if (nItemEffectTen != null)
					{
						nItemEffectTen.SetActive(false);
					}
					if (nItemEffectFifteen != null)
					{
						nItemEffectFifteen.SetActive(true);
					}
				}
				else
				{
					if (nItemEffectSix != null)
					{
						nItemEffectSix.SetActive(false);
					}
					if (nItemEffectTen != null)
					{
						nItemEffectTen.SetActive(false);
					}
					if (nItemEffectFifteen != null)
					{
						nItemEffectFifteen.SetActive(false);
					}
				}
				
			}
			else
			{
				// A strength level of 0 or below clears both the "+" label and all three strength
				// effects.
				if (txtStrengthenLV)
				{
					txtStrengthenLV.text = string.Empty;
				}
				if (nItemEffectSix != null)
				{
					nItemEffectSix.SetActive(false);
				}
				if (nItemEffectTen != null)
				{
					nItemEffectTen.SetActive(false);
				}
				if (nItemEffectFifteen != null)
				{
					nItemEffectFifteen.SetActive(false);
				}
			}
		}
		// Strength visuals above are refreshed every time, but the rest runs only when the item
		// reference changes, so editing fields of the same item object does not update its icon or
		// name.
		if (mEquipItem != item)
        {
            mEquipItem = item;
            if (mEquipItem != null)
            {
                if (icon != null)
                {
                    ManagerTemplate<AniResManager>.instance.SetItemIcon(icon, mEquipItem.itemcfg.icon, true);
                }
                if (txtEquipName != null)
                {
                    txtEquipName.text = mEquipItem.itemcfg.goodsName;
                }
                if (nBindSp != null)
                {
                    nBindSp.gameObject.SetActive(mEquipItem.miteminfo.bind == ConfigGroup.GOOD_BIND_TYPE_BIND);
                }
                if (slotname != null)
                {
                    // The slot's caption is hidden while an item occupies the slot and shown again
                    // in the empty branch.
                    slotname.SetActive(false);
                }
                if (spColor != null)
                {
                    UpdateSlotColor();
                }
                if (equLV != null)
                {
                    string prelevel = StrenLvString(mEquipItem.itemcfg.level);
                    // A positive innerLevel replaces the plain level, so innerLevel 2 renders
                    // prelevel + "2转[-]", while innerLevel 0 with level 45 renders prelevel + "Lv
                    // 45[-]"; "[-]" closes the colour tag opened by StrenLvString.
                    if (mEquipItem.itemcfg.innerLevel > 0)
                    {
                        equLV.text = prelevel + mEquipItem.itemcfg.innerLevel + "转[-]";
                    }
                    else
                    {
                        equLV.text = prelevel + "Lv "+mEquipItem.itemcfg.level+"[-]";
                    }
                }
                // Orange and gold share the gold effect, green gets the green effect, and any
                // other colour turns both off.
                switch (this.mEquipItem.mitemcfg.color)
                {
                case ConfigGroup.GOODS_COLOR_ORANGE:
                case ConfigGroup.GOODS_COLOR_GOLD:
                    if (nItemEffectGloden != null)
                    {
                        nItemEffectGloden.SetActive(true);
                    }
                    if (nItemEffectGreen != null)
                    {
                        nItemEffectGreen.SetActive(false);
                    }
                    break;
                case ConfigGroup.GOODS_COLOR_GREEN:
                    if (nItemEffectGloden != null)
                    {
                        nItemEffectGloden.SetActive(false);
                    }
                    if (nItemEffectGreen != null)
                    {
                        nItemEffectGreen.SetActive(true);
                    }
                    break;
                default:
                    if (nItemEffectGloden != null)
                    {
                        nItemEffectGloden.SetActive(false);;
                    }
                    if (nItemEffectGreen != null)
                    {
                        nItemEffectGreen.SetActive(false);
                    }
                    break;
                }

            }
            else
            {
                // Empty slot: shows the slot caption and clears every label, marker and effect so
                // nothing from the previous item remains.
                if (icon != null)
                {
                    icon.spriteName = string.Empty;
                }
                if (slotname != null)
                {
                    slotname.SetActive(true);
                }
                if (spColor != null)
                {
                    spColor.gameObject.SetActive(false);
                }
                if (txtStrengthenLV != null)
                {
                    txtStrengthenLV.text = string.Empty;
                }
                if (equLV != null)
                {
                    equLV.text = string.Empty;
                }
                if (nBindSp != null)
                {
                    nBindSp.gameObject.SetActive(false);
                }
                if (nItemEffectSix != null)
                {
                    nItemEffectSix.SetActive(false);
                }
                if (nItemEffectTen != null)
                {
                    nItemEffectTen.SetActive(false);
                }
                if (nItemEffectFifteen != null)
                {
                    nItemEffectFifteen.SetActive(false);
                }
                if (nItemEffectGloden != null)
                {
                    this.nItemEffectGloden.SetActive(false);
                }
                if (this.nItemEffectGreen != null)
                {
                    this.nItemEffectGreen.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Callers must set mEquipItem first; the frame sprite comes from the item's colorsprite and is
    /// resized to its pixel size.
    /// </summary>
    private void UpdateSlotColor()
    {
        spColor.gameObject.SetActive(true);
        spColor.spriteName = mEquipItem.colorsprite;
        spColor.MakePixelPerfect();
    }
    private void ClickTipsBt(string keyName, NewNormalTips tips)
    {
        // Keys come from the lists built in OnClickbtnSlot; a key not listed here does nothing.
        switch (keyName)
        {
            case "xx":
                OnClickbtnUnload(tips);
                break;
            case "zs":
                OnClickbtnShow(tips);
                break;
            case "zl":
                OnClickbtnZhuling(tips);
                break;
        }
    }
    private void OnClickbtnZhuling(NewNormalTips go)
    {
        // funEx defaults to "4" but is replaced by RoleComPanel's OpenIndex when that panel is
        // found; the CloseParam is handed to ShowUIPanel for CraftPanel2.
        CloseParam closeParam = new CloseParam();
        closeParam.name = "UI/Prefab/BackPack/RoleComPanel";
        closeParam.funEx = "4";
        RoleComPanel p = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel") as RoleComPanel;
        if (p)
        {
            closeParam.funEx = p.OpenIndex.ToString();
        }
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2", true, "4", 13, closeParam, 100, false);
        ManagerTemplate<UIManager>.instance.CloseTips();
    }
    private void OnClickbtnUnload(NewNormalTips go)
    {
        // The item comes from the tips' data, not from observedItem.
        InvGameItem item = go.nCurTipsExData.nItem;
        // When the backpack is full, only tip 201 is shown and no request is sent; the tips close
        // in either case.
        if (ManagerTemplate<ItemManager>.instance.isBackpackFull())
        {
            TipsManager.ShowTip(201);
        }
        else
        {
            // Mount equipment goes to NewMountEquipCommand with goods_id cast to int; all other
            // items go to BackPackCommand as an "UNLOAD_EQUIPMENT" request.
            if (item.itemcfg.type == ConfigGroup.GOODS_TYPE_MOUNT_EQUIP)
            {//卸载坐骑
                MountTakeOffEquipReq p = new MountTakeOffEquipReq();
                p.goods_id = (int)item.miteminfo.id;
                Facade.Instance.SendNotification(NewMountEquipCommand.NAME, p, "TAKE_OFF_MOUNT_EQUIP");
            }
            else
            {//卸载装备
                GoodsUnloadEquipReq p = new GoodsUnloadEquipReq();
                p.id = item.miteminfo.id;
                Facade.Instance.SendNotification(BackPackCommand.NAME, p, "UNLOAD_EQUIPMENT");
            }
        }
        ManagerTemplate<UIManager>.instance.CloseTips();
    }

    private void OnClickbtnShow(NewNormalTips go)
    {
        InvGameItem item = go.nCurTipsExData.nItem;
        // Copies the instance id, config id, both names and the bind flag into the notification
        // that the chat side receives as "CHAT_SHOW_GOODS".
        ChatShowGoods showGooddata = new ChatShowGoods();
        showGooddata.goodId = item.miteminfo.id;
        showGooddata.goodcfgId = item.miteminfo.goods_id;
        showGooddata.goodName = item.itemcfg.name;
        showGooddata.showName = item.itemcfg.goodsName;
        showGooddata.isbind = item.miteminfo.bind;
        Facade.Instance.SendNotification("CHAT_SHOW_GOODS", showGooddata);
        ManagerTemplate<UIManager>.instance.CloseTips();
    }

    /// <summary>
    /// 洞直接镶嵌宝石
    /// </summary>
    public void DzQStone(int num)
    {
        // Acts only on own equipment and only while a StonePanel under RoleComPanel is active;
        // otherwise num is dropped.
        if (this.equipment.isMyEquipment)
        {
            RoleComPanel roleComPanel = (RoleComPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel");
            if (roleComPanel)
            {
                StonePanel movestone = roleComPanel.GetComponentInChildren <StonePanel>();
                if (movestone != null && movestone.gameObject.activeInHierarchy)
                {
                    movestone.UpdateData((int)this.slot, this.observedItem, num);
                }
            }
        }
    }
    #endregion
    private void OnClickbtnSlot(GameObject go)
    {
        InvGameItem item = observedItem;
        if (item != null)
        {
            // Countdown and stone data are fetched for both own and other players' equipment,
            // because both kinds of tips display them.
            int CountDown = ManagerTemplate<ItemManager>.instance.InsureRoleinfo(slot, equipment.isMyEquipment);
            NetProtocol.GemstoneColumnInfo gem = ManagerTemplate<PlayerManager>.instance.StoneTipsProperty(slot, equipment.isMyEquipment);
            if (equipment.isMyEquipment)
            {
                RoleComPanel roleComPanel = (RoleComPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel");
                if (roleComPanel)
                {
                    StonePanel movestone = roleComPanel.GetComponentInChildren<StonePanel>();
                    if (movestone != null && movestone.gameObject.activeInHierarchy)
                    {
                        // While the stone panel is open, a click selects the slot for it (third
                        // argument -1) and returns without opening any tips.
                        movestone.UpdateData((int)slot, item, -1);
                        return;
                    }
                }

                NewNormalTips ntips = ManagerTemplate<UIManager>.instance.CreateTips();
                // listname and listkey are parallel: the label at each index triggers the key at
                // the same index, so entries must be added in pairs.
                List<string> listname = new List<string>();
                listname.Add("展 示");
                listname.Add("卸 下");
                
                List<string> listkey = new List<string>();
                listkey.Add("zs");
                listkey.Add("xx");

                // The third button appears only when the gemstone function is unlocked and the
                // item allows a positive maxSpiritNum.
                if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)KeyWord.FUNCTION_GEMSTONE) && item.itemcfg.maxSpiritNum > 0)
                {
                    listname.Add("注  灵");
                    listkey.Add("zl");
                }
                ntips.CreateBtList(listname.ToArray(), listkey.ToArray(), ClickTipsBt);
                ntips.SetTouBaoTimece(CountDown);
                ntips.SetStone(gem);
                ntips.ShowTips(item, null);
            }
            else
            {
                // Another player's item gets tips without buttons, and equipment.allEquips is
                // passed to ShowTips in place of null.
                NewNormalTips ntips = ManagerTemplate<UIManager>.instance.CreateTips();
                ntips.SetTouBaoTimece(CountDown);
                ntips.SetStone(gem);
                ntips.ShowTips(item, equipment.allEquips);
            }
        }
        else
        {
            // An empty slot reacts only for own equipment with the stone panel open, passing the
            // null item and 0.
            if (equipment.isMyEquipment)
            {
                RoleComPanel roleComPanel = (RoleComPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel");
                if (roleComPanel)
                {
                    StonePanel movestone = roleComPanel.GetComponentInChildren<StonePanel>();
                    if (movestone != null && movestone.gameObject.activeInHierarchy)
                    {
                        movestone.UpdateData((int)slot, item,0);
                    }
                }
            }
        }
    }
}
