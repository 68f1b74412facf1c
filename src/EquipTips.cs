/*
 * Shows the tooltip for an equipped item and handles its show-in-chat and unequip buttons.
 * ShowTips takes a pooled prefab, stores the item and fills the content. The Tips lifecycle then
 * calls _OnShowTips, which wires the buttons and subscribes to the TOUCH_UI event. _OnRemoveTips
 * unsubscribes from that same event. Each button handler ends by calling ClearTips.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;

public class EquipTips : Tips {
	InvGameItem mitem;
	public InvEquipment equipment;
	
	/// <summary>
	/// Looked up by name only once, on first show, then reused; _RemoveTips only closes the tip
	/// once this lookup has found an object.
	/// </summary>
	GameObject EquipStorage;
	public GameObject btnGroup;
	public UIButton btnShow;
	public UIButton btnUnload;


	protected override void _OnShowTips(){
		if (null==EquipStorage)
		{
			EquipStorage = GameObject.Find ("Equipment");
		}

        // This subscription pairs with the RemoveEventListener in _OnRemoveTips, so repeated shows
        // of pooled tips do not stack handlers.
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "TOUCH_UI", _RemoveTips);
        Pool.GetComponent<UIEventListener> (btnShow).onClick = OnClickbtnShow;
		Pool.GetComponent<UIEventListener> (btnUnload).onClick = OnClickbtnUnload;
	}

	void OnClickbtnShow(GameObject go){
		ChatShowGoods show = new ChatShowGoods();
		show.goodId = mitem.miteminfo.id;
		show.goodcfgId = mitem.miteminfo.goods_id;
		show.goodName = mitem.itemcfg.name;
		show.showName = mitem.itemcfg.goodsName;
		show.isbind =mitem.miteminfo.bind;
		Facade.Instance.SendNotification("CHAT_SHOW_GOODS",show);
		ClearTips();
	}

	void OnClickbtnUnload(GameObject go){
		// A full backpack only shows the tip message and sends no request, because the unequipped
		// item would need a free slot.
		if (ManagerTemplate<ItemManager>.instance.isBackpackFull()) {
			TipsManager.ShowTip(201);
		} else{
			// Mount equipment goes through the mount command route; every other equipment type
			// goes through the backpack command.
			if(mitem.itemcfg.type==ConfigGroup.GOODS_TYPE_MOUNT_EQUIP){
				MountTakeOffEquipReq nRoute=new MountTakeOffEquipReq();
				nRoute.goods_id=(int)mitem.miteminfo.id;
				Facade.Instance.SendNotification(NewMountEquipCommand.NAME, nRoute,"TAKE_OFF_MOUNT_EQUIP");
			}else{
				GoodsUnloadEquipReq nRoute=new GoodsUnloadEquipReq();
				nRoute.id=mitem.miteminfo.id;
				Facade.Instance.SendNotification(BackPackCommand.NAME, nRoute,"UNLOAD_EQUIPMENT");
			}

		}

		ClearTips();
	}
	protected override void _OnRemoveTips(){
		//关闭
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "TOUCH_UI", _RemoveTips);
	}
	protected override void _RemoveTips(params object[] args) {
		TouchedObject touchobj = args [0] as TouchedObject;

		if (touchobj.touchTarget.tag == "equiptips") {
		
			if(null!=EquipStorage)
			{
				ClearTips ();
			}
		}
	}

	/// <summary>
	/// mitem must be set before FormatTipsContent and ShowTipsContent run, because the button
	/// handlers read it later. The tip is lifted by half its background height, so a 400-high
	/// background gives a local y of 200.
	/// </summary>
	public static EquipTips ShowTips(InvGameItem item, Transform place, int isRoleEquip = -1, bool isActive = false, GemstoneColumnInfo stone = null) {
		GameObject go=Pool.Get ("UI/Prefab/Backpack/EquipTip",place);
		EquipTips iTip=go.GetComponent<EquipTips> ();
		iTip.mitem = item;
		TipsContent nCont= Tips.FormatTipsContent(item,isRoleEquip,isActive,stone);
		iTip.ShowTipsContent(nCont,stone);
		go.transform.localPosition = new Vector3(0, iTip.background.height / 2);

		return iTip;
	}

	protected override void _SetTipsStyle(){
		SetTipsStyle ();
	}
	
	public void SetTipsStyle(){
		if (null!=btnGroup) {
			// This anchors the buttons near the lower-right edge: a 300 by 400 background gives
			// (140, -250).
			btnGroup.transform.localPosition = new Vector3 (background.width * .5f-10, -background.height * .5f-50, 0);
		}
	}

}
