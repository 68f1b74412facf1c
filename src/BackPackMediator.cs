/*
 * Mediator that turns backpack notifications and item-manager events into actions on whichever
 * panel holding a backpack is open: the standalone backpack, the role panel, the trade backpack,
 * the warehouse or the quick-shop recycling page. Every panel property looks its panel up again
 * through UIManager on each read, so no panel reference is kept and each handler first checks for
 * null. When a slot is selected, the code checks which panel is open in this order: trade, then
 * warehouse, then quick shop, and otherwise shows an item tips popup. The popup's buttons are
 * collected in nameList/keyList and their clicks come back through ClickTipsBt. OnRegister adds
 * listeners that OnRemove takes off again, so the two methods must be kept in step.
 */
using System;
using System.Collections.Generic;

using PrireLin.Managers;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using static PlayerProperty;

using UnityEngine;
using NetProtocol;
using Config;

public class BackPackMediator : Mediator{
	/// <summary>
	/// Name passed to the PureMVC base constructor; the mediator is registered and looked up under
	/// this string.
	/// </summary>
	public static string NAME = "BackPackMediator";
	/// <summary>
	/// Button labels for the next tips popup. This list runs in parallel with keyList, and AddBtLis
	/// keys it by label. NormalBackPack fills both lists, hands them to CreateBtList, then clears
	/// them so the next popup starts empty.
	/// </summary>
	private List<string> nameList = new List<string>();
	/// <summary>
	/// Button keys at the same positions as nameList; ClickTipsBt switches on these keys.
	/// </summary>
	private List<string> keyList = new List<string>();
	/// <summary>
	/// Overwritten by _OnRequireItem with the owned stacks of each configured potion id it checks.
	/// </summary>
	private List<InvGameItem> itemList = new List<InvGameItem>();

	/// <summary>
	/// Remembers the selected item while the rare-item confirmation dialog is open, so
	/// Callback_OnSelectBackpackItem can act on it after the player confirms.
	/// </summary>
	private InvGameItem cachedSelectItem;
	/// <summary>
	/// One TradeItem reused by QuickShopOneKeySelect; its titem and tnum are reassigned before each
	/// AddSoldItem call.
	/// </summary>
	private TradeItem tmpTradeItem;
	/// <summary>
	/// Set by OnClickbtnUse when a luck oil is used. UseLuckOil reads it, together with goTips,
	/// when the server replies, then refreshes or closes the still-open tip.
	/// </summary>
	private InvGameItem oilItem;
	private NewNormalTips goTips;

	/// <summary>
	/// The data argument is ignored; the mediator only registers itself under NAME.
	/// </summary>
	public BackPackMediator ( System.Object data ) : base (NAME) {}

	/// <summary>
	/// Prefers the standalone backpack panel and falls back to the role panel. The if tests use
	/// Unity's object truth check, which is false for both null and destroyed objects. Each read
	/// does two getPanel lookups plus a child search, so handlers that read it several times repeat
	/// that work.
	/// </summary>
	private BackPackPanel _UI { get{ 
			BackPackViewPanel backpack = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/BackPackPanel") as BackPackViewPanel;
			RoleComPanel role = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel") as RoleComPanel;
			if(backpack){
				return backpack.GetComponentInChildren<BackPackPanel>();
			}
			if(role){
				return role.GetComponentInChildren<BackPackPanel>();
			}		
			return null;
		}
	}

	/// <summary>
	/// The trade backpack is fetched directly as a panel, with no child search.
	/// </summary>
	private TradBackPackPanel _tradebackUI{ get{
			TradBackPackPanel p = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Trade/TradBackPanel") as TradBackPackPanel;
			return p;
		}
	}
	
	/// <summary>
	/// The warehouse is found only as a child of the role panel. OnSelectBackpackItem treats a
	/// non-null result as warehouse mode.
	/// </summary>
	private WarehousePanel _wareUI{get{
			RoleComPanel role = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel") as RoleComPanel;
			if(role){
				return role.GetComponentInChildren<WarehousePanel>();
			}
			
			return null;
		}
	}	
	
	/// <summary>
	/// Same lookup order as _UI: the standalone quick-shop panel first, then a QuickShopPage inside
	/// the role panel.
	/// </summary>
	private QuickShopPage _qsUI{
		get
		{
			QuickShopViewPanel quickshop = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/QuickShopPanel") as QuickShopViewPanel;
			RoleComPanel role = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel") as RoleComPanel;
			if(quickshop){
				return quickshop.GetComponentInChildren<QuickShopPage>();
			}
			if(role){
				return role.GetComponentInChildren<QuickShopPage>();
			}

			return null;
		}
	}

	/// <summary>
	/// Builds a new list on each call. Every name added here needs a matching case in
	/// HandleNotification, or the notification arrives but nothing handles it.
	/// </summary>
	public override IList<string> ListNotificationInterests (){
		List<string> noti_list = new List<string>();

		noti_list.Add(BackPackConst.BACKPACK_SHOW_PANEL);	//显示背包界面
		noti_list.Add(BackPackConst.BACKPACK_REF_PANEL2);	//更新背包界面
		noti_list.Add(BackPackConst.BACKPACK_REF_STORAGE);	//更新背包格子
		noti_list.Add(BackPackConst.BACKPACK_REF_FAKE_STORAGE);	//更新背包假格子
		noti_list.Add(BackPackConst.BACKPACK_REF_QUICKSHOP);	//更新一键回收
		noti_list.Add(BackPackConst.BACKPACK_STORAGE_PAGE_CHANGE);	//背包界面滑动换页响应
		noti_list.Add(BackPackConst.BACKPACK_ONEKEY_SELECT_ITEMS);	//回收界面一件装入点击响应

		noti_list.Add(BackPackConst.BACKPACK_SELECT_ITEM);	//选中背包格子物品
		noti_list.Add(BackPackConst.TRAD_BACKPACK_SELECT_ITEM);	//交易背包选中
		noti_list.Add(BackPackConst.BACKPACK_PUT_QUICK_SHOP_ITEM_BACK);	//回收界面放回消息
		noti_list.Add(BackPackConst.BACKPACK_CLOSE_QUICKSHOP);		//关闭回收操作界面
		noti_list.Add(BackPackConst.BACKPACK_PUT_TRADE_ITEM_BACK);	//交易格上物品放回背包
		noti_list.Add(BackPackConst.BACKPACK_CHOOSE_BIND_ITEM_TO_TRADE);	//选择绑定物品交易
		noti_list.Add(BackPackConst.BACKPACK_SELL_ITEMS_SUCCESS);	//回收操作成功
		noti_list.Add(BackPackConst.BACKPACK_CHOOSE_CANT_SOLD_ITEM);	//选择不可卖出物品
		noti_list.Add(BackPackConst.BACKPACK_DISABLE_FUNCTION);		//仓库关闭回收所有功能
		noti_list.Add(BackPackConst.BACKPACK_PUT_TRADE_NUM_ITEM_BACK);	//数量替换物品放回
		noti_list.Add(BackPackConst.BACKPACK_PREPARE_TRADE_ITEM);	//准备交易某格子
		noti_list.Add(BackPackConst.BACKPACK_TRADE_MARK_ITEM);	//添加或取消某格子
		noti_list.Add(BackPackConst.BACKPACK_SEND_QUICKSHOP_ITEM);	//放回交易仓库中的回收物品

		return noti_list;
	}

