/*
 * Shows one shop's goods as swipeable pages with page indicators, along with its refresh button
 * and cost and the player's currencies. SetInfo is the entry point: it stores the shop response,
 * looks up the shop config by shop_id, then sets up the texts, buttons, currencies and pages in
 * that order. respinfo and shopcfg are the state that the refresh, currency and click handlers
 * read, and those handlers do nothing useful until SetInfo has set them. While enabled, the view
 * listens for player attribute changes to redraw currency amounts and the refresh cost, and
 * scrolling keeps the indicator toggles on the centered page.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using NetProtocol;

using PrireLin.Managers;

public class ShopComInfoView : MonoBehaviour {

	public List<UISprite> nRefreshCurreySp = new List<UISprite>();
	public GameObject nRefrshObj;
	public PhalanxBoxAsyn pages;
	public UIScrollView scrollView;
	public GameObject nCurrencyObj;
	public UIGrid nParentObj;
	public ClonePrefab currencyCP;
	public UIButton recharge;
	public UIButton btnRefresh;
	public UILabel txtCost;
	public UILabel txtNextTimeRefresh;
	public Transform panelTransform;
	public UILabel emptyLabel;
	public UILabel nShopDestxt;
	public int numPerPage;
	public Color currencyColor;
	public int currencyFontSize;

	public PhalanxBox phalanxBoxIndexs;

	public UICenterOnChild centerOnChild;

	private int itemCount;

	private Dictionary<int, int> buttonDict;
	private Dictionary<int,int> buttonIndexDict;
	private Dictionary<int, Action<int, Action<int>>> updatePanelActionDict;
	private Dictionary<int, Action> changePanelActionDict;
	private List<MallShopItem> nMallItemList = new List<MallShopItem>();
	private List<CurrencyOption> CurrencyList = new List<CurrencyOption>();
	private List<GameObject> CurrencyObjList = new List<GameObject>();

	private NewShopInfo respinfo;
	private Config.CfgNewShop shopcfg;

	/// <summary>
	/// When true, the centered page is read even while pages are still building, so a content
	/// update keeps the indicators on the page in view.
	/// </summary>
	private bool _keepPageUpdate;

	private CurrencyOption currencyView{
		get{
			return currencyCP.GetObject<CurrencyOption>(true);
		}
	}


	/// <summary>
	/// Set by UpdateRefreshInfo when the refresh is free or some listed currency covers the cost.
	/// The refresh click reads it to choose between refreshing and the charge path.
	/// </summary>
	private bool isCanRefresh = false;
	void Start()
	{
		// Both momentum movement and stopping resync the page indicators with the centered page.
		scrollView.onMomentumMove = OnMoveFinised;
		scrollView.onStoppedMoving = OnMoveFinised;
	}

	void OnMoveFinised()
	{
		_UpdateIndexs();
	}

	/// <summary>
	/// The listener is added on enable and removed on disable, so a hidden view gets no attribute
	/// updates.
	/// </summary>
	void OnEnable() {
		ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_CHANGE_ATTRIBUTE_FOR_INT64_RESP, _OnPlayerInfoUpdate);
	}

	void OnDisable()
	{
		ProtocolManager.instance.RemoveProtocolListent (CommandCode.PLAYER_CHANGE_ATTRIBUTE_FOR_INT64_RESP, _OnPlayerInfoUpdate);
	}

	private void _OnPlayerInfoUpdate(params object[] args)
	{
		UpdateCurrency();
		UpdateRefreshInfo ();
	}

	private void _Init ()
	{
		Pool.GetComponent<UIEventListener>(btnRefresh).onClick = OnClickBtnRefresh;
		Pool.GetComponent<UIEventListener>(recharge).onClick = OnClickBtnRecharge;
	}

	private void OnClickBtnRefresh(GameObject go)
	{
		// Refreshes only when the last cost check passed, and plays the fade tween while the new
		// goods are requested.
		if(isCanRefresh && respinfo!=null)
		{
			MallManager.instance.RefreshAllComShopInfo(respinfo.shop_id);
			_StartTween();
		}
		else
		{
			if(shopcfg!=null)
			{
				// When the first refresh currency is donate or cross_fight_point, a tip is shown
				// and the charge panel is not opened.
				if( shopcfg.payRefreshCurrencys[0]=="donate" || shopcfg.payRefreshCurrencys[0]=="cross_fight_point" ){
					TipsManager.ShowTip("刷新所需材料不足，无法刷新.");
					return;
				}
			}

			// Otherwise the charge panel opens, given this shop panel's prefab path and funEx 8
			// through a CloseParam.
			CloseParam param = new CloseParam();
			param.name = "UI/Prefab/Npc/ShopComPanel";
			param.funEx = "8";
			JumpChargePanel.Show (param);
		}
	}

	private void _StartTween()
	{
		this.scrollView.gameObject.GetComponent<TweenAlpha>().PlayForward();

		// Invoke finds _StopTween by its name string, so renaming that method breaks this call.
		// After one second, _StopTween puts alpha back to 1 and disables the tween.
		Invoke("_StopTween",1.0f );
	}
	private void _StopTween()
	{
		var tweener = this.scrollView.gameObject.GetComponent<TweenAlpha>();

		tweener.ResetToBeginning();

		tweener.value = 1;

		tweener.enabled = false;		
	}

	private void OnClickBtnRecharge(GameObject go)
	{
		CloseParam param = new CloseParam();
		param.name = "UI/Prefab/Npc/ShopComPanel";
		// Shop page values of 0 or less fall back to 1.
		param.funEx = ShopManager.instance.CurSelectShopPage<=0?"1":ShopManager.instance.CurSelectShopPage.ToString();

		Facade.Instance.SendNotification ("recharge_show_panel", param);
	}

	public void SetInfo(NewShopInfo resp,bool keepPage,bool isDzy=false)
	{
		if (resp != null) {
			_keepPageUpdate = keepPage;
			this.respinfo = resp;
			// shopcfg is null for a shop_id with no config. In that case the current shop page and
			// texts stay as they were, while the handlers, currencies and pages still run.
			shopcfg = MallManager.instance.GetAllShopInfoByID( respinfo.shop_id );
			if( shopcfg!=null ){
				ShopManager.instance.CurSelectShopPage = shopcfg.id;
				UpdateViewInfo();
			}
			// Runs on every SetInfo, but it assigns onClick rather than adding to it, so repeated
			// calls replace the same handlers.
			_Init ();
			UpdateCurrency ();
			MallChangePanel (isDzy);

		}
	}

	private void UpdateViewInfo()
	{
		if( shopcfg!=null ){

			nShopDestxt.text = shopcfg.desc;

			recharge.gameObject.SetActive( shopcfg.isRecharge==1 );
			// Refresh controls show only for refreshable shops that have at least one goods entry.
			btnRefresh.gameObject.SetActive( shopcfg.isRefresh==1 && respinfo.shop_goods_info.Length>0 );

			nRefrshObj.SetActive( shopcfg.isRefresh==1 && respinfo.shop_goods_info.Length>0 );
			txtNextTimeRefresh.gameObject.SetActive( nRefrshObj.activeSelf );

			if( shopcfg.isRefresh==1 && respinfo.shop_goods_info.Length>0 ){
				UpdateRefreshInfo();
			}
		}
	}

	public void UpdateRefreshInfo()
	{
		if( shopcfg!=null && respinfo!=null )
		{
			btnRefresh.isEnabled = true;

			txtNextTimeRefresh.gameObject.SetActive(false);
			foreach (UISprite sp in nRefreshCurreySp)
			{
				sp.gameObject.SetActive(false);
			}
			int cost = 0 ;
			isCanRefresh = false;
			// The price follows refresh_times through payPrice and sticks at the last entry. With
			// payPrice [0, 20, 50], refresh_times 1 costs 20 and refresh_times 5 costs 50; an
			// empty payPrice leaves the cost at 0.
			if( respinfo.refresh_times<shopcfg.payPrice.Count ){	
				cost = shopcfg.payPrice[(int)respinfo.refresh_times];
			}else{
				if(shopcfg.payPrice.Count>0)
					cost = shopcfg.payPrice[shopcfg.payPrice.Count-1];
				txtCost.gameObject.SetActive( false );
			}

			txtCost.gameObject.SetActive(true);
			// A cost of 0 counts as a free refresh, allowed without checking currencies. The label
			// is centered because no cost text is shown.
			if( cost==0 ){
				txtCost.gameObject.SetActive(false);
				isCanRefresh = true;
				btnRefresh.SetButtonLabel("免费刷新", true);
				btnRefresh.mLabel.transform.localPosition = new Vector3(0, btnRefresh.mLabel.transform.localPosition.y, 0);		
			}else{
				txtNextTimeRefresh.gameObject.SetActive(false);

				btnRefresh.SetButtonLabel("刷新", true);
				btnRefresh.mLabel.transform.localPosition = new Vector3(20, btnRefresh.mLabel.transform.localPosition.y, 0);		
				// numCost is how many paid refreshes remain under payMaxTimes. At 0 or below, the
				// button hides and the next-refresh text shows instead.
				int numCost = shopcfg.payMaxTimes-respinfo.refresh_times;
				if( numCost<=0 ){
					btnRefresh.gameObject.SetActive(false);
					txtNextTimeRefresh.gameObject.SetActive(true);
					txtCost.gameObject.SetActive(false);
				}else{
					Color cl = ColorConst.color7;
					int ik=0;
					// The first currency in config order that the player holds at least cost of
					// gets its icon shown and the colorC color. If none covers the cost, the first
					// currency's icon is shown in color7.
					for(int i=0;i<shopcfg.payRefreshCurrencys.Count;i++){
						if( cost<=ManagerTemplate<PlayerManager>.instance.GetPlayerMoney( shopcfg.payRefreshCurrencys[i] ) ){
							cl = ColorConst.colorC;
							ik = i;
							ShowPayIcon(i);
							isCanRefresh = true;
							break;
						}
					}
					if(!isCanRefresh){
						ShowPayIcon(0);
					}
					txtCost.gameObject.SetActive(true);
					txtCost.color = cl;
					txtCost.text = cost.ToString();
					btnRefresh.isEnabled = true;
					btnRefresh.gameObject.SetActive( shopcfg.isRefresh == 1 && respinfo.shop_goods_info.Length>0 );
				}

			}
		}
	}

	private void ShowPayIcon(int i){
		// Sprite indexes are fixed per currency, so nRefreshCurreySp needs at least eight entries
		// for the cross fight point icon; gold and pk honor share sprite 2.
		if(shopcfg.payRefreshCurrencys[i]==Config.ConfigGroup.PLAYER_CURRENCY_BIND_GOLD){
			nRefreshCurreySp[1].gameObject.SetActive(true);
		}else if(shopcfg.payRefreshCurrencys[i]==Config.ConfigGroup.PLAYER_CURRENCY_GOLD){
			nRefreshCurreySp[2].gameObject.SetActive(true);
		}else if(shopcfg.payRefreshCurrencys[i]==Config.ConfigGroup.PLAYER_CURRENCY_PK_HONOR){
			nRefreshCurreySp[2].gameObject.SetActive(true);
		}else if(shopcfg.payRefreshCurrencys[i]==Config.ConfigGroup.PLAYER_CURRENCY_DONATE){
			nRefreshCurreySp[6].gameObject.SetActive(true);
		}else if(shopcfg.payRefreshCurrencys[i]==Config.ConfigGroup.PLAYER_CURRENCY_CROSS_FIGHT_POINT){
			nRefreshCurreySp[7].gameObject.SetActive(true);
		}
	}

	private void CommonMallUpdate()
	{
		// The goods are copied into a new list, which is empty when no response is set, so the
		// page slices read a fixed snapshot.
		List<NetProtocol.NewShopGoodsInfo> respList;
		if( respinfo==null ){
			respList = new List<NetProtocol.NewShopGoodsInfo>();
		}else{
			respList = new List<NetProtocol.NewShopGoodsInfo>( respinfo.shop_goods_info);
		}

		// Pages are rounded up: 10 goods at 6 per page give 2 pages.
		int maxPage = Mathf.CeilToInt((float)respList.Count/(float)numPerPage);

		var resultList = respList;

		pages.Reset(1, maxPage, maxPage,0,1, _MakePageBuilder(resultList), _BuildFinishedHandler);
		// itemCount counts page entries, not goods, so the empty label shows only when pages holds
		// no entries.
		itemCount = pages.items.Count;

		_ResetIndexs();
	}

	private void _BuildFinishedHandler(){
		_FindNowCenterOn();
	}

	private Action<PhalanxBoxAsyn.PhlanxBoxContent> _MakePageBuilder(List<NetProtocol.NewShopGoodsInfo> resultList)
	{
		// Each page builder slices its own goods by page index: page 1 of 10 goods at 6 per page
		// takes GetRange(6, 4).
		return delegate(PhalanxBoxAsyn.PhlanxBoxContent content) {
			var result = resultList.GetRange(
				content.index*numPerPage, 
				Mathf.Min(resultList.Count-content.index*numPerPage, numPerPage));

			content.item.GetComponent<ShopComPageView>()
				.UpdateContent(result,1);
		};
	}

	private void _ResetIndexs(){
		// There is one indicator per page entry, rebuilt whenever the pages are rebuilt.
		phalanxBoxIndexs.Reset(1, pages.items.Count, pages.items.Count);
		_UpdateIndexs();
	}

	private void _UpdateIndexs(){
		// A -1 from _FindNowCenterOn, meaning no page is centered, is clamped to the first
		// indicator.
		int nowI = Mathf.Max(0, _FindNowCenterOn());
		for(int i=0; i<phalanxBoxIndexs.items.Count; ++i){
			if(i == nowI){
				phalanxBoxIndexs.items[i].GetComponent<UIToggle>().value = true;
			}else{
				phalanxBoxIndexs.items[i].GetComponent<UIToggle>().value = false;
			}
		}
	}

	private int _FindNowCenterOn(){
		// While pages are still building and the page is not being kept, the first page counts as
		// centered.
		if(!pages.buildingFinished && !_keepPageUpdate){
			return 0;
		}
		// Matches page entries against the object UICenterOnChild has centered, and returns -1 if
		// none match.
		return pages.items.FindIndex((PhalanxBoxAsyn.PhlanxBoxContent e)=>{
			return e.item.gameObject == centerOnChild.centeredObject;
		});
		
	}

	private void OnUpdatePanelInfo()
	{
		CommonMallUpdate();
		emptyLabel.gameObject.SetActive(itemCount == 0);
	}

	internal void UpdateCurrency()
	{
		if( shopcfg!=null )
		{
			NetProtocol.PlayerAllInfo playerInfo = PlayerManager.me;
			// The template is switched on while clones are made from it, so new entries start
			// active. It is switched off again at the end.
			nCurrencyObj.gameObject.SetActive(true);
			int lastIndex = 0;
			for(int i=0;i<shopcfg.showCurrencys.Count;i++)
			{
				CurrencyOption currency = null;
				// Entries are reused by position and cloned only when showCurrencys outgrows the
				// list, so the list never shrinks; extra entries are hidden below.
				if (i >= CurrencyList.Count) {
					GameObject _child = NGUITools.AddChild (nParentObj.gameObject, nCurrencyObj);
					currency = _child.GetComponentInChildren<ClonePrefab>().GetObject<CurrencyOption>(true);
					CurrencyList.Add (currency);
					CurrencyObjList.Add (_child);
				} else {
					currency = CurrencyList[i];
				}

				CurrencyParam param = CurrencyParam.Create(shopcfg.showCurrencys[i], GetKeyValue(shopcfg.showCurrencys[i]));
				param.maskColor = currencyColor;
				param.fontSize = currencyFontSize;
				currency.Init(param, true, true, false);
				lastIndex = i;
			}
			for(int i=0;i<CurrencyObjList.Count;i++)
			{
				// Entries past the last shown currency are hidden. With no currencies, lastIndex
				// stays 0, so the first entry, if any, is kept active.
				if( i>lastIndex ){
					CurrencyObjList[i].SetActive(false);
				}else{
					CurrencyObjList[i].SetActive(true);
				}
			}
		}
		nCurrencyObj.gameObject.SetActive(false);
		nParentObj.Reposition();
	}

	private int GetKeyValue(string key)
	{
		NetProtocol.PlayerAllInfo playerInfo = PlayerManager.me;
		if (key == Config.ConfigGroup.PLAYER_CURRENCY_BIND_GOLD) {
			return playerInfo.bind_gold;
		} else if (key == Config.ConfigGroup.PLAYER_CURRENCY_GOLD) {
			return playerInfo.gold;
		} else if (key == Config.ConfigGroup.PLAYER_CURRENCY_CROSS_FIGHT_POINT) {
			return playerInfo.cross_fight_point;
		} else if (key == Config.ConfigGroup.PLAYER_CURRENCY_PK_HONOR) {
			return playerInfo.pk_honor;
		} else if (key == Config.ConfigGroup.PLAYER_CURRENCY_COIN) {
			return playerInfo.coin;
		} else if (key == Config.ConfigGroup.PLAYER_CURRENCY_DONATE) {
			return playerInfo.donate;
		}
		// Currencies not listed above show as 0.
		return 0;
	}

	private void MallChangePanel(bool isDyz=false)
	{
		// The scroll panel returns to its origin only when ShopManager's flag is set; ShopComPanel
		// sets it on first open and on tab change. Clearing the flag lets later content updates
		// keep the scroll position.
		if(ShopManager.instance.isNeedReposition)
		{
			panelTransform.localPosition = new Vector3(0, 0 , 0);
			panelTransform.GetComponent<UIPanel>().clipOffset = Vector2.zero;
			ShopManager.instance.isNeedReposition = false;
		}
		OnUpdatePanelInfo();
		
	}

	internal void UpdatePanelInfo()
	{
		MallChangePanel( false );
	}
}
