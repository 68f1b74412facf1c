/*
 * Shows an NPC shop's items as a two-column grid of ShopBT buttons and buys the selected one.
 * setShopType destroys the old buttons, looks up the shop table and creates one positioned button
 * per entry; Start opens shop 1010. ClickBT records the item number, its template and its button.
 * BuyBT then checks that selection, backpack space and coin, plays a fly animation and sends a buy
 * request carrying the item and shop ids.
 */
using UnityEngine;
using PrireLin.Managers;
using PrireLin;
using Config;
using NetProtocol;
using System.Collections.Generic;
using PureMVC.Patterns;

public class NpcQuickShopPage :  UIViewBase 
{
	public GameObject tempShopBT;
	public BGTemplate ShopUI;
	private int curPanelUIID;
	private List<ShopBT> ShopBTList = new List<ShopBT>();
	public UIScrollView nDraggablePanel;
	private NpcShopTemplate mNpcShopTemplate;
	public GameObject tempTweenPos;
	private ShopBT mCurShopBT;
	/// <summary>
	/// Replaces an existing entry; id must be below the list count or the indexer throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void addShopBT (int id, ShopBT sbt)
	{
		ShopBTList[id] = sbt;
	} 
	
	/// <summary>
	/// -1 means no selection; clear() resets it whenever the shop changes.
	/// </summary>
	private int mCurSetNum = -1;
	private string[] mShopName = new string[0];
	
	void Start()
	{
		mNpcShopTemplate = null;
		mCurShopBT = null;
		updateData(1010);
	}
	
	public void BuyBT()
	{
		if(mCurSetNum == -1)
		{
			TipsManager.ShowTip("请选择需要购买的物品");
			return;
		}
		
		if(ManagerTemplate<ItemManager>.instance.isBackpackFull())
		{
			TipsManager.ShowTip("背包满了");
			return;
		}
		
		// The coin check only runs when a template is selected, comparing the player's coin
		// against the sale currency count.
		if(mNpcShopTemplate != null)
		{
			if(PlayerManager.me.coin < mNpcShopTemplate.saleCurrency.count)
			{
				TipsManager.ShowTip("金币不够");
				return;
			}
			
		}
		
		/*************物品飞动动画***********************/
		FlyItem fi = ManagerTemplate<UIManager>.instance.createFlyItem();
		// mCurShopBT is set together with mCurSetNum in ClickBT, so a selection that passed the
		// first check has a button to animate from.
		fi.SetInfo(mCurShopBT.ItemMap.gameObject, 
		           ManagerTemplate<UIManager>.instance.MainMenuUI.playerInfoMenuGroup.GetPos, 
			mCurShopBT.mItemName, 
			mCurShopBT.mItemColor,
			tempTweenPos, 
			true,null);
		
		BuyGoodsReq req = new BuyGoodsReq();
		req.shop_item_id = mCurSetNum;
		req.shop_id = curPanelUIID;
		Facade.Instance.SendNotification(ShopCommand.NAME, req, "SHOP_BUY_ITEM");
	}
	
	private void CreateClone()
	{
		GameObject obj = Instantiate(tempTweenPos) as GameObject;
		obj.transform.parent = tempTweenPos.transform.parent;
		obj.transform.localScale = tempTweenPos.transform.localScale;
		
		// The clone starts at the selected button's world position; the tween target is the
		// backpack button converted into the clone parent's local space, so from and to share one
		// space.
		obj.transform.position = mCurShopBT.gameObject.transform.position;
		
		TweenPosition tp = obj.GetComponent<TweenPosition>();
		tp.from = obj.transform.localPosition;
		
		tp.to = tempTweenPos.transform.parent.InverseTransformPoint(ManagerTemplate<UIManager>.instance.MainMenuUI.subMenuGroup.btnBackpack.transform.position);
		
		UISprite sp = obj.GetComponent<UISprite>();
		sp.spriteName = mCurShopBT.ItemMap.spriteName;
		obj.SetActive(true);
	}
	
	public void CloseBT()
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Npc/ShopPanel", true);
	}
	
	public void ClickBT(int num, NpcShopTemplate np, ShopBT sb)
	{
		mNpcShopTemplate = np;
		mCurSetNum = num;
		mCurShopBT = sb;
	}
	
	public void updateData(int evenId)
	{
		setShopType(evenId);
	}
	
	private void clear()
	{
		for (int i = 0; i < ShopBTList.Count; i++ )
		{
			// Destroys every button before the list is cleared, so no destroyed objects stay
			// referenced.
			Destroy(ShopBTList[i].gameObject);
		}
		
		ShopBTList.Clear();
		
		mCurSetNum = -1;
	}
	
	public void setShopType(int id)
	{
		clear();
		curPanelUIID = id;
		
		NpcShopTbl shopTbl = ShopManager.instance.getShopTbl(id);
		
		// With no table the panel stays empty, but curPanelUIID already holds the new id.
		if(shopTbl == null)
		{
			return;
		}
		
		for(int j = 0; j < shopTbl.data.Count; j++)
		{
			Vector3 pos = tempShopBT.transform.localPosition;
			// Two columns 306 apart, with rows 118 lower each: entry 3 sits at +306, −118 from the
			// template, and entry 4 at 0, −236.
			pos.x += (j % 2) * 306;
			pos.y -= (j / 2) * 118;
			
			NpcShopTemplate shop = shopTbl.data[j];
			
			ShopBT shopBT = null;
			GameObject go = null;
			if(ShopBTList.Count > j)
			{
				shopBT =  ShopBTList[j];
				go = shopBT.gameObject;
			}
			else
			{
				go = Instantiate(tempShopBT) as GameObject;
				shopBT = go.GetComponent<ShopBT>();
				ShopBTList.Add(shopBT);
			}
			
			go.SetActive(true);
			
			go.transform.parent = tempShopBT.transform.parent;
			go.transform.localScale =  tempShopBT.transform.localScale;
			go.transform.localPosition = pos;
			
			shopBT.setBackMap(shop);
		}
		
		// Scrolls the view back to its start after the content has changed.
		nDraggablePanel.ResetPosition();
	}
}