	/// <summary>
	/// Each case casts notification.Body to the type that sender is expected to supply. A body of
	/// another type throws InvalidCastException; for example, the long unboxing in the trade-mark
	/// case fails if the body is a boxed int.
	/// </summary>
	public override void HandleNotification (INotification notification){
		switch(notification.Name){
		case BackPackConst.BACKPACK_SHOW_PANEL:		//显示背包界面
			OnShowBackpack();
			break;
		case BackPackConst.BACKPACK_REF_PANEL2:		//更新背包界面
			OnRefPanel2();
			break;		
		case BackPackConst.BACKPACK_REF_STORAGE:	//更新背包格子
			OnRefStorage();
			break;
		case BackPackConst.BACKPACK_REF_FAKE_STORAGE: //更新背包假格子
			OnRefFakeStorage((FakeStoragePage)notification.Body);
			break;
		case BackPackConst.BACKPACK_REF_QUICKSHOP:	//更新一键回收
			OnRefQuickShop();
			break;
		case BackPackConst.BACKPACK_STORAGE_PAGE_CHANGE:	//背包界面滑动换页响应
			OnStoragePageChange();
			break;
		case BackPackConst.BACKPACK_ONEKEY_SELECT_ITEMS:	//回收界面一件装入
			QuickShopOneKeySelect((List<InvGameItem>)notification.Body);
			break;

		case BackPackConst.BACKPACK_SELECT_ITEM:	//选中背包格子物品
			cachedSelectItem = (InvGameItem)notification.Body;
			// needcheck is true only when a quick-shop page is open and the item is not yet in its
			// list, meaning this click would add it rather than put it back.
			bool needcheck = _qsUI != null && _qsUI.Itemlist.Find(e=>e.miteminfo.id==cachedSelectItem.miteminfo.id) == null;

			// When the setting is on and an item of purple colour or higher that can be sold or
			// decomposed is about to be added, a confirmation dialog is shown and the switch
			// exits. The real selection then runs later through EnterDelegate. For example, a
			// purple item with sell == 1 opens the dialog, while the same item already in the
			// quick-shop list goes straight to OnSelectBackpackItem and is put back.
			if(SettingManager.instance.isShowQuickRecoverTips){
				if (needcheck && cachedSelectItem.mitemcfg.color >= (int)COLOR.COLOR_PURPLE){
					if (cachedSelectItem.itemcfg.sell == 1 || cachedSelectItem.itemcfg.canDecompose == 1) {
						GameObject go = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ChangeSecenePanel/ChangeSecenePanel", false);
						ChangeSecenePanel cscp = go.GetComponent<ChangeSecenePanel>();
						cscp.SetInfo(string.Empty, string.Empty, "该装备品质稀有，是否回收？", true);
						cscp.EnterDelegate = Callback_OnSelectBackpackItem;
						go.SetActive(true);

						break;
					}
				}
			}

			// Common path: no dialog is needed, so the selection is handled immediately with the
			// cached item.
			OnSelectBackpackItem(cachedSelectItem);
			
			break;
		case BackPackConst.TRAD_BACKPACK_SELECT_ITEM:	//交易背包选中
			OnSelectTradBackpackItem((InvGameItem)notification.Body);
			break;
		case BackPackConst.BACKPACK_PUT_QUICK_SHOP_ITEM_BACK:	//回收界面放回消息
			OnPutQuickShopItemBack((List<InvGameItem>)notification.Body);
			break;
		case BackPackConst.BACKPACK_CLOSE_QUICKSHOP:	//关闭回收操作界面
			OnCloseQuickShop();
			break;			
		case BackPackConst.BACKPACK_PUT_TRADE_ITEM_BACK:	//交易格上物品放回背包
			OnPutTradeItemBack((NetProtocol.TransactionGoods)notification.Body);
			break;
		case BackPackConst.BACKPACK_CHOOSE_BIND_ITEM_TO_TRADE:	//选择绑定物品交易
			OnChooseBindItemToTrade();
			break;
		case BackPackConst.BACKPACK_SELL_ITEMS_SUCCESS:	//回收操作成功
			OnSellItemsSuccess();
			break;
		case BackPackConst.BACKPACK_CHOOSE_CANT_SOLD_ITEM:	//选择不可卖出物品
			OnChooseCantSoldItem();
			break;
		case BackPackConst.BACKPACK_DISABLE_FUNCTION:	//仓库关闭回收所有功能
			OnDisableFunctino((bool)notification.Body);
			break;
		case BackPackConst.BACKPACK_PREPARE_TRADE_ITEM:		//准备交易某个物品
			OnPrepareTradeItem((InvGameItem)notification.Body);
			break;
		case BackPackConst.BACKPACK_TRADE_MARK_ITEM:		//添加或取消某个格子
			TradBackpackMarkChooseSlot((long)notification.Body);
			break;
		case BackPackConst.BACKPACK_SEND_QUICKSHOP_ITEM:		//放回交易仓库中的回收物品
			OnGetQuickShopItem((TradeItem)notification.Body);
			break;
		case BackPackConst.BACKPACK_PUT_TRADE_NUM_ITEM_BACK:		//交易物品数量处理
			OnPutTradeNumItemBack((InvGameItem)notification.Body);
			break;
		}
	}
	
	/// <summary>
	/// Toggles the backpack: it shows the panel when hidden and closes it when shown, unless the
	/// trade panel is open, in which case the backpack stays up.
	/// </summary>
	private void OnShowBackpack(){
		if(!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/BackPack/BackPackPanel")){
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/BackPack/BackPackPanel",true);
		}else if(_UI != null){
			if(!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Trade/TradePanel")){
				ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/BackPack/BackPackPanel",true);
			}
		}
	}

	private void OnRefPanel2(){
	}
	
	/// <summary>
	/// Sorts the list returned by BackpackList in place by location, then redraws the storage pages
	/// from it.
	/// </summary>
	private void OnRefStorage(){
		if(_UI != null){
			List<InvGameItem> itemlist = ManagerTemplate<ItemManager>.instance.BackpackList;
			itemlist.Sort(new ItemManager.SortItemByLoc());
			_UI.bStorage.UpdateStoragePage (itemlist);			
		}
	}
	
	/// <summary>
	/// Builds one entry per cell not yet extended, holding the player level that cell needs. For
	/// example, a config with extendCells 3 and playerLv 40 adds 40, 40, 40.
	/// </summary>
	private void OnRefFakeStorage(FakeStoragePage fp){
		if(_UI != null){
			List<int> levellist = new List<int>();
			ManagerTemplate<ItemManager>.instance.GetUnExtendSlotCfg().ForEach(e=>{
				for(int i = 1; i <= e.extendCells; i++){
					levellist.Add(e.playerLv);
				}
			});

			// When fakelength is non-zero and enough entries exist, only the last fakelength
			// entries are kept. For example, 5 entries with fakelength 2 gives GetRange(3, 2),
			// which keeps entries 3 and 4. A fakelength of 0, or one larger than the count, leaves
			// the full list.
			if(fp.fakelength != 0 && levellist.Count >= fp.fakelength){
				//丢弃后面的，减少前面的
				levellist = levellist.GetRange( levellist.Count - fp.fakelength ,fp.fakelength);
			}

			_UI.fakestorage.Fill( levellist ,fp.startpoint);
		}
	}	
	
