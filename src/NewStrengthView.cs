/*
 * Lists the equipment parts on the left and forwards selections and server results to the
 * right-hand strengthening panel. Three EventManager events, registered in Start and removed in
 * OnDestroy, drive it. Choosing a part previews the item, info and location. A strengthen result
 * plays the success or failure effect, refreshes every part's level and re-previews that slot. An
 * equipment change re-selects the item and rebuilds the list. OnEnable builds or reuses one entry
 * per part name, one entry per frame.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using NetProtocol;

public class NewStrengthView : UIViewBase
{
	//列表
	private List<string> equipPartName =  new List<string>{  "武器","头盔", "衣服","项链", "手镯","戒指","裤子","护腕","鞋子","腰带"};
	
	//左侧列表
	public GameObject equipItem;
	//右侧栏
	public NewStrengthRightItem rightItem;
	
	//缓存
	private List<NewStrengthItem> equipItemList = new List<NewStrengthItem>();

	Config.NewStrengthen cacheChooseingCfg;

	void Start()
	{
		EventManager.instance.AddEventListener(EventManager.instance, "EQUIP_PART_STRENGTH_CHOOSE", onChooseEquipPart, false, false);
		EventManager.instance.AddEventListener(EventManager.instance, "EQUIP_PART_STRENGTH_RESULT", onGetStrengthResult, false, false);
		EventManager.instance.AddEventListener(EventManager.instance, "EQUIP_ON", OnEquipmentUpdate, false, false);
	}

	void OnDestroy()
	{
		EventManager.instance.RemoveEventListener(EventManager.instance, "EQUIP_PART_STRENGTH_CHOOSE", onChooseEquipPart);
		EventManager.instance.RemoveEventListener(EventManager.instance, "EQUIP_PART_STRENGTH_RESULT", onGetStrengthResult);
		EventManager.instance.RemoveEventListener(EventManager.instance, "EQUIP_ON", OnEquipmentUpdate);
	}

	void Update()
	{

	}

	void onGetStrengthResult(params object[] args)
	{
		PlayerStrenLocResp rsp = args[0] as PlayerStrenLocResp;
		
		if (rsp != null)
		{
			// res 1 plays success, and res 0 and 2 play failure; any other value plays no effect,
			// but the levels and preview still refresh.
			if (rsp.res == 0)
			{
				rightItem.PlayStrengthenSuccessAni(2);
			}
			else if (rsp.res == 1)
			{
				rightItem.PlayStrengthenSuccessAni(1);
			}
			else if (rsp.res == 2)
			{
				rightItem.PlayStrengthenSuccessAni(2);
			}
			equipItemList.ForEach(e =>
			                      {
				e.SetLevel();
			});
			
			// Only loc and lv are copied into the new info used for the preview.
			NetProtocol.StrenInfo info = new NetProtocol.StrenInfo();
			info.loc = rsp.loc;
			info.lv = rsp.lv;
			rightItem.UpdatePreview(info, rsp.loc);
		}
	}
	void OnEquipmentUpdate (params object[] args)
	{
		if(gameObject.activeInHierarchy == true)
		{
			InvGameItem item = args[0] as InvGameItem;
			NetProtocol.StrenInfo stren = new NetProtocol.StrenInfo();
			// The location is cast to byte for StrenInfo, and the level for that slot is read from
			// PlayerManager.
			stren.loc = (byte)(item.location);
			stren.lv = ManagerTemplate<PlayerManager>.instance.GetStrenInfoByLoc(stren.loc).lv;
			
			// loc is passed boxed as an int because onChooseEquipPart unboxes args[2] with (int);
			// a boxed byte there would throw InvalidCastException.
			onChooseEquipPart(item, stren, (int)stren.loc);
			// Rebuilds the list so its entries reflect the new equipment.
			OnEnable();
		}
	} 
	
	void onChooseEquipPart(params object[] args)
	{
		InvGameItem item = args[0] as InvGameItem;
		NetProtocol.StrenInfo info = args[1] as NetProtocol.StrenInfo;
		int loc = (int)args[2];

		rightItem.UpdatePreview(item, info, loc);
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		equipItem.SetActive(false);
		for (int i = 0; i < equipPartName.Count; i++)
		{
			StartCoroutine(YieldCreateEquipParts(i));
		}
	}
	
	
	IEnumerator YieldCreateEquipParts(int index)
	{
		// Waits index frames: entry 0 is set up at once inside StartCoroutine, and entry 9 after
		// nine frames.
		for (int count = 0; index > count; count ++)
		{
			yield return null;
		}
		GameObject go = null;
		NewStrengthItem strengthItem = null;
		
		// Entries are reused by index; a new clone takes the template's parent, scale and
		// position.
		if (index >= equipItemList.Count)
		{
			Vector3 tempPos = equipItem.transform.localPosition;
			go =  Instantiate(equipItem);
			strengthItem = go.GetComponent<NewStrengthItem>();
			
			go.transform.parent = equipItem.transform.parent;
			go.transform.localScale = equipItem.transform.localScale;
			go.transform.localPosition = tempPos;
			
			equipItemList.Add(strengthItem);
		}
		else
		{
			go = equipItemList[index].gameObject;
			strengthItem = equipItemList[index];
		}
		go.SetActive(true);
		strengthItem.cachedColumn = index + 1;
		strengthItem.SetInfo(equipPartName[index]);
	}
}
