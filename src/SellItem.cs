/*
 * One row in the auction list. SetData fills the labels and an item slot from a server auction
 * entry, and the buy button opens a tooltip with a single buy option and comparisons against
 * matching equipped items. Choosing buy checks the unit price against the player's gold and opens
 * the charge panel when it falls short. Otherwise it sends a buy request and asks the auction
 * manager to reload its current page.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PureMVC.Patterns;
using PrireLin.Managers;
public class SellItem : MonoBehaviour {

	public GameObject itemContainer;		// 装备容器
	public UILabel txtItemName;
	public UILabel txtPrice;
	public UILabel txtSeller;
	public UILabel txtLV;
	public UISprite spIcon;							// 装备图标
	public UIButton btnBuy;			// 购买按钮
	
	private AuctionItemInfo curInfo;
	
	private CommonItemSlot itemSlot;
	
	void Start() 
	{
		Pool.GetComponent<UIEventListener>(btnBuy).onClick = OnClickedBuy;
	}

	void OnClickedBuy(GameObject go)
	{
		// Nothing is shown until SetData has stored an entry.
		if (curInfo == null)return;
		
		InvGameItem item = new InvGameItem(ClientGoodsInfo.fromGoodsInfoList(curInfo.info));
		NewNormalTips ntip = ManagerTemplate<UIManager>.instance.CreateTips() as NewNormalTips;
		ntip.CreateBtList(new string[]{"购   买"},new string[]{"gm"},clickbt);
		
		List<InvGameItem> list = ManagerTemplate<ItemManager>.instance.HasEquip(item);
		
		// One matching equipped item gives a single comparison; two give right-hand and then
		// left-hand comparisons.
		if (list.Count == 1)
		{
			InvGameItem cItem = list[0] as InvGameItem;
			ntip.AddCompare(cItem,"佩戴后属性");
		}
		else if (list.Count == 2)
		{
			InvGameItem cItem0 = list[0] as InvGameItem;
			InvGameItem cItem1 = list[1] as InvGameItem;

			ntip.AddCompare(cItem0,"对比右手");
			ntip.AddCompare(cItem1,"对比左手");
		}
		
		ntip.ShowTips(item,(List<InvGameItem>)null);

	}
	
	private void clickbt(string key, NewNormalTips nnt)
	{
		// "gm" is the key given to the single buy button when the tooltip was built.
		if(key == "gm"){
			ManagerTemplate<UIManager>.instance.CloseTips();
			
			if (curInfo != null)
			{
				int curPrice = curInfo.unit_price;
				// Buying needs gold at least equal to the unit price; e.g. a price of 500 with 499
				// gold shows tip 2321, opens the charge panel with the sell hall panel's name, and
				// stops there.
				if (curPrice > ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(ConfigGroup.PLAYER_CURRENCY_GOLD))
				{			
					string strStone = "gold_origin";
					string stoneStr = OTManager.instance.GetOT(strStone);
			
					TipsManager.ShowTip(2321, stoneStr);
					
					CloseParam param = new CloseParam();
					param.name = ResConfig.SELL_HALL_PANEL;
					
					JumpChargePanel.Show(param);
					
					return;
				}
				
				AuctionBuyReq req = new AuctionBuyReq();
				req.auction_item_id = curInfo.auction_item_id;
				
				Facade.Instance.SendNotification(AuctionCommand.NAME, req, "AUCTION_BUY_REQ");
				
				// 重新刷新列表
				ManagerTemplate<AuctionManager>.instance.GotoAuction(ManagerTemplate<AuctionManager>.instance.PageInfoCurrent, ManagerTemplate<AuctionManager>.instance.PageInfoType, ManagerTemplate<AuctionManager>.instance.PageInfoPram);
			}
		}
	}
	
	public void SetData(NetProtocol.AuctionItemInfo info)
	{
		curInfo = info;
		
		// show_column1 is parsed as the goods config id and must be a numeric string; columns 2 to
		// 4 are shown as given text.
		Config.Goodscfg goodCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(long.Parse(info.show_column1));
		// The item slot is created once per row and reused on later SetData calls.
		if (this.itemSlot == null)
		{
			this.itemSlot = (CommonItemSlot)ManagerTemplate<UIManager>.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, itemContainer.gameObject, string.Empty);
			this.itemSlot.border.gameObject.SetActive(true);
			this.itemSlot.transform.localScale = new Vector3(0.8f, 0.8f, 0f);
		}
		
		
		InvGameItem invItem = new InvGameItem(ClientGoodsInfo.fromGoodsInfoList(info.info));
		
		this.txtItemName.text = goodCfg.goodsName;
		this.txtSeller.text = info.show_column2;
		this.txtLV.text = info.show_column3;
		this.txtPrice.text = info.show_column4;

		this.itemSlot.UpdateEquipCompare();
		this.itemSlot.icoNewAdd.SetActive(false);
		this.itemSlot.UpdateCommonItemSlot(invItem, true, CommonItemSlot.ShowLevelType.strength);
	}
}