	/// <summary>
	/// Enters recycle mode: the extended functions are switched on and every occupied slot is
	/// passed to SetIconCantRecover. OnCloseQuickShop undoes both steps.
	/// </summary>
	private void OnRefQuickShop(){
		if(_UI != null){
			_UI.SetBackpackExtendFunc(true);

			for(int i = 0; i < _UI.bStorage.slotlist.Count; i++){
				if(_UI.bStorage.slotlist[i].slotItem != null){
					_UI.bStorage.slotlist[i].SetIconCantRecover(_UI.bStorage.slotlist[i].slotItem);
				}
			}
		}
	}
	
	/// <summary>
	/// A page change redraws the slots, so the choose masks for the items in the quick-shop list
	/// are applied again.
	/// </summary>
	private void OnStoragePageChange(){
		if(_qsUI != null){
			MarkChooseSlot(_qsUI.Itemlist);
		}
	}
	
	/// <summary>
	/// Runs when the confirmation dialog is accepted; does nothing if no item was cached.
	/// </summary>
	private void Callback_OnSelectBackpackItem(){
		if(cachedSelectItem == null){
			return;
		}
		OnSelectBackpackItem(cachedSelectItem);
	}
	
	/// <summary>
	/// Chooses the mode by checking open panels in priority order, so the trade panel wins even
	/// when a warehouse or quick shop is also up. Nothing happens unless some backpack view (_UI)
	/// exists.
	/// </summary>
	private void OnSelectBackpackItem(InvGameItem item){
		if(_UI != null){
			if(ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Trade/TradePanel")){
				TradeBackPack(item);
			}else if(ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Warehourse/WareHousePanel") || _wareUI != null){
				WarehouseBackpack(item);
			}else if(_qsUI != null){
				QuickShopBackpack(item);
			}else{
				NormalBackPack(item);
			}
		}
	}
	
	/// <summary>
	/// Trade-backpack clicks take effect only while both the trade backpack and the trade panel are
	/// present.
	/// </summary>
	private void OnSelectTradBackpackItem(InvGameItem item){
		if(_tradebackUI != null && ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Trade/TradePanel")){
			TradeBackPack(item);
		}
	}
	
	/// <summary>
	/// Gift items with a gold use condition go to UseGoldGiftPanel with a count of 1 instead of
	/// being used here.
	/// </summary>
	private void OnClickbtnUse(NewNormalTips go){
		InvGameItem item = go.nCurTipsExData.nItem;		

		if(item != null && item.mitemcfg.subtype == (int)GoodsConfigSubType.GIFT){
			List<Config.GoodsUseCond> conds = item.mitemcfg.useCond;
			if(conds.Find(ee=>ee.key == (int)GoodsCondKey.CONDITION_GOLD) != null){
				ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/MainPanel/UseGoldGiftPanel",false);
				UseGoldGiftPanel panel= ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/MainPanel/UseGoldGiftPanel") as UseGoldGiftPanel;
				if (panel != null)
				{
					panel.SetInfo(item, 1);
				}
				ManagerTemplate<UIManager>.instance.CloseTips();
				return;
			}
		}
		
		if (item != null) {
			// A guild banner used while not in a guild opens the guild apply panel if that
			// function is owned; otherwise it shows tip 3808. In both cases the item is not used.
			if(item.itemcfg.id == (int)GoodsIds.GUILD_BANNER && PlayerManager.me.guild_id == 0)
			{
				if (ManagerTemplate<PlayerManager>.instance.OwnedFunction((int)EnumFunctionID.guild)) {
					ManagerTemplate<UIManager>.instance.ShowUIPanel ("UI/Prefab/Guild/GuildApplyPanel", true, "", 0, new CloseParam{name = "UI/Prefab/BackPack/RoleComPanel", funEx = "4"});
				}else {
					TipsManager.ShowTip (3808);
				}
				ManagerTemplate<UIManager>.instance.CloseTips();
				return;
			}

			// For any result other than CAN_USE, the failure text comes from OTManager under the
			// key "TRY_" plus the enum name. For example, a value named X looks up "TRY_X", which
			// is then combined with the "USE_ACTION_ITEM" text.
			ItemManager.TRYUSE tryResult = ManagerTemplate<ItemManager>.instance.TryUseItem (item.itemcfg);
			if(tryResult == ItemManager.TRYUSE.CAN_USE) {
				//使用道具时，要获得属性使用前以及使用后属性的值	
				if (item.itemcfg.type != (int)GoodsConfigType.Type_SpirituBallStove && 
				    item.itemcfg.type != (int)GoodsConfigType.TYPE_Core &&
				    item.itemcfg.subtype != (int)GoodsConfigSubType.CRYSTAL_FRAGMENT &&
				    item.itemcfg.subtype != (int)GoodsConfigSubType.CRYSTAL_PIECE &&
				    item.itemcfg.subtype != (int)GoodsConfigSubType.CRYSTAL_STONE &&
				    item.itemcfg.subtype != (int)GoodsConfigSubType.SPIRIT_BALL &&
				    item.itemcfg.type != ConfigGroup.GOODS_TYPE_GEMSTONE &&
				    item.itemcfg.type != ConfigGroup.GOODS_TYPE_FRUIT)
				{
				    // Types and subtypes in the exclusion list are not consumed here with a count
				    // of 1; the code below only opens their subtype UI.
				    ItemManager.UseItem(item.miteminfo.id, 1);
				} 
				// When the subtype has a configured UI, that panel opens if its function is open;
				// otherwise tip 3524 is shown.
				Config.SubTypeuiCfg subcfg = ManagerTemplate<ItemManager>.instance.GetSubtypeUICfg(item.itemcfg.subtype);
				if (subcfg != null) {
					if (ManagerTemplate<PlayerManager>.instance.isOpenUI (subcfg.funcid)) {
						CloseParam cp = new CloseParam () {name = "UI/Prefab/BackPack/RoleComPanel", funEx = "4"};
						// For card items, the card id is stored on CardManager before the panel is
						// shown.
						if (item.itemcfg.type == ConfigGroup.GOODS_TYPE_CARD) {
							ManagerTemplate<CardManager>.instance.usingCardId = item.itemcfg.id;
						}
						ManagerTemplate<UIManager>.instance.ShowUIPanel (subcfg.ui.panel,true, subcfg.ui.func, subcfg.funcid, cp);
					} else {
						TipsManager.ShowTip(3524);
					}
				}
			} else {
				string tidStr = "TRY_" + tryResult.ToString();
				string reason = PrireLin.Managers.OTManager.instance.GetOT(tidStr);
				string action = PrireLin.Managers.OTManager.instance.GetOT("USE_ACTION_ITEM");
				TipsManager.ShowTip(3251,reason,action);
			}

		}

		// The three luck oils leave the tip open and remember it, so UseLuckOil can update its
		// count later; any other item closes the tip.
		if(item.itemcfg.id == (int)GoodsIds.LUCK_OIL01 || 
		   item.itemcfg.id == (int)GoodsIds.LUCK_OIL02 ||
		   item.itemcfg.id == (int)GoodsIds.LUCK_OIL03){
			oilItem = item;
			goTips = go;
		}else{
			ManagerTemplate<UIManager>.instance.CloseTips ();
		}
	}	
	
