/*
 * Turns sell-hall UI notifications (category button, sub button, paging, sorting, search, purchase
 * result) into auction-info requests to the server, and hands the server's reply to the sell hall
 * panel. Every request goes through OnGetAuctionInfo, which stores each parameter in the
 * last-query fields. Paging, sorting and the refresh after a purchase can then resend the same
 * query with one value changed. Each handler shows the panel's wait view after sending, and the
 * completed-reply handler hides it.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using NetProtocol;

public class SellHallMediator : Mediator {

	public static string NAME = "SellHallMediator";  
	
	private SellHallView _UI;
	
	public SellHallMediator( object data ) : base (NAME)
	{	
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> lst = new List<string>();
		lst.Add ("GET_AUCTION_INFO_COMP");		// 获得拍卖信息
		lst.Add ("GET_AUCTION_INFO_BY_NAV_BTN");// 分类按钮被点击
		lst.Add ("GET_AUCTION_INFO_BY_PAGE");	// 点击上一页，下一页
		lst.Add ("GET_AUCTION_INFO_BY_SUB_BTN");// 子按钮被点击
		lst.Add ("GET_AUCTION_INFO_BY_SORT");	// 排序
		lst.Add ("GET_AUCTION_INFO_BY_SEARCH");	// 搜索
		lst.Add ("AUCTION_SHOW_BUY_RESULT");	// 购买物品得到的结果
		
		return lst;
	}
	
	public override void HandleNotification( INotification notification )
	{
		switch ( notification.Name )
		{
			case "AUCTION_SHOW_BUY_RESULT":
				// Resends the stored query at the current page so the list reflects the purchase.
				this.OnBuyAuctionRefreshList((NetProtocol.AuctionBuyResp)notification.Body);
				break;
			case "GET_AUCTION_INFO_COMP":		// 得到拍卖信息请求完毕
				this.OnGetAuctionInfoComp((NetProtocol.AuctionInfoResp)notification.Body);
			break;
			
			case "GET_AUCTION_INFO_BY_SUB_BTN":
				this.OnGetAuctionInfoByClickSubBtn((SellSubItem)notification.Body);	// 子按钮被点击
			break;

			case "GET_AUCTION_INFO_BY_NAV_BTN":
				this.OnGetAuctionInfoByClickedNavBtn((Config.CfgAuction)notification.Body);
			break;
			
			case "GET_AUCTION_INFO_BY_PAGE":
				this.OnGetAuctionInfoByPage((int)notification.Body);			// 点击向前，或向后按钮被按下
			break;
			case "GET_AUCTION_INFO_BY_SORT":
				this.OnGetAuctionInfoBySort((SellTitleItem)notification.Body);	// 排序
				break;
			case "GET_AUCTION_INFO_BY_SEARCH":
				this.OnGetAuctionInfoBySearch(notification.Body);				// 搜索
				break;
		}	
	}
	
	private void OnBuyAuctionRefreshList(NetProtocol.AuctionBuyResp resp)
	{
		this.OnGetAuctionInfo(this.curCfgData, this.lastSubType, this.curPage, 
		this.lastSortWay, this.lastSortType, this.lastRequestType, this.lastGoodName, this.lastColorList);
	}
	
	/**
	 * 搜索
	 * */
	private void OnGetAuctionInfoBySearch(object body)
	{
		SellTitleItem.CleanTitleSortView();

		// The search panel sends the item name first, then one entry per colour toggle, with "-1"
		// for an unchecked toggle.
		List<string> searchParams = body as List<string>;
		List<byte> colorList = new List<byte>();
		{
			for(int i = 1; i < searchParams.Count; i++)
			{
				if (searchParams[i] != "-1")
				{
					// Checked entries are parsed and shifted down by one; e.g. "3" is sent as
					// colour 2.
					colorList.Add((byte)(byte.Parse(searchParams[i])-1));	
				}
			}
		}
		
		// Request type 1 marks a search, so OnGetAuctionInfo sends category and subtype 0 together
		// with the colour list, starting from page 1.
		this.OnGetAuctionInfo(this.curCfgData, 0, 1, 0, 0, 1, searchParams[0], colorList);
		
		this.SellHallPanel.ShowWaitView(true);
	}
	
	private SellHallView SellHallPanel
	{
		get{
			return ManagerTemplate<UIManager>.instance.getPanel(ResConfig.SELL_HALL_PANEL) as SellHallView;
		}
	}
	
	/**
	 * 排序
	 * */
	private void OnGetAuctionInfoBySort(SellTitleItem item)
	{
		// Sorting resends only once a query has been made; the wait view is shown either way.
		if (this.curCfgData != null)
		{
			// A new sort order restarts from the first page.
			this.curPage = 1;
			
			this.OnGetAuctionInfo(this.curCfgData, this.lastSubType, this.curPage, item.SortWay, item.SortType, 
			this.lastRequestType, this.lastGoodName, this.lastColorList);
		}
		
		this.SellHallPanel.ShowWaitView(true);
	}
	
	/**
	 * 点击向前按钮，或向后按钮被按下
	 * */
	private void OnGetAuctionInfoByPage(int page)
	{
		// Paging likewise needs a stored query and keeps every other stored parameter.
		if (this.curCfgData != null)
		{
			this.OnGetAuctionInfo(this.curCfgData, this.lastSubType, page, this.lastSortWay, this.lastSortType, 
			this.lastRequestType, this.lastGoodName, this.lastColorList);
		}
		
		this.SellHallPanel.ShowWaitView(true);
	}
	
	/**
	 * 子按钮被点击
	 * */
	private void OnGetAuctionInfoByClickSubBtn(SellSubItem subItem)
	{
		SellTitleItem.CleanTitleSortView();
		
		if (this.lastClickedSubBtn != subItem)
			this.ResetLastClickedSubButton();

		this.lastClickedSubBtn = subItem;
		
		// A sub button queries its own config and subtype from page 1, clearing sort, search name
		// and colours.
		this.OnGetAuctionInfo(subItem.curCfgData, subItem.curCfgData.subType, 1, 0 ,0, 0, string.Empty, null);
		
		this.SellHallPanel.ShowWaitView(true);
	}
	
	/**
	 * 分类按钮被点击
	 * */
	private void OnGetAuctionInfoByClickedNavBtn(Config.CfgAuction cfgData)
	{
		SellTitleItem.CleanTitleSortView();
		
		this.ResetLastClickedSubButton();
		this.lastClickedSubBtn = null;
		
		// A category button queries subtype 0 with sort way 1 from page 1.
		this.OnGetAuctionInfo(cfgData, 0, 1, 1 ,0, 0, string.Empty, null);
		
		this.SellHallPanel.ShowWaitView(true);
	}
	
	private void ResetLastClickedSubButton()
	{
		if (this.lastClickedSubBtn != null)
		{
		}
	}
	
	/// <summary>
	/// Parameters of the last query sent, reused by the page, sort and purchase-refresh handlers.
	/// </summary>
	private SellSubItem lastClickedSubBtn;
	private Config.CfgAuction curCfgData;
	private int curPage = 0;
	private int lastRequestType = 0;
	private int lastSortWay = 0;
	private int lastSortType = 0;
	private int lastSubType = 0;
	private string lastGoodName = string.Empty;
	private List<byte> lastColorList = null;
	/**
	 * cfgData：分类ID
	 * type：请求的子类型。为空，则不限制子类型
	 * page：获取第几页
	 * sortWay：排序方式
	 * sortType：排序类型
	 * */
	private void OnGetAuctionInfo(Config.CfgAuction cfgData, int subType, int page = 1, int sortWay = 0, int sortType = 0,
		int requestType = 0, string goodName = "", List<byte> colorList = null)
	{
		this.curCfgData = cfgData;
		this.curPage = page;
		this.lastRequestType = requestType;
		this.lastSortType = sortType;
		this.lastSortWay = sortWay;
		this.lastColorList = colorList;
		this.lastGoodName = goodName;
		this.lastSubType = subType;
		
		NetProtocol.GetAuctionInfoReq req = new NetProtocol.GetAuctionInfoReq();
		// For any request type other than 0 the category and subtype go out as 0, and only type 0
		// reads curCfgData. The colour array is filled only for type 1, so a type-1 call needs a
		// non-null colour list; other types send an empty array.
		req.type = requestType != 0 ? (short)0 : (short)this.curCfgData.type;
		req.sub_type = requestType != 0 ? (short)0 : (short)subType;
		req.sort_way = (byte)sortWay;
		req.sort_type = (byte)sortType;
		req.request_type = (byte)requestType;
		req.color = requestType != 1 ? new byte[0] : this.lastColorList.ToArray();
		req.goods_name = goodName;
		req.page = (short)page;

		PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GET_AUCTION_INFO_REQ, req);
	}
	
	private void OnGetAuctionInfoComp(NetProtocol.AuctionInfoResp auctionInfoResp)
	{
		// The panel is looked up on each reply and the reply is dropped if the panel is not open.
		SellHallView sellHallPanel = ManagerTemplate<UIManager>.instance.getPanel(ResConfig.SELL_HALL_PANEL) as SellHallView;
		if (sellHallPanel != null)
		{
			// The reply is forwarded to the panel's SellPageBuy part before the wait view is
			// hidden.
			sellHallPanel.UpdatePart<SellPageBuy>(new object[]{auctionInfoResp});
			sellHallPanel.ShowWaitView(false);
		}
	}
	
	public override void OnRegister()
	{
	}
	
	public override void OnRemove()
	{
	}	
}
