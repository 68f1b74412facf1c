/*
 * Shows a paged list of mall goods taken from the mall data under id 8, with left and right
 * buttons that step through the pages. _Init requests the page info and wires the buttons, and
 * UpdatePanelInfo redraws from page 1. Each redraw rebuilds the scroll view, then hands the page
 * to mallPageNav, whose callback turns the arrow buttons back on.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class ClashMallShopView : Panel 
{
	public PoolViewItem pageScrollView;
	public MallPageNav mallPageNav;
	public ClonePrefab bindCoinCP;
	public UIButton left,right;
	public UIButton btnRefresh;
	public UILabel txtCost;
	public Transform panelTransform;
	public UILabel emptyLabel;

	private int itemCount;

	private Dictionary<int, int> buttonDict;
	private Dictionary<int,int> buttonIndexDict;
	private Dictionary<int, Action<int, Action<int>>> updatePanelActionDict;
	private Dictionary<int, Action> changePanelActionDict;

	private CurrencyOption currencyView{
		get{
			return bindCoinCP.GetObject<CurrencyOption>(true);
		}
	}

	protected override void _Init ()
	{
		Facade.Instance.SendNotification (MallCommand.NAME, 8,"mall_page_info_req");
		
		UpdateCurrency();

		// Each arrow changes CurrentPage before redrawing, so the redraw reads the new page.
		Pool.GetComponent<UIEventListener>(left).onClick = delegate {
			mallPageNav.CurrentPage--;
			OnUpdatePanelInfo(mallPageNav.CurrentPage);
		};
		Pool.GetComponent<UIEventListener>(right).onClick = delegate {
			mallPageNav.CurrentPage++;
			OnUpdatePanelInfo(mallPageNav.CurrentPage );
		};
		Pool.GetComponent<UIEventListener>(btnRefresh).onClick = delegate {
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Arena/ArenaPanel", true);
		};

	}

	private void CommonMallUpdate(int page, Action<int> onComplete)
	{
		// -1 marks the first load and is mapped to page 1.
		if(page == -1)page = 1;
		pageScrollView.Init();
		NetProtocol.MallShoplistResp resp = MallManager.instance.GetData(8);
		// itemCount is the total number of goods, used later for the page count, not the number
		// shown on this page.
		itemCount = resp.list.Length;
		List<NetProtocol.MallShopInfo> result = MallManager.instance.GetPageData<NetProtocol.MallShopInfo>(page, resp.list);
		result.ForEach(delegate(NetProtocol.MallShopInfo obj) {
			var item = pageScrollView.Add<MallShopItem>();
			item.SetClashMallInfo(obj,1);
		});
		pageScrollView.Reposition(false);

		// A null onComplete becomes a no-op, so the call below never throws.
		Action<int> callback = onComplete ?? delegate{};
		callback(page);
	}

	private void OnUpdatePanelInfo(int page, bool isFirst=false)
	{
		emptyLabel.gameObject.SetActive(false);

		// Both arrows stay disabled while the page is rebuilt. Only UpdateNavButton, run through
		// mallPageNav's callback, turns them back on.
		left.isEnabled = false;
		right.isEnabled = false;
		page = isFirst?-1:page;
		CommonMallUpdate(page, delegate(int currentPage) {
			mallPageNav.Init(currentPage, MallManager.instance.GetPageCount(itemCount), 1, delegate{
				UpdateNavButton();
			});


			emptyLabel.gameObject.SetActive(pageScrollView.ItemCount == 0);
			pageScrollView.ForEach<MallShopItem>(delegate(MallShopItem obj) {
				obj.Active();
			});
		});
	}

	private void UpdateNavButton()
	{
		left.isEnabled = mallPageNav.CurrentPage > 1;
		// Right is enabled while CurrentPage is below MaxPage: with MaxPage 3, page 2 allows it
		// and page 3 does not.
		right.isEnabled = mallPageNav.CurrentPage <= mallPageNav.MaxPage - 1;
	}



	internal void UpdateCurrency()
	{
	}

	private void MallChangePanel()
	{
		left.gameObject.SetActive(true);
		right.gameObject.SetActive(true);
		mallPageNav.gameObject.SetActive(true);
		panelTransform.localPosition = new Vector3(0,0,0);
		OnUpdatePanelInfo(1, true);
	}

	internal void UpdatePanelInfo(int p)
	{
			MallChangePanel();
	}
}
