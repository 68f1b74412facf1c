/*
 * Drives one row of the fruit-attribute list. SetInfo takes one attribute limit and reads the
 * player's current count for it from PlayerManager's fruit response, matching each entry by its
 * IntPropertyUpdateType name. It then finds the fruit goods for that attribute, totals how many
 * the backpack holds, and updates the item slot, labels, slider, foreground and add button. The
 * first call sets the slider at once; later calls queue OnSliderMoveTo through DelayCallManager to
 * animate it, and OnDisable removes that pending call. The add button uses as many held fruits as
 * are still needed.
 */
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using UnityEngine;
using NetProtocol;
using Config;
public class RoleFruitItem : MonoBehaviour {

	/// <summary>
	/// Marks that no matching fruit is in the backpack, which makes the add button do nothing.
	/// </summary>
	private const long defaultGoodsid = -1;

	public CommonItemSlot slot;
	public UISprite barBackgroundImg;
	public UILabel attr_Desc;
	public UILabel attr_value;
	public UISlider slider;
	public GameObject foreground;
	public UISprite waterLine;
	public UIButton addButton;
	private long sendID;
	private long goodsid= defaultGoodsid;
	private PlayerChangeInt64[] tmpAttrs;
	public GameObject addEffect, progressEffect;
	/// <summary>
	/// Read by RoleFruitView, which shows progressEffect only while this is true and the row's
	/// waterLine is visible.
	/// </summary>
	bool _shouldShowEffect = false;
	
	public bool shouldShowEffect
	{
		get
		{
			return _shouldShowEffect;
		}
		private set
		{
			_shouldShowEffect = value;
		}
	}


	bool _firstInit=true;
	void Start ()
	{
		Pool.GetComponent<UIEventListener>(addButton).onClick = OnClickbtnAddFruit;
	}
	
