/*
 * Shows the tooltip for a backpack item and runs every action it offers: use, batch use, equip,
 * compose, decompose, show in chat and destroy. SetTipsStyle builds a button row that depends on
 * the item's config. Clicks on that row go through ClickNewButtonEx to the same handlers that the
 * direct button listeners use. Most handlers send a PureMVC notification or open a UI panel, then
 * close the tip. While the tip is shown, it also listens for the lucky oil response; that listener
 * is removed in OnDisable. On that response, it reports the luck change and opens the equipped
 * weapon's tip beside this one.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ItemTips : Tips {

    /// <summary>
    /// Static, so it is shared by every ItemTips instance. Only the most recent weapon tip opened
    /// by UseLuckOil is tracked, and it is moved away before the next one is shown.
    /// </summary>
    static GameObject mOtherTipEx;

    InvGameItem mitem;
	public UIItemStorage storage;
	public int storageSlot;

	public GameObject btnGroup;
	public UIGrid buttonGrid;

	public UIButton btnEquip;
	public UIButton btnUse;
	public UIButton btnShow;
	public UIButton btnDestory;
	public UIButton btnDecompose;
	public UIButton btnCompose;
	public UIButton btnMultiUse;
	/// <summary>
	/// Wraps a bare item id in an InvGameItem with a second argument of 0, then uses the normal
	/// overload.
	/// </summary>
	public static  ItemTips ShowTips(long id, Transform place) {
		InvGameItem item = new InvGameItem (id, 0);
		return ShowTips (item, place);
	}

	public static ItemTips ShowTips(InvGameItem item, Transform place) {
		GameObject go=Pool.Get ("UI/Prefab/Backpack/ItemTipNew",place);
		ItemTips iTip=go.GetComponent<ItemTips> ();
		iTip.mitem = item;
		TipsContent nCont= Tips.FormatTipsContent(item);
		iTip.ShowTipsContent(nCont,null);
		go.transform.localPosition = new Vector3(0, iTip.background.height / 2);

		return iTip;
	}

	/// <summary>
	/// Direct buttons and the generated button row both end in the same OnClickbtn handlers.
	/// </summary>
	protected override void _OnShowTips(){
		Pool.GetComponent<UIEventListener> (btnEquip).onClick = OnClickbtnEquip;
		Pool.GetComponent<UIEventListener> (btnUse).onClick = OnClickbtnUse;
		Pool.GetComponent<UIEventListener> (btnShow).onClick = OnClickbtnShow;
		Pool.GetComponent<UIEventListener> (btnDestory).onClick = OnClickbtnDestory;
		Pool.GetComponent<UIEventListener> (btnDecompose).onClick = OnClickbtnDecompose;
		Pool.GetComponent<UIEventListener> (btnCompose).onClick = OnClickbtnCompose;
		Pool.GetComponent<UIEventListener> (btnMultiUse).onClick = OnClickbtnMultiUse;
        PrireLin.Managers.ProtocolManager.AddListener((int)ProtoCmdMapping.ProtoCmd.GOODS_USE_LUCKY_OIL_RESP, UseLuckOil);

    }

    /// <summary>
    /// Dispatches on the clicked object's name, which is the key passed to AddBtLis in
    /// SetTipsStyle. The handlers ignore their parameter, so null is passed. Names with no case,
    /// such as "cj", do nothing.
    /// </summary>
    void ClickNewButtonEx(GameObject go)
    {
        switch (go.name)
        {
            case "sy":
                OnClickbtnUse(null);
                break;
            case "zb":
                OnClickbtnEquip(null);
                break;
            case "fj":
                OnClickbtnDecompose(null);
                break;
            case "hc":
                OnClickbtnCompose(null);
                break;
            case "plsy":
                OnClickbtnMultiUse(null);
                break;
            case "zs":
                OnClickbtnShow(null);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Calling Refreshbt here clears any use lock that is still active. Removing the listener pairs
    /// with the AddListener in _OnShowTips, so a hidden tip does not react to later responses.
    /// </summary>
    private void OnDisable()
    {
        Refreshbt();
        PrireLin.Managers.ProtocolManager.RemoveListener((int)ProtoCmdMapping.ProtoCmd.GOODS_USE_LUCKY_OIL_RESP, UseLuckOil);
    }

    /// <summary>
    /// args[0] is the result code, and only 0 is handled. On success, args[1] holds the response
    /// with the old and new luck values.
    /// </summary>
    void UseLuckOil(params object[] args)
    {
        int result = (int)args[0];
        if (result == 0)
        {
            GoodsUseLuckyOilResp loh = args[1] as GoodsUseLuckyOilResp;      
            // 判断是否10个道具都用完，  10个道具都用完避免有背包的点击光标，和一个数据空指针报的错
            if (ManagerTemplate<ItemManager>.instance.SpecifyOneItemCount(mitem) == 1)
            {
                ClearTips();
            }
            // The message depends on how the two values compare. For example, old 2 and new 3
            // gives the first message, showing +3. Old 3 and new 3 gives the unchanged message.
            if (loh.old_lucky_value < loh.new_lucky_value)
            {
                // 可能成功
                TipsManager.ShowTip("恭喜你!武器获得祝福，武器的幸运值[00ff00]+" + loh.new_lucky_value + "[-]");

            }
            else if (loh.old_lucky_value > loh.new_lucky_value)
            {
                // 可能失败
                TipsManager.ShowTip("很遗憾，武器祝福失败，武器的幸运值[ff0000]+" + loh.new_lucky_value + "[-]");

            }
            else
            {
                // 没报错，但bufer没变，也是失败
                TipsManager.ShowTip("武器祝福失败，武器幸运值没有变化，武器的幸运值[00ff00]+" + loh.new_lucky_value + "[-]");

            }

            // 重新显示武器

            List<InvGameItem> Equips;
            Equips = ManagerTemplate<ItemManager>.instance.EquipList;
            // 遍历迭代器，显示武器
            for (int i = 0; i < Equips.Count; ++i)
            {
                // Each entry is rewrapped from its item info so its slot can be checked. The loop
                // stops at the first weapon slot found.
                InvGameItem item = new InvGameItem(Equips[i].miteminfo);
                if (item.slot == InvGameItem.Slot.Weapon)
                {
                    List<InvGameItem> itemAll = new List<InvGameItem>();
                    itemAll = ManagerTemplate<ItemManager>.instance.HasEquip(item);
                    // The previous side tip is pushed far off screen rather than destroyed,
                    // because it came from the pool.
                    if (mOtherTipEx)
                    {
                        mOtherTipEx.gameObject.transform.localPosition = new Vector3(99999, 99999, 99999);
                        mOtherTipEx = null; // 清空引用
                    }
                    // Takes the first match from HasEquip, places it under this tip's parent and
                    // shifts it 300 units left, so both tips stay visible.
                    EquipTips other = EquipTips.ShowTips(itemAll[0], transform.parent.transform);
                    other.gameObject.transform.localPosition += new Vector3(-300.0f, 0.0f, 0.0f);
                    mOtherTipEx = other.gameObject;
                    break;
                }
            }
        }
    }

    void OnClickbtnMultiUse(GameObject go){
		if (null!=mitem) {
			// Batch use consumes the item's whole total in one call, where OnClickbtnUse consumes
			// 1.
			ItemManager.TRYUSE tryRes = ManagerTemplate<ItemManager>.instance.TryUseItem (mitem.itemcfg);
			if (tryRes == ItemManager.TRYUSE.CAN_USE) {
				ItemManager.UseItem(mitem.miteminfo.id, mitem.miteminfo.total);
				// The UI panel opens only when the item's subtype has a UI config. RoleComPanel is
				// passed as the close parameter.
				Config.SubTypeuiCfg showTipCfg=ManagerTemplate<ItemManager>.instance.GetSubtypeUICfg(mitem.itemcfg.subtype);
				if(null!=showTipCfg){
					CloseParam showParam=new CloseParam();
					showParam.name="UI/Prefab/BackPack/RoleComPanel";
					showParam.funEx="4";
					ManagerTemplate<UIManager>.instance.ShowUIPanel(showTipCfg.ui.panel,true,showTipCfg.ui.func,showTipCfg.funcid,showParam);
				}
			} else {
				// The lookup key is the TRYUSE member's name with the prefix TRY_. Only values
				// other than CAN_USE reach this branch.
				string tryKey="TRY_"+tryRes.ToString();
				string tryStr=PrireLin.Managers.OTManager.instance.GetOT(tryKey);
                string actStr = PrireLin.Managers.OTManager.instance.GetOT("USE_ACTION_ITEM");
                TipsManager.ShowTip(3251,tryStr,actStr);
			}

		}
		ClearTips ();
	}

	void OnClickbtnCompose(GameObject go){	
		if (null!=mitem) {
			int targetrecipe=0;
			// Later recipes overwrite earlier ones, so the last open recipe in composeRecipeId
			// order wins. If recipes a and b are both open, b is chosen. If none are open,
			// targetrecipe stays 0 and the panel receives "1#0".
			mitem.itemcfg.composeRecipeId.ForEach(e=>{
				Config.Composecfg recipe=ManagerTemplate<CraftManager>.instance.GetComposeRecipe(e);
				bool isopen=ManagerTemplate<CraftManager>.instance.GetIsRecipeOpen(recipe);
				if(isopen)
				{
					targetrecipe=e;
				}
			});
			string openTargetRe="1#"+targetrecipe.ToString();
			//打开合成界面
			CloseParam closeForm=new CloseParam();
			closeForm.name="UI/Prefab/BackPack/RoleComPanel";
			closeForm.funEx="4";
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2",true,openTargetRe,13,closeForm);
			ClearTips();
		}
	}

	void OnClickbtnDecompose(GameObject go){
		if (null!=mitem) {	
			// Decompose opens the same craft panel as compose. It passes "0#" followed by the
			// item's instance id, where compose passes "1#" followed by a recipe id.
			string openTargetRe="0#"+mitem.miteminfo.id.ToString();
			//打开合成界面
			CloseParam closeForm=new CloseParam();
			closeForm.name="UI/Prefab/BackPack/RoleComPanel";
			closeForm.funEx="4";
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2",true,openTargetRe,13,closeForm);
			ClearTips();
		}
	}

	void OnClickbtnEquip(GameObject go){
		if (ManagerTemplate<ItemManager>.instance.CanUse(mitem.itemcfg)) {
			// A usable item of type 11 is not equipped, but the tip still closes below.
			if(mitem.itemcfg.type!=11){
                ItemManager.EquipItem(mitem);
			}
		} else {
			ItemManager.TRYUSE tryRes = ManagerTemplate<ItemManager>.instance.TryUseItem (mitem.itemcfg);
			string tryKey="TRY_"+tryRes.ToString();
			string tryStr=PrireLin.Managers.OTManager.instance.GetOT(tryKey);
            string actStr = PrireLin.Managers.OTManager.instance.GetOT("USE_ACTION_EQUIP");
            TipsManager.ShowTip(3251,tryStr,actStr);
		}
		ClearTips ();
	}

	/// <summary>
	/// While true, further use clicks are ignored. It is set for the three item ids checked in
	/// OnClickbtnUse and cleared by Refreshbt.
	/// </summary>
	bool luckinfo = false;
	void OnClickbtnUse(GameObject go){
        if(luckinfo)
        {
            return;
        }
        if (null!=mitem) {
			ItemManager.TRYUSE tryRes = ManagerTemplate<ItemManager>.instance.TryUseItem (mitem.itemcfg);
			if (tryRes == ItemManager.TRYUSE.CAN_USE) {
				// Only items with opearType 1 are consumed here. The subtype panel below can open
				// whatever the opearType is.
				if (mitem.itemcfg.opearType == 1) {
					ItemManager.UseItem (mitem.miteminfo.id, 1);
				}
                Config.SubTypeuiCfg showTipCfg=ManagerTemplate<ItemManager>.instance.GetSubtypeUICfg(mitem.itemcfg.subtype);
				if(null!=showTipCfg){
					CloseParam showParam=new CloseParam();
					showParam.name="UI/Prefab/BackPack/RoleComPanel";
					showParam.funEx="4";
                    if (mitem.itemcfg.type == Config.ConfigGroup.GOODS_TYPE_CARD)
                    {
                        // This is set before ShowUIPanel so the card id is already in CardManager
                        // when the panel opens.
                        ManagerTemplate<CardManager>.instance.usingCardId = mitem.itemcfg.id;
                    }

                    ManagerTemplate<UIManager>.instance.ShowUIPanel(showTipCfg.ui.panel,true,showTipCfg.ui.func,showTipCfg.funcid,showParam);
				}
			} else {
				string tryKey="TRY_"+tryRes.ToString();
				string tryStr=PrireLin.Managers.OTManager.instance.GetOT(tryKey);
                string actStr = PrireLin.Managers.OTManager.instance.GetOT("USE_ACTION_ITEM");
				TipsManager.ShowTip(3251,tryStr,actStr);
			}
		}


        // 幸运石特殊处理
        if(207001 == mitem.itemcfg.id || 5104001 == mitem.itemcfg.id || 5104002 == mitem.itemcfg.id)
        {
            luckinfo = true;
            BtRefreshCD();
        }
        else
        {
            ClearTips ();
            luckinfo = false;
        }
	}

    void BtRefreshCD()
    {
        // Invoke finds Refreshbt by name, so renaming that method would stop the lock from being
        // released.
        this.Invoke("Refreshbt", 0.7f);
    }

    void Refreshbt()
    {
        luckinfo = false;
    }

	void OnClickbtnShow(GameObject go){
		ChatShowGoods show = new ChatShowGoods ();
		show.goodId = mitem.miteminfo.id;
		show.goodcfgId = mitem.miteminfo.goods_id;
		show.goodName = mitem.itemcfg.name;
		show.showName = mitem.itemcfg.goodsName;
		show.isbind = mitem.miteminfo.bind;
		Facade.Instance.SendNotification ("CHAT_SHOW_GOODS",show);

		ClearTips ();
	}

	void OnClickbtnDestory(GameObject go){
		GoodsDestoryGoodsReq nGoods = new GoodsDestoryGoodsReq ();
		nGoods.id = mitem.miteminfo.id;
		Facade.Instance.SendNotification (BackPackCommand.NAME,nGoods,"BACKPACK_DESTORY_ITEM");
		ClearTips ();
	}

	/// <summary>
	/// Nothing needs to be removed here. The protocol listener is removed in OnDisable.
	/// </summary>
	protected override void _OnRemoveTips () {
		
	}

	protected override void _RemoveTips(params object[] args) {
		TouchedObject touchobj = args [0] as TouchedObject;
		
		// The tip closes only for touches on objects tagged "itemtips", and only while the storage
		// field has a game object.
		if (touchobj.touchTarget.tag == "itemtips" && null!=storage.gameObject) {
				ClearTips ();
			
		}
	}

	protected override void _SetTipsStyle(){
		SetTipsStyle ();
	}
	
	public void SetTipsStyle(){
		if (null!=btnGroup) {
			// This sits 100 units higher than the EquipTips buttons: a 300 by 400 background gives
			// (140, -150).
			btnGroup.transform.localPosition = new Vector3 (background.width * .5f-10, -background.height * .5f+50, 0);
		}
        // The row's click handler is assigned before any AddBtLis call. Each call passes a label,
        // a ClickNewButtonEx key and a flag computed from the item config.
        nTempBtEvent = ClickNewButtonEx;
     
        AddBtLis("", "", true);

        if (null != mitem.itemcfg)
        {
            int eType = mitem.itemcfg.type;
            // Types 11 and 1 and mount equipment get equip set to true and use set to false; all
            // other types get the reverse.
            if (eType == 11 || eType == Config.ConfigGroup.GOODS_TYPE_MOUNT_EQUIP || eType == 1)
            {
                AddBtLis("使  用", "sy", false);
                AddBtLis("装  备", "zb", true);
            }
            else
            {
                AddBtLis("使  用", "sy", true);
                AddBtLis("装  备", "zb", false);
            }
            if (mitem.itemcfg.opearType == 0)
            {
                // This second call for "sy" comes after the type branch, so the last flag passed
                // for use is false whenever opearType is 0.
                AddBtLis("使  用", "sy", false);
            }
            if (mitem.itemcfg.canDecompose == 1 && ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)FuncID.RoleEquitCompose))
            {
            }
            // Compose needs both the item's canCompose flag and ownership of the RoleEquitCompose
            // function.
            if (mitem.itemcfg.canCompose == 1 && ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)FuncID.RoleEquitCompose))
            {
                AddBtLis("合  成", "hc", true);
            }
            else
            {
                AddBtLis("合  成", "hc", false);
            }
            Config.SubTypeuiCfg useUiCfg = ManagerTemplate<ItemManager>.instance.GetSubtypeUICfg(mitem.itemcfg.subtype);
            // With no subtype UI config, batch use gets false, the same as when multipleuse is not
            // 1.
            if (null != useUiCfg)
            {
                if (useUiCfg.multipleuse == 1)
                {
                    AddBtLis("批量使用", "plsy", true);
                }
                else
                {
                    AddBtLis("批量使用", "plsy", false);
                }
            }
            else
            {
                AddBtLis("批量使用", "plsy", false);
            }
        }
            AddBtLis("展  示", "zs", true);
            AddBtLis("", "cj", true);

            // Sets the grid's world y to the tip name's y, while keeping the grid's x and z.
            buttonGrid.transform.position = new Vector3(buttonGrid.transform.position.x, tipName.gameObject.transform.position.y, buttonGrid.transform.position.z);
	}

}

/// <summary>
/// The payload of the CHAT_SHOW_GOODS notification, filled the same way by the show handlers of
/// both tips. It holds the instance id, the config id, the names and the bind flag.
/// </summary>
public class ChatShowGoods{
	public long goodId;
	public string goodName;
	public string showName;
	public short isbind;
	public long goodcfgId;
}
