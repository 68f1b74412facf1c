/*
 * Buy page of the sell hall. On start it builds category buttons from the auction config, and it
 * shows each auction reply as a page of reusable SellItem rows. It also relays page changes and
 * opens the search panel. A wait overlay hides the rows while a query is pending and hides itself
 * after 30 frames if no reply arrives.
 */
using UnityEngine;
using System.Collections;
using PrireLin.Managers;
using PureMVC.Patterns;
using Config;
using System.Collections.Generic;

public class SellPageBuy : UIViewBase, IViewDataUpdate {
	
	public GameObject navButton;
	public UITable tableGroup;
	public UIGrid gridItemList;
	public GameObject itemTemplate;
	public UIScrollView scrollView;
	
	public PageGroupView pageView;
	public GameObject notFoundTips;
	public UIButton btnSearch;
	
	private NetProtocol.AuctionInfoResp lastRespData;
	
	private List<SellItem> sellItemList = new List<SellItem>();

	private Dictionary<int, GameObject> subButtonDict = new Dictionary<int, GameObject>();
	
	
	private int waitCount = 0;
	
	public GameObject objWait;
	
	public bool UpdateData(params object[] args)
	{
		NetProtocol.AuctionInfoResp resp = args[0] as NetProtocol.AuctionInfoResp;
		lastRespData = resp;
		pageView.SetPageInfo(resp.page, resp.max_page);
		
		// Rows are pooled: all are hidden, the first n are filled and shown, and rows are cloned
		// only when a reply has more entries than exist; e.g. 8 rows and a 10-entry reply add two.
		foreach(SellItem sellItem in sellItemList)
			sellItem.gameObject.SetActive(false);
		
		for(int i = 0; i < resp.sale_info_list.Length; i++)
		{
			NetProtocol.AuctionItemInfo info = resp.sale_info_list[i];
			
			SellItem newItem = null;
			if (sellItemList.Count <= i)
			{
				GameObject item = NGUITools.AddChild(itemTemplate.gameObject.transform.parent.gameObject, itemTemplate);
				newItem = item.GetComponent<SellItem>();
				sellItemList.Add(newItem);
			}
			else
			{
				newItem = sellItemList[i];
			}
			
			newItem.SetData(info);
			newItem.gameObject.SetActive(true);
		}
		
		this.gridItemList.Reposition();
		
		this.scrollView.ResetPosition();
		
		// The table is repositioned one frame later through the coroutine.
		StartCoroutine(YieldTable());

		return true;
	} 

	private IEnumerator YieldTable() {
		yield return null;
		if(tableGroup) {
			tableGroup.Reposition();
		}
	}	
	
	void Awake() {
	}

	void Start() 
	{
		Pool.GetComponent<UIEventListener>(btnSearch).onClick = this.OnClickedSearchButton;
		
		pageView.AddChangeCallback(OnClickPageChange);
		this.InitNavigationButtonList();
	}

	void Update () {
		if(this.objWait.activeInHierarchy == true)
		{
			// Counts frames while the overlay is visible and hides it on the 30th; ShowWaitView
			// resets the count.
			if (++this.waitCount == 30)
			{
				this.waitCount = 0;
				this.ShowWaitView(false);
			}
		}
	}
	
	/**
	 * isShow:true显示 false隐藏
	 * */
	public void ShowWaitView(bool isShow=true)
	{
		this.waitCount = 0;
		this.objWait.SetActive(isShow);
		
		if (isShow)
		{
			this.notFoundTips.SetActive(false);
			foreach(SellItem sellItem in sellItemList)
				sellItem.gameObject.SetActive(false);
		}
		
		// On hide, the not-found tip appears only when the last reply had no entries.
		if (!isShow && this.lastRespData != null)
		{
			this.notFoundTips.SetActive(this.lastRespData.sale_info_list.Length == 0);
		}
	}
	
	void OnClickedSearchButton(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.SELL_BUY_SEARCH_PANEL, false, string.Empty, 0, null, 100, false);
	}
	
	void OnClickPageChange()
	{
		Facade.Instance.SendNotification("GET_AUCTION_INFO_BY_PAGE", pageView.CurPage);
	}
	
	private void InitNavigationButtonList()
	{
		this.navButton.gameObject.SetActive(false);
		List<CfgAuction> navList = ManagerTemplate<SellManager>.instance.sellConfigData.data;
		
		foreach(CfgAuction nav in navList)
		{
			// Configs sharing a typeNo share one category button: the first builds it, and later
			// ones only add a sub button to it.
			if (!subButtonDict.ContainsKey(nav.typeNo))
			{
				GameObject item = NGUITools.AddChild(this.navButton.gameObject.transform.parent.gameObject, this.navButton);
				item.GetComponent<SellNavItem>().SetData(nav);
				item.gameObject.SetActive(true);
				subButtonDict.Add(nav.typeNo, item);
			}
			else
			{
				subButtonDict[nav.typeNo].GetComponent<SellNavItem>().UpdateSubButton(nav);
			}
		}
		
		this.navButton.SetActive(false);
	}
}