	private List<InvGameItem> list = new List<InvGameItem>();
	private int _needAddFruitCount=0;
	private int _haveFruitCount=0;
	private int _lastFruitCount=0;
	public void SetInfo(Config.AttrNum attrNum, bool isGrid)
	{
		// 属性走秒，显示属性值，属性满了， 显示灰色背景
		int fruitCount = 0;
		
		tmpAttrs = ManagerTemplate<PlayerManager>.instance.fruitAttrsResp.attrs;
		
		// Each entry's index is cast to the property enum, and the enum name is compared with the
		// config's attribute string. If nothing matches, the count stays 0.
		for (int i = 0; i < tmpAttrs.Length; i++) 
		{
			PlayerChangeInt64 attr = tmpAttrs[i];
			
			PlayerProperty.IntPropertyUpdateType propertyUpdateType = (PlayerProperty.IntPropertyUpdateType)attr.index;
			string fruitName = propertyUpdateType.ToString();
			
			if (fruitName == attrNum.attr) 
			{
				fruitCount = (int) attr.data;
				break;
			}
		}
		
		Config.FruitAttr fruitAttr = ManagerTemplate<PlayerManager>.instance.fruitGoodsTbl.data.Find((fruitCfg) =>
                                                                               {return (fruitCfg.attr == attrNum.attr);});
		if (fruitAttr == null) 
		{
			Debug.LogError("果实对应的属性物品表配置错误" + attrNum.attr);
		}
		else
		{
			this.sendID = fruitAttr.goodsId;

			//背包中果实的id
			InvGameItem fruit = ManagerTemplate<ItemManager>.instance.BackpackList.Find( (e) => { return (e.miteminfo.goods_id == fruitAttr.goodsId); } );
			// Keeps the instance id of the first backpack stack of this fruit. The goods id goes
			// in sendID for the use request.
			goodsid = fruit == null ? defaultGoodsid : fruit.miteminfo.id;
			

			//背包中的数量
			int ownNum =0;
		    list =  ManagerTemplate<ItemManager>.instance.GetItemlistByType(ConfigGroup.GOODS_TYPE_FRUIT);
			// Adds up totals across every fruit stack with this goods id, since the fruit may sit
			// in more than one stack.
			for (int i = 0; i<list.Count; i++) {
				if(fruitAttr.goodsId == list[i].miteminfo.goods_id){
					ownNum+=list[i].miteminfo.total;
					
				}
			}
			
			slot.isShowCountOne = true;
			slot.UpdateSlotWithNum(fruitAttr.goodsId, Vector3.zero, ownNum,null, true);
			if (isGrid) 
			{
			   // A larger stock gives a smaller name: a stock of 5 gives "999999994" and a stock
			   // of 0 gives "999999999". Sorting by name therefore lists rows with more fruit
			   // first.
			   this.gameObject.name = (999999999-ownNum).ToString();
			}
			

			//获得属性描述
			attr_Desc.text = fruitAttr.desc +" : ";
			attr_value.text = fruitCount + "/" + attrNum.num;
			

			Vector3 pos = attr_value.transform.localPosition;
			// Moves the value label to start at the description label's width, right after its
			// text.
			pos.x = attr_Desc.width;
			attr_value.transform.localPosition = pos;

			// 属性条
			if(_firstInit)
			{
				// Fill is current count over the cap, so 3 of 10 gives 0.3.
				slider.value = (float)fruitCount/(float)attrNum.num;
				_lastFruitCount=fruitCount;
				_firstInit=false;
			}
			else
			{
				ArrayList  para = new ArrayList();
				para.Add(fruitCount);
				para.Add(attrNum.num);
				para.Add(ownNum);
				// The delay is 0.8 divided by the current frame time, cast to int. At a frame time
				// of 0.02 that is 40.
				DelayCallManager.Instance().AddDelay(	 OnSliderMoveTo, para, 
				                                 (int) (0.8f/Time.deltaTime), true, false, true);
			}

			foreground.SetActive(fruitCount == 0 ? false : true);
			shouldShowEffect = (fruitCount==0)? false : true;
			// The add button shows only when the player holds at least one fruit and the attribute
			// is below its cap.
			addButton.gameObject.SetActive(ownNum == 0 || fruitCount >= attrNum.num ? false : true );
			
			this._haveFruitCount = ownNum;
			this._needAddFruitCount = attrNum.num - fruitCount;
		}
		// This runs even when the fruit config was not found, so the effect follows the count
		// alone.
		progressEffect.SetActive( fruitCount > 0 );
	}
	
	private void OnDisable()
	{
		addEffect.SetActive(false);
		DelayCallManager.Instance().RemoveDelay(	 OnSliderMoveTo);
	}
	
	void OnSliderMoveTo(object msgArg)
	{
		ArrayList para = msgArg as ArrayList;
		int fruit = (int)para[0];
		int attrNum = (int)para[1];
		int ownNum = (int)para[2];

		// Does nothing when the count equals the one last applied, so repeated refreshes with no
		// change don't restart the animation.
		if(_lastFruitCount==fruit) return;

		// Only animates forward, or to any value when none are held. For example, with the slider
		// at 0.3 and a new count of 5 of 10, it moves to 0.5 over 0.5.
		if(slider.value<1.0f*fruit/attrNum || ownNum==0)
		{
			slider.MoveToByTime(1.0f*fruit/attrNum, true, 0.5f,true,null);
		}

		_lastFruitCount=fruit;
	}
	

	void OnClickbtnAddFruit(GameObject go)
	{
		if(goodsid != defaultGoodsid)
		{
			// Uses the smaller of what is still needed and what is held: needing 4 while holding
			// 10 uses 4, and needing 4 while holding 2 uses 2.
			int useNumber = _needAddFruitCount - _haveFruitCount <= 0 ? _needAddFruitCount : _haveFruitCount;
			ItemManager.UseItemByCfgId(this.sendID, useNumber); 
				
			// Turning the effect off before on means activation happens again even if it was
			// already active.
			addEffect.SetActive(false);
			addEffect.SetActive(true);
		}
	}
}