	/// <summary>
	/// Equips only when CanUse passes and the type is not ItemType_11. A failure is explained the
	/// same way as in OnClickbtnUse, but with the "USE_ACTION_EQUIP" text. The tip closes in every
	/// case.
	/// </summary>
	private void OnClickbtnEquip(NewNormalTips go){
		InvGameItem item = go.nCurTipsExData.nItem;
	
		if ( ManagerTemplate<ItemManager>.instance.CanUse(item.itemcfg)) {
			if (item.itemcfg.type != (int)GoodsConfigType.ItemType_11)
				ItemManager.EquipItem(item);
		} else {
			ItemManager.TRYUSE tryResult = ManagerTemplate<ItemManager>.instance.TryUseItem (item.itemcfg);
			string tidStr = "TRY_" + tryResult.ToString();
			string reason = PrireLin.Managers.OTManager.instance.GetOT (tidStr);
			string action = PrireLin.Managers.OTManager.instance.GetOT("USE_ACTION_EQUIP");
			TipsManager.ShowTip (3251, reason, action);
		}
		
		ManagerTemplate<UIManager>.instance.CloseTips ();
	}	

	private void OnClickbtnDecompose(NewNormalTips go){	
		InvGameItem item = go.nCurTipsExData.nItem;
		
		if(item != null){
			// The craft panel argument is "0#" followed by the item instance id. For example, id
			// 12345 gives "0#12345".
			string data = "0#" + item.miteminfo.id.ToString();			
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2", true, data
			                                                ,(int)EnumFunctionID.craft
			                                                ,new CloseParam{name = "UI/Prefab/BackPack/RoleComPanel", funEx = "4"}
			);
			ManagerTemplate<UIManager>.instance.CloseTips ();
		}
	}
	
	private void OnClickbtnCompose(NewNormalTips go){
		InvGameItem item = go.nCurTipsExData.nItem;
		
		if(item != null){
			int targetrecipe = 0;
			// ForEach overwrites targetrecipe on each open recipe, so the last open one wins. For
			// example, recipes [101, 102] with both open give "1#102"; with none open the result
			// is "1#0".
			item.itemcfg.composeRecipeId.ForEach(e=>{
				Config.Composecfg recipe = ManagerTemplate<CraftManager>.instance.GetComposeRecipe(e);
				if(ManagerTemplate<CraftManager>.instance.GetIsRecipeOpen(recipe)){
					targetrecipe = e;
				}
			});


			string data = "1#" + targetrecipe.ToString();			
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2",true, data
			                                                ,(int)EnumFunctionID.craft
			                                                ,new CloseParam{name = "UI/Prefab/BackPack/RoleComPanel", funEx = "4"}
			);
			ManagerTemplate<UIManager>.instance.CloseTips ();
		}
	}
	
	private void OnClickbtnZhuling(NewNormalTips go){
		// Opens the craft panel with the fixed argument "4" under the craft function id.
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2", true, "4", (int)EnumFunctionID.craft
		                                                ,new CloseParam{name = "UI/Prefab/BackPack/RoleComPanel", funEx = "4"}
		);
		ManagerTemplate<UIManager>.instance.CloseTips ();
	}

	/// <summary>
	/// Each step of the chain is checked for null before the item config id is read.
	/// </summary>
	private void OnClickGetMaterialWay(NewNormalTips data){
		if(data == null){
			return;
		}
		if(data.nCurTipsExData == null){
			return;
		}
		if(data.nCurTipsExData.nItem == null){
			return;
		}

		TipsManager.ShowMaterialOutPutPanel(data.nCurTipsExData.nItem.itemcfg.id, new CloseParam());
	}
	
	/// <summary>
	/// Same flow as OnClickbtnUse, but the count comes from GetCurSelectNum, there is no type
	/// exclusion list, and the subtype UI opens without the isOpenUI check. The tip always closes,
	/// except on the early-return paths, which close it themselves.
	/// </summary>
	private void OnClickbtnMultiUse(NewNormalTips go){
		InvGameItem item = go.nCurTipsExData.nItem;

		if(item != null && item.mitemcfg.subtype == (int)GoodsConfigSubType.GIFT){
			List<Config.GoodsUseCond> conds = item.mitemcfg.useCond;
			if(conds.Find(ee=>ee.key == (int)GoodsCondKey.CONDITION_GOLD) != null){
				ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/MainPanel/UseGoldGiftPanel",false);
				UseGoldGiftPanel panel= ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/MainPanel/UseGoldGiftPanel") as UseGoldGiftPanel;
				if (panel != null)
				{
					panel.SetInfo(item, go.GetCurSelectNum());
				}
				ManagerTemplate<UIManager>.instance.CloseTips();
				return;
			}
		}		
		
		if (item != null) {
			if(item.itemcfg.id == (int)GoodsIds.GUILD_BANNER && PlayerManager.me.guild_id == 0)
			{
				if (ManagerTemplate<PlayerManager>.instance.OwnedFunction((int)EnumFunctionID.guild)) {
					ManagerTemplate<UIManager>.instance.ShowUIPanel ("UI/Prefab/Guild/GuildApplyPanel", true, "", 0, new CloseParam{name = "UI/Prefab/BackPack/RoleComPanel", funEx = "4"});
				}else {
					TipsManager.ShowTip (3808);
				}
				ManagerTemplate<UIManager>.instance.CloseTips();
				return;
			}			

			ItemManager.TRYUSE tryResult = ManagerTemplate<ItemManager>.instance.TryUseItem (item.itemcfg);
			if(tryResult == ItemManager.TRYUSE.CAN_USE) {
				//使用道具时，要获得属性使用前以及使用后属性的值	
				ItemManager.UseItem(item.miteminfo.id, go.GetCurSelectNum());
				Config.SubTypeuiCfg subcfg = ManagerTemplate<ItemManager>.instance.GetSubtypeUICfg(item.itemcfg.subtype);
				if(subcfg != null){
					ManagerTemplate<UIManager>.instance.ShowUIPanel(subcfg.ui.panel,true, subcfg.ui.func, subcfg.funcid,new CloseParam{name = "UI/Prefab/BackPack/RoleComPanel", funEx = "4"});
				}
			} else {
				string tidStr = "TRY_" + tryResult.ToString();
				string reason = PrireLin.Managers.OTManager.instance.GetOT (tidStr);
				string action = PrireLin.Managers.OTManager.instance.GetOT("USE_ACTION_ITEM");
				TipsManager.ShowTip (3251, reason, action);
			}
		}
		
		ManagerTemplate<UIManager>.instance.CloseTips ();
	}	
	
	/// <summary>
	/// Copies the instance id, config id, names and bind flag into a ChatShowGoods and posts
	/// CHAT_SHOW_GOODS for the chat side to use.
	/// </summary>
	private void OnClickbtnShow(NewNormalTips go){
		InvGameItem item = go.nCurTipsExData.nItem;
		
		ChatShowGoods showGood = new ChatShowGoods();
		showGood.goodId = item.miteminfo.id;
		showGood.goodcfgId = item.miteminfo.goods_id;
		showGood.goodName = item.itemcfg.name;
		showGood.showName = item.itemcfg.goodsName;
		showGood.isbind = item.miteminfo.bind;
		
		SendNotification(ChatConst.CHAT_SHOW_GOODS, showGood);
		ManagerTemplate<UIManager>.instance.CloseTips ();
	}
	
	private void OnClickbtnShowAcution(NewNormalTips go){
		ManagerTemplate<UIManager>.instance.ShowUIPanel (ResConfig.SELL_HALL_PANEL, true, "1", 0, new CloseParam{name = "UI/Prefab/BackPack/RoleComPanel", funEx = "4"});
		ManagerTemplate<UIManager>.instance.CloseTips ();
	}
	
	private void OnClickbtnShowCraftPageRefresh(NewNormalTips go){
		// The "5" argument matches the page used after NormalBackPack has stored the two refresh
		// items in CraftManager.
		ManagerTemplate<UIManager>.instance.ShowUIPanel ("UI/Prefab/Craft/CraftPanel2", true, "5", 0, new CloseParam{name = "UI/Prefab/BackPack/RoleComPanel", funEx = "4"});
		ManagerTemplate<UIManager>.instance.CloseTips ();
	}

	/// <summary>
	/// Routes a tips button key to its handler; a key with no case does nothing. The keys must
	/// match those passed to AddBtLis.
	/// </summary>
	private void ClickTipsBt(string keyName,NewNormalTips tips){
		switch (keyName)
		{
		case "zs":
			OnClickbtnShow(tips);
			break;
		case "js":
			OnClickbtnShowAcution(tips);
			break;
		case "sy":
			OnClickbtnUse(tips);
			break;
		case "fj":
			OnClickbtnDecompose(tips);
			break;
		case "hc":
			OnClickbtnCompose(tips);
			break;
		case "xl":
			OnClickbtnShowCraftPageRefresh(tips);
			break;
		case "zb":
			OnClickbtnEquip(tips);
			break;
		case "plsy":
			OnClickbtnMultiUse(tips);
			break;
		case "zl":
			OnClickbtnZhuling(tips);
			break;
		case "dl":
			OnClickGetMaterialWay(tips);
			break;
		}
	}
	
	/// <summary>
	/// The lists are keyed by label. With va true, the pair is added only if the label is absent;
	/// with va false, the label and the key are removed if the label is present. Because of this,
	/// putting a new key under an existing label needs a remove first, as in the multipleuse
	/// branch: ("使  用", "sy") is removed, then ("使  用", "plsy") is added.
	/// </summary>
	private void AddBtLis(string name,string key,bool va=true){
		if(!nameList.Contains(name))
		{
			if(va)
			{
				nameList.Add(name);
				keyList.Add(key);
			}
		}
		else
		{
			if(!va)
			{
				nameList.Remove (name);
				keyList.Remove (key);
			}
		}
	}

	private void NormalBackPack (InvGameItem item)
	{
		if (item != null) {
			// If the item is in the newly-obtained list, its slot's new-item icon is hidden and
			// the entry is removed, so later selections skip this step.
			int index = ManagerTemplate<ItemManager>.instance.NewGetGoodsList.FindIndex(e=>e.miteminfo.id == item.miteminfo.id);
			if(index != -1)
			{
				#region new
				//移除->icoNewAdd.gameObject.SetActive(false);
				if(_UI != null)
				{
					int order=-1;
					// Finds the first occupied slot holding the same instance id; order stays -1
					// if the item is not on a drawn slot.
					for(int i = 0; i < _UI.bStorage.slotlist.Count; i++){
						if(_UI.bStorage.slotlist[i].slotItem != null && _UI.bStorage.slotlist[i].slotItem.miteminfo != null &&
						   _UI.bStorage.slotlist[i].slotItem.miteminfo.id == item.miteminfo.id){
							order = i;
							break;
						}
					}
					if(order != -1)
					{
						_UI.bStorage.slotlist[order].mCommonItemSlot.icoNewAdd.gameObject.SetActive(false);
					}
				}
				#endregion
				ManagerTemplate<ItemManager>.instance.NewGetGoodsList.RemoveAt(index);
			}
			NewNormalTips tips = ManagerTemplate<UIManager>.instance.CreateTips ();
			tips.SetTipsType(TIPS_TYPE.TT_BACKNORAML);
			List<InvGameItem> equips = ManagerTemplate<ItemManager>.instance.HasEquip(item);
			bool canUse = ManagerTemplate<ItemManager>.instance.CanUse(item.itemcfg);
			// One equipped match gives a single comparison; two give right and left comparisons.
			// Zero or more than two add none.
			if(equips.Count == 1)
			{
				InvGameItem equip1= equips[0];
				tips.AddCompare(equip1, "佩戴后属性");
			}
			else if(equips.Count == 2)
			{
				InvGameItem equip1 = equips[0];
				InvGameItem equip2 = equips[1];
				tips.AddCompare(equip1, "对比右手");
				tips.AddCompare(equip2, "对比左手");
			}
			if(item.itemcfg != null){
				switch (item.itemcfg.type)
				{
				// Equipment types never get "sy". They get "zb" only when usable, and "zl" when
				// craft_enhance is owned and maxSpiritNum > 0.
				case (int)GoodsConfigType.ItemType_11:
				case ConfigGroup.GOODS_TYPE_MOUNT_EQUIP:
					AddBtLis("使  用", "sy", false);
					AddBtLis("装  备", "zb", canUse);
					if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction ((int)EnumFunctionID.craft_enhance)) {
						if(item.itemcfg.maxSpiritNum > 0){
							AddBtLis("注  灵", "zl", true);
						}
					}
					break;
				case (int)GoodsConfigType.ItemType_1:
					AddBtLis("使  用", "sy", false);
					AddBtLis("装  备", "zb", canUse);
					if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction ((int)EnumFunctionID.craft_enhance)) {
						if(item.itemcfg.maxSpiritNum > 0){
							AddBtLis("注  灵", "zl", true);
						}
					}
					break;
				default:
					AddBtLis("使  用", "sy", canUse);
					AddBtLis("装  备", "zb", false);
					break;
				}
				// The "xl" button needs a same-career item, an equipped match, random stats on
				// both the item and the first match, and an open craft UI. The equipped item and
				// the new item are stored in CraftManager first, for the page that "xl" opens.
				if(item.itemcfg.career == PlayerManager.me.career 
				   && ManagerTemplate<ItemManager>.instance.HasEquip(item).Count > 0
				   && item.miteminfo.is_random == 1
				   && ManagerTemplate<ItemManager>.instance.HasEquip(item)[0].miteminfo.is_random == 1
				   && ManagerTemplate<PlayerManager>.instance.isOpenUI((int)EnumFunctionID.craft))
				{
					ManagerTemplate<CraftManager>.instance.SetRefreshItem01(ManagerTemplate<ItemManager>.instance.HasEquip(item)[0]);
					ManagerTemplate<CraftManager>.instance.SetRefreshItem02(item);
					AddBtLis("洗  炼", "xl", true);
				}
				// opearType 0 removes the use button whatever the type switch added.
				if (item.itemcfg.opearType == 0) {
					AddBtLis("使  用", "sy", false);
				}
				if(item.itemcfg.canCompose == 1	&& ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)EnumFunctionID.craft)){
					AddBtLis("合  成", "hc", true);
				}else{
					AddBtLis("合  成", "hc", false);
				}
				Config.SubTypeuiCfg subcfg = ManagerTemplate<ItemManager>.instance.GetSubtypeUICfg(item.itemcfg.subtype);
				// For multipleuse subtypes, the single-use key is replaced by "plsy" under the
				// same label, and the tip's count control follows canUse.
				if (subcfg!=null) {
					if (subcfg.multipleuse == 1) {
						AddBtLis("使  用", "sy", false);
						AddBtLis("使  用", "plsy", canUse);
						tips.SetCompute(canUse);
					}else {
						AddBtLis("批量使用", "plsy", false);
					}
				}else {
					AddBtLis("批量使用", "plsy", false);
				}
			}
			AddBtLis("展  示", "zs", true);
			// Consignment ("js") needs an unbound item of another career or of unlimited career,
			// and an open sell hall.
			if (item.miteminfo.bind == ConfigGroup.GOOD_BIND_TYPE_UNBIND) {
				if(item.itemcfg.career != PlayerManager.me.career || item.itemcfg.career == ConfigGroup.CAREER_UNLIMITED){
					if(ManagerTemplate<PlayerManager>.instance.isOpenUI((int)EnumFunctionID.sell_hall)){
						AddBtLis ("寄  售", "js", true);
					}
				}
			}

			if(item.itemcfg != null && item.itemcfg.showDropHint == 1){
				AddBtLis("掉落", "dl", true);
			}

			// Buttons appear in insertion order. The lists are cleared right after, so buttons do
			// not carry over to the next item.
			tips.CreateBtList(nameList.ToArray(), keyList.ToArray(), ClickTipsBt);
			nameList.Clear();
			keyList.Clear();
			tips.ShowTips(item);
		}
	}	

	/// <summary>
	/// Adds each item that can be sold or decomposed and is not already listed, using its full
	/// stack total. Each rejected item shows tip 3611. Afterwards the slots of the passed items are
	/// marked.
	/// </summary>
	public void QuickShopOneKeySelect(List<InvGameItem> items){
		if(_qsUI != null && items!=null && items.Count > 0){
			for(int i = 0; i < items.Count; i++)
			{
				InvGameItem item = items[i];
				int index = _qsUI.Itemlist.FindIndex(it=>it.miteminfo.id == item.miteminfo.id);
				if (item.itemcfg.sell == 1 || item.itemcfg.canDecompose==1)
				{
					if(index < 0)
					{
						if(tmpTradeItem == null)
						{
							tmpTradeItem = new TradeItem(item, item.miteminfo.total);
						}else{
							tmpTradeItem.titem = item;
							tmpTradeItem.tnum = item.miteminfo.total;
						}
						_qsUI.AddSoldItem(tmpTradeItem);
						index = _qsUI.Itemlist.Count - 1;
					}
				}
				else
				{
					TipsManager.ShowTip(3611);
				}
			}
			MarkChooseSlot(items);			
		}
	}

	/// <summary>
	/// Toggle behaviour: an item not yet listed is added with its full total, and one already
	/// listed is put back through OnPutQuickShopItemBack. The masks are then reapplied from the
	/// page's list.
	/// </summary>
	private void QuickShopBackpack(InvGameItem item){
		if(_qsUI != null){
			if (item.itemcfg.sell == 1 || item.itemcfg.canDecompose==1) {
				if(!_qsUI.Itemlist.Exists(e=>e.miteminfo.id == item.miteminfo.id)){
					TradeItem titem = new TradeItem(item, item.miteminfo.total);
					_qsUI.AddSoldItem(titem);
				}else{
					List<InvGameItem> tmpitems = new List<InvGameItem>();
					tmpitems.Add(item);
					OnPutQuickShopItemBack(tmpitems);
				}
			}else{
				TipsManager.ShowTip(3611);
			}
			
			MarkChooseSlot(_qsUI.Itemlist);
		}
	}
	
	//交易背包
	private void TradeBackPack(InvGameItem item){
		// Only unbound items can be traded; otherwise tip 1001003 is shown. A stack larger than 1
		// opens TradeNumPanel to choose a count, while a single item is sent to BackPackCommand
		// straight away. Either way the slot is marked.
		if (item.miteminfo.bind == ConfigGroup.GOOD_BIND_TYPE_UNBIND ) {
			if(item.miteminfo.total > 1){
				if(!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Backpack/TradeNumPanel")){
					ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Backpack/TradeNumPanel",false);
				}
				TradeNumPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Backpack/TradeNumPanel") as TradeNumPanel;
				if(panel != null){
					panel.UpdateTradeNumPanel(item);
				}
				TradBackpackMarkChooseSlot(item);
			}else{
				TradeItem titem = new TradeItem(item, item.miteminfo.total);
				SendNotification(BackPackCommand.NAME, titem, BackPackConst.BACKPACK_SEND_TRADE_ITEM);
				TradBackpackMarkChooseSlot(item);
			}
		} else {
			TipsManager.ShowTip(1001003);
		}
	}	

	//仓库背包
	private void WarehouseBackpack(InvGameItem item){
		// When the warehouse is full, tip 309 is shown. Otherwise a move request carrying this one
		// id is posted to BackPackCommand with the type "BACKPACK_MOVE_TO_WAREHOUSE".
		if(ManagerTemplate<ItemManager>.instance.isWarehouseFull()){
			TipsManager.ShowTip(309);
		}else{
			if(item!=null){
				NetProtocol .GoodsMoveBagToStoreReq req = new NetProtocol .GoodsMoveBagToStoreReq();
				req.ids = new long[]{item.miteminfo.id};
				SendNotification(BackPackCommand.NAME,req, "BACKPACK_MOVE_TO_WAREHOUSE");
			}
		}
	}	
	
	/// <summary>
	/// For each item: it is removed from the sold list, every mask is cleared, and the items still
	/// listed are marked again, so only the remaining items stay masked.
	/// </summary>
	private void OnPutQuickShopItemBack(List <InvGameItem> items ){
		if(items != null && items.Count > 0 && _UI != null && _qsUI != null){
			for(int i = 0; i < items.Count; i++){
				InvGameItem item = items[i];
				_qsUI.RemoveSoldItem(item);
				_UI.bStorage.slotlist.ForEach (e=>e.iconMask.SetActive(false));
				MarkChooseSlot(_qsUI.Itemlist);			
			}
		}
	}

	private void MarkChooseSlot(InvGameItem item){
		if(_UI != null){
		}
	}

	/// <summary>
	/// Only turns masks on and never off, so callers that need a fresh state clear them first.
	/// Items are matched by instance id against occupied slots only; items not on the current page
	/// are skipped.
	/// </summary>
	private void MarkChooseSlot(List<InvGameItem> items ){
		if(_UI != null && items != null){
			List<BackpackSlot> slotlist = _UI.bStorage.slotlist.FindAll(e=>e.slotItem != null);
			for(int i = 0; i < items.Count; i++){
				int index = slotlist.FindIndex(e=>e.slotItem.miteminfo.id == items[i].miteminfo.id);
				if(index != -1){
					slotlist[index].iconMask.SetActive(true);
				}
			}		
		}
	}
	
	private void TradBackpackMarkChooseSlot (InvGameItem item){
		TradBackpackMarkChooseSlot(item.miteminfo.id);
	}
	
	/// <summary>
	/// Marks the first occupied trade-backpack slot whose item has this instance id; masks are
	/// never cleared here.
	/// </summary>
	private void TradBackpackMarkChooseSlot (long id){
		if(_tradebackUI != null){
			List<UIStorageSlot> slotlist = _tradebackUI.storage.slotlist.FindAll(e=>e.slotItem != null);
			int index = slotlist.FindIndex(e=>e.slotItem.miteminfo.id == id);
			if(index != -1){
				slotlist[index].iconMask.SetActive(true);
			}
		}
	}
	
	//退出回收操作界面
	private void OnCloseQuickShop(){
		// Leaves recycle mode: extended functions are switched off, and the masks and
		// cannot-recover icons are cleared on every slot.
		if(_UI != null){
			_UI.SetBackpackExtendFunc(false);
			
			_UI.bStorage.slotlist.ForEach (e=>{
				e.iconMask.SetActive(false);
				e.iconCantRecover.SetActive(false);} );
		}
	}
	
	void OnGetQuickShopItem(TradeItem titem){
		if(_qsUI != null && titem != null){
			_qsUI.AddSoldItem(titem);
		}
	}

	void OnSellItemsSuccess(){
		if(_qsUI != null){
			_qsUI.ClearQuickShop();
		}
	}

	/// <summary>
	/// The flag is passed straight to SetBackpackExtendFunc, so true switches the extended
	/// functions on.
	/// </summary>
	private void OnDisableFunctino(bool disable){
		if(_UI != null){
			_UI.SetBackpackExtendFunc(disable);
		}
	}
	
	private void OnChooseBindItemToTrade(){
		if(_UI != null){
			TipsManager.ShowOTTip("BACKPACK_CHOOSE_BIND_ITEM");
		}
	}
	
	private void OnChooseCantSoldItem(){
		if(_UI != null){
			TipsManager.ShowOTTip("BACKPACK_CHOOSE_CANT_SOLD_ITEM");
		}
	}

	private void OnPutTradeItemBack(NetProtocol.TransactionGoods goods){
		if(goods != null && _tradebackUI != null){
			// Both put-back handlers pass only an instance id to PutTradeItemPack; this one takes
			// it from the trade goods.
			_tradebackUI.PutTradeItemPack(goods.id);
		}
	}

	private void OnPutTradeNumItemBack(InvGameItem item){
		if(item != null && _tradebackUI != null){
			_tradebackUI.PutTradeItemPack(item.miteminfo.id);
		}
	}

	//准备交易某个物品
	private void OnPrepareTradeItem(InvGameItem item){
		//判断该物品是否要出多少金额界面，如果要，显示
		if(NeedOpenTradeNumPanel(item)){
			//如果数量大于某个值
			if(item.miteminfo.total > 1000){
				if(!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Backpack/TradeNumPanel")){
					ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Backpack/TradeNumPanel",false);
				}
				TradeNumPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Backpack/TradeNumPanel") as TradeNumPanel;
				if(panel != null){
					panel.UpdateTradeNumPanel(item);
				}
			}
		}
	}

	private bool NeedOpenTradeNumPanel(InvGameItem item){
		return false;
	}

	/// <summary>
	/// Every listener added here has a matching removal in OnRemove. The UPDATE_PLAYER_INFO event
	/// is raised on this mediator when coin, gold, bind_gold or bind_coin change.
	/// </summary>
	public override void OnRegister ()
	{
		EventManager.instance.AddEventListener ( ManagerTemplate<ItemManager>.instance , ItemManager.COMMON_STORAGE_UPDATE , OnBackpackUpdate);
		EventManager.instance.AddEventListener ( ManagerTemplate<ItemManager>.instance , ItemManager.BACKPACK_STORAGE_VIEW_RESET , _OnStorageViewReset);
		EventManager.instance.AddEventListener (EventManager.instance, TradeCommand.TRADE_START, _OnTradeStart);
		EventManager.instance.AddEventListener (EventManager.instance, TradeCommand.TRADE_END, _OnTradeEnd);
		EventManager.instance.AddEventListener (ManagerTemplate<ItemManager>.instance, ItemManager.BACKPACK_GET_BETTER_EQUIP, _OnGetBetterEquip);
		EventManager.instance.AddEventListener (ManagerTemplate<ItemManager>.instance, ItemManager.BACKPACK_GET_BUFF_ITEM, _OnGetBuffItem);
		EventManager.instance.AddEventListener (ManagerTemplate<ItemManager>.instance, ItemManager.BACKPACK_REQUIRE_ITEM, _OnRequireItem);
		EventManager.instance.AddEventListener (ManagerTemplate<ItemManager>.instance, ItemManager.BACKPACK_GET_VIP_LEVEL_ITEM, _OnGetBuffItem);
		EventManager.instance.AddEventListener (ManagerTemplate<ItemManager>.instance, ItemManager.BACKPACK_GET_EXP_NEED_ITEM, _OnGetBuffItem);
		EventManager.instance.AddEventListener (ManagerTemplate<ItemManager>.instance, ItemManager.BACKPACK_GET_TAKE_EFFECT_ITEM, _OnGetJustTakeEffectItem);

		ProtocolManager.AddListener(CommandCode.GOODS_USE_LUCKY_OIL_RESP, UseLuckOil);

		//角色信息更新
		EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate);		
		GameEventNeedNotify param = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
		param.addIntProp(IntPropertyUpdateType.coin);
		param.addIntProp(IntPropertyUpdateType.gold);
		param.addIntProp(IntPropertyUpdateType.bind_gold);
		param.addIntProp(IntPropertyUpdateType.bind_coin);
		ManagerTemplate<PlayerManager>.instance.addGameEventNotify(param);


	}

	/// <summary>
	/// args[0] is the result code, with 0 handled as success, and args[1] is the response.
	/// Comparing old and new lucky values chooses the message; each message shows new_lucky_value.
	/// </summary>
	private void UseLuckOil(params object[] args){
		if((int)args[0] == 0){	//正确结果
			NetProtocol.GoodsUseLuckyOilResp resp = args[1] as NetProtocol.GoodsUseLuckyOilResp;
			if(resp.old_lucky_value < resp.new_lucky_value){		//武器获得祝福，武器的幸运值[00ff00]+3[-]
				TipsManager.ShowTip("恭喜你!武器获得祝福，武器的幸运值[00ff00]+" + resp.new_lucky_value + "[-]");
			}else if(resp.old_lucky_value > resp.new_lucky_value){
				TipsManager.ShowTip("很遗憾，武器祝福失败，武器的幸运值[ff0000]+" + resp.new_lucky_value + "[-]");
			}else{
				TipsManager.ShowTip("武器祝福失败，武器幸运值没有变化，武器的幸运值[00ff00]+" + resp.new_lucky_value + "[-]");
			}

			// When SpecifyOneItemCount reports 1, the tip closes. Otherwise the remembered item's
			// total is set one below the reported count and the tip is shown again. For example, a
			// reported 5 becomes a total of 4, cast to short.
			if(goTips != null &&  oilItem != null){
				if(ManagerTemplate<ItemManager>.instance.SpecifyOneItemCount(oilItem)==1)
				{
					ManagerTemplate<UIManager>.instance.CloseTips ();
					return;
				}
				oilItem.miteminfo.total = (short)(ManagerTemplate<ItemManager>.instance.SpecifyOneItemCount(oilItem) - 1);
				oilItem.total = oilItem.miteminfo.total;
				JZLog.Log("total=" + oilItem.total);
				goTips.ShowTips(oilItem);
			}
		}
	}

	/// <summary>
	/// Mirrors OnRegister, so the managers stop calling back into a removed mediator.
	/// </summary>
	public override void OnRemove ()
	{
		EventManager.instance.RemoveEventListener ( ManagerTemplate<ItemManager>.instance , ItemManager.COMMON_STORAGE_UPDATE , OnBackpackUpdate);
		EventManager.instance.RemoveEventListener ( ManagerTemplate<ItemManager>.instance , ItemManager.BACKPACK_STORAGE_VIEW_RESET , _OnStorageViewReset);
		EventManager.instance.RemoveEventListener (EventManager.instance, TradeCommand.TRADE_START, _OnTradeStart);
		EventManager.instance.RemoveEventListener (EventManager.instance, TradeCommand.TRADE_END, _OnTradeEnd);
		EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate);
		EventManager.instance.RemoveEventListener (ManagerTemplate<ItemManager>.instance, ItemManager.BACKPACK_GET_BETTER_EQUIP, _OnGetBetterEquip);
		EventManager.instance.RemoveEventListener (ManagerTemplate<ItemManager>.instance, ItemManager.BACKPACK_GET_BUFF_ITEM, _OnGetBuffItem);
		EventManager.instance.RemoveEventListener (ManagerTemplate<ItemManager>.instance, ItemManager.BACKPACK_REQUIRE_ITEM, _OnRequireItem);
		EventManager.instance.RemoveEventListener (ManagerTemplate<ItemManager>.instance, ItemManager.BACKPACK_GET_VIP_LEVEL_ITEM, _OnGetBuffItem);
		EventManager.instance.RemoveEventListener (ManagerTemplate<ItemManager>.instance, ItemManager.BACKPACK_GET_EXP_NEED_ITEM, _OnGetBuffItem);
		EventManager.instance.RemoveEventListener (ManagerTemplate<ItemManager>.instance, ItemManager.BACKPACK_GET_TAKE_EFFECT_ITEM, _OnGetJustTakeEffectItem);
		ProtocolManager.RemoveListener(CommandCode.GOODS_USE_LUCKY_OIL_RESP, UseLuckOil);
	}

	/// <summary>
	/// Redraws the money display from the current player data after a currency change.
	/// </summary>
	private void _OnPlayerInfoUpdate (params object[] args) 
	{
		if(_UI != null){
			_UI.UpdateMoneyInfo(PlayerManager.me);
		}
	}

	//背包重置
	private void _OnStorageViewReset ( params object[] args ){
		if(_UI != null){
			List<InvGameItem> itemlist = ManagerTemplate<ItemManager>.instance.BackpackList;
			itemlist.Sort(new ItemManager.SortItemByLoc());
			_UI.bStorage.UpdateStoragePage (itemlist);
			_UI.txtStorageUsage.text = ItemManager.backpackInfo.use_cell.ToString() + "/" + ItemManager.backpackInfo.max_cell.ToString();
		}
	}

	//背包更新
	private void OnBackpackUpdate ( params object[] args ){
		if(_UI != null){
			List<InvGameItem> itemlist = ManagerTemplate<ItemManager>.instance.BackpackList;
			itemlist.Sort(new ItemManager.SortItemByLoc());
			_UI.bStorage.UpdateStoragePage (itemlist);
			_UI.txtStorageUsage.text = ItemManager.backpackInfo.use_cell.ToString() + "/" + ItemManager.backpackInfo.max_cell.ToString();
		}
		if(_qsUI != null){
			MarkChooseSlot(_qsUI.Itemlist);
		}
	}
	
	bool inTrade = false;
	
	/// <summary>
	/// Trading turns the extended functions on while it runs; _OnTradeEnd turns them off and
	/// redraws the sorted backpack.
	/// </summary>
	private void _OnTradeStart(params object[] args){
		if(_UI != null){
			_UI.SetBackpackExtendFunc(true);

			inTrade = true;
		}
	}
	
	private void _OnTradeEnd(params object[] args){
		if(_UI != null){
			_UI.SetBackpackExtendFunc(false);

			inTrade = false;
			//refresh
			List<InvGameItem> itemlist = ManagerTemplate<ItemManager>.instance.BackpackList;
			itemlist.Sort(new ItemManager.SortItemByLoc());
			_UI.bStorage.UpdateStoragePage (itemlist);
		}
	}
	
	//是否需要补充血瓶（药品）
	private void _OnRequireItem(params object[] args){

		// Does nothing while the arena panel is shown. The configured auto-use potion ids are
		// checked in order, and the method returns at the first one with any owned stack.
		if (ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Arena/ArenaPanel"))
		{
			return;
		}
		
		List<int> itemIds = new List<int>(ConfigDataManage.getInstance().DataConstantTbl.data[0].autoUseHpIds);
		
		for(int i = 0; i < itemIds.Count; i ++)
		{
			Config.Goodscfg gcfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(itemIds[i]);
			itemList = ManagerTemplate< ItemManager>.instance.SpecifyItem(gcfg.id);
			if(itemList != null && itemList.Count > 0)
			{
				return;
			}
		}
		
		if(!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Backpack/GetItemPanel"))
		{
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Backpack/GetItemPanel",false);
		}
		
		// args[0] must be a boxed long; it is narrowed to int for UpdateGetItemInfo.
		long itemId = (long)args[0];
		
		// The better-equip popup closes before the get-item popup is filled, and _OnGetBetterEquip
		// does the reverse, so the two are not left open together.
		Panel BetterEquipPanelObj = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Backpack/BetterEquipPanel");
		if(null != BetterEquipPanelObj)
		{
			ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Backpack/BetterEquipPanel",true);
		}
		
		GetItemPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Backpack/GetItemPanel") as GetItemPanel;
		
		if(panel != null)
		{
			panel.UpdateGetItemInfo((int)itemId);
		}
	}
	
	//是否需要装备更好的装备
	private void _OnGetBetterEquip(params object[] args){
		// Only a usable item is offered. It is stored on ItemManager.nBetterEqCoick, then the
		// panel is either opened and filled or, if already shown, refreshed in place.
		InvGameItem item = args[0] as InvGameItem;

		if( ManagerTemplate<ItemManager>.instance.CanUse(item.itemcfg)){		
			ManagerTemplate<ItemManager>.instance.nBetterEqCoick = item;
			if(!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Backpack/BetterEquipPanel"))
			{
				GameObject betterGo = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Backpack/BetterEquipPanel",false);
				if (betterGo == null)
					return;
				betterGo.GetComponent<BetterEquipPanel>().UpdateBetterEquipInfo(item);
				
				Panel getItemPanel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Backpack/GetItemPanel");
				if(null != getItemPanel)
				{
					ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Backpack/GetItemPanel",true);
				}
				
			}
			else
			{
				BetterEquipPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Backpack/BetterEquipPanel") as BetterEquipPanel;
				panel.UpdateBetterEquipInfo(item);
			}
		}
		
	}
	
	//是否需要其他物品buff道具
	private void _OnGetBuffItem(params object[] args){
		// Shared by the buff, VIP-level and exp-need events: a usable item opens UseItemPanel if
		// needed and fills it.
		InvGameItem item = args[0] as InvGameItem;

		if( ManagerTemplate<ItemManager>.instance.CanUse(item.itemcfg))
		{
			if(!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Backpack/UseItemPanel"))
			{
				ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Backpack/UseItemPanel",false);
			}
			
			UseItemPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Backpack/UseItemPanel") as UseItemPanel;			
			panel.UpdateUseItemInfo(item);			
		}
		
	}

	/// <summary>
	/// Same as _OnGetBuffItem, except that it returns when the panel lookup yields null.
	/// </summary>
	private void _OnGetJustTakeEffectItem(params object[] args){
		InvGameItem item = args[0] as InvGameItem;
		
		if(ManagerTemplate<ItemManager>.instance.CanUse(item.itemcfg)){
			if(!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Backpack/UseItemPanel")){
				ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Backpack/UseItemPanel",false);
			}
			
			UseItemPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Backpack/UseItemPanel") as UseItemPanel;
			if(panel == null)
				return;
			panel.UpdateUseItemInfo(item);
		}
	}
	
	
}
