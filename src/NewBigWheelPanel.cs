/*
 * Lucky wheel panel: on enable it requests wheel info and listens for GET_WHEEL_INFO_RESP, then
 * passes each response to its own labels, to the wheel view and to the player result list. The
 * response is also stored in RewardManager.wheelLuckyInfo, which the wheel view and the free
 * countdown read later. A time-based free wheel shows a countdown and preview items, while any
 * other cost type shows the spin and refresh prices. Refreshing asks for confirmation only when
 * the player holds enough of the refresh currency; otherwise a tip is shown and the charge panel
 * opens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using Config;

public class NewBigWheelPanel : UIViewBase {
	public UIButton nCloseBt;	
	public UIButton nRefreshBt;
	public UIButton nConfrimBt;
	public UIButton helpBtn;
	/// <summary>
	/// 转盘界面
	/// </summary>
	public NewBigWheelCricleView nWheelPage;

	public NewBigWheelInfomation nWheelInfo; //抽取信息

	public GameObject freeItemTemplate;
	public UIGrid showingItemsGrid;

	public UILabel countDownLabel;

	public GameObject freePotion;
	public GameObject unfreePotion;

	//显示内容物品数量
	public UISprite nCostSp;
	public UISprite nRefreshSp;

	public UILabel nCostMoney;
	public UILabel nCostRefresh;

	public UILabel nCurrentMetial;
	public UILabel nCurrentScore;
	
	public UILabel nTimeLabel;//幸运转盘显示时间
	
	public UIScrollView nScrollView;
	
	public GameObject nConfrimDialog;	//二次确认
	
	public UISprite currencyIcon1;
	public UISprite currencyIcon2;

	private GetWheelInfoResp _resp;
	private List<CommonItemSlot> freeItems = new List<CommonItemSlot>();
	
	private bool isFirst = true;

	private GetWheelInfoResp test_resp = new GetWheelInfoResp();
	
	void Start()
	{
		Pool.GetComponent<UIEventListener>(nCloseBt).onClick = ClosePanel;
		Pool.GetComponent<UIEventListener>(nRefreshBt).onClick = RefreshWheelGoods; 
		Pool.GetComponent<UIEventListener>(nConfrimBt).onClick = ConfrimRefresh;
		Pool.GetComponent<UIEventListener>(helpBtn).onClick = _OnClickHelp;
	}
	
	void OnEnable()
	{
		base.OnEnable();
		// Each enable asks for fresh wheel info; the listener added here is removed in OnDisable.
		ManagerTemplate<RewardManager>.instance.GetWheelPanelInfoReq();
		ProtocolManager.instance.AddProtocolListent(CommandCode.GET_WHEEL_INFO_RESP, UpdateWheelInfo);
	}
	
	void OnDisable()
	{
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.GET_WHEEL_INFO_RESP, UpdateWheelInfo);
	}
	
	void _OnClickHelp(GameObject go)
	{
		TextTip.show(22);
	}
	
	//显示刷新界面
	void UpdateWheelInfo(params object[] args)
	{
		// args[1] holds the decoded response; a failed cast leaves _resp null, which also blocks
		// RefreshWheelGoods.
		_resp = args[1] as GetWheelInfoResp;
		if (_resp != null) {
			SetPanelInfo(_resp);
			nWheelPage.SetInfo(_resp);
			nWheelInfo.SetInfo(_resp.player_wheel_info);
			nScrollView.ResetPosition();
			// With more than six results, this scrolls so the last six rows show: the offset is
			// row 0's position minus row (count - 6)'s, so ten results move by row 4's 296 units
			// at the 74-unit spacing.
			if (_resp.player_wheel_info.Length > 6) {
				nScrollView.MoveRelative(nWheelInfo.nPlayerInfoList[0].transform.localPosition-nWheelInfo.nPlayerInfoList[_resp.player_wheel_info.Length-6].transform.localPosition);
			}
		}
	}
	//关闭界面
	void ClosePanel(GameObject go)
	{
	}
	//点击刷新
	void RefreshWheelGoods(GameObject go)
	{
		if (_resp == null) {
			return;
		}
		// Only bind gold and gold are compared with the refresh price; any other cost type, or too
		// little of either, falls through to the tip and the charge panel.
		if (_resp.refresh_current_cost_type == ConfigGroup.PLAYER_CURRENCY_BIND_GOLD) {
			 if (PlayerManager.me.bind_gold >= _resp.refresh_current_cost_value) {
				nConfrimDialog.SetActive(true);
				return;
			}
		}
        else if (_resp.refresh_current_cost_type == ConfigGroup.PLAYER_CURRENCY_GOLD && PlayerManager.me.gold >= _resp.refresh_current_cost_value)
        {
			nConfrimDialog.SetActive(true);
			return;
        }
		TipsManager.ShowTip(232);
		CloseParam _close = new CloseParam();
		_close.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
		_close.funEx = FestivalComPanel.BTN_BIG_WHEEL_INDEX.ToString();
		JumpChargePanel.Show(_close);
	}
	void ConfrimRefresh(GameObject go)
	{
		// The refresh effect plays at once, without waiting for the server reply.
		nWheelPage.RefreshEffectBoom();
		RefreshWheelReq req = new RefreshWheelReq();
		// Relies on _resp, which RefreshWheelGoods checked before opening this dialog.
		req.cost_type = _resp.refresh_current_cost_type;
		ManagerTemplate<RewardManager>.instance.RefreshWheelGoods(req);
		nConfrimDialog.SetActive(false);
	}
	
	
	void UpdateHasCurrency(GetWheelInfoResp info) {
		// Both gold cost types show bind gold and gold; any other cost type shows the count of
		// item 341001 and the integral score.
		switch (info.currenct_type) {
		case ConfigGroup.WHEEL_LUCKY_COST_CONFIG_GOLD:
			currencyIcon1.spriteName = "299993";
			currencyIcon2.spriteName = "299992";
			nCurrentMetial.text = PlayerManager.me.bind_gold.ToString();
			nCurrentScore.text = PlayerManager.me.gold.ToString();
			break;
		case ConfigGroup.WHEEL_LUCKY_COST_CONFIG_BIND_GOLD:
			currencyIcon1.spriteName = "299993";
			currencyIcon2.spriteName = "299992";
			nCurrentMetial.text = PlayerManager.me.bind_gold.ToString();
			nCurrentScore.text = PlayerManager.me.gold.ToString();
			break;
		default:
			currencyIcon1.spriteName = "341001";
			currencyIcon2.spriteName = "299995";
			nCurrentScore.text = info.integral.ToString();
			nCurrentMetial.text = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(341001).ToString();
			break;
		}
		
	}
	
	void SetPanelInfo(GetWheelInfoResp info)
	{
		ManagerTemplate<RewardManager>.instance.wheelLuckyInfo = info;

		UpdateHasCurrency(info);
		
		string startTime = ManagerTemplate<TimeManager>.instance.GetDateByFormat(info.start_time, "MM.dd ");
		string endTime = ManagerTemplate<TimeManager>.instance.GetDateByFormat(info.end_time, "MM.dd ");
		nTimeLabel.text = startTime+" - "+endTime;
		
		//转盘当前花费添加
		
		// special: free
		if (info.currenct_type == ConfigGroup.WHEEL_LUCKY_COST_CONFIG_TIME) {
			_UpdateFreeInfo(info);
		} else {
			_UpdateNotFreeInfo(info);
		}
		BigWheelLogic.UpdateBigWheelRedPoint();
	}
	
	void _UpdateNotFreeInfo(GetWheelInfoResp info)
	{
		freePotion.gameObject.SetActive(false);
		unfreePotion.gameObject.SetActive(true);
		
		switch (info.currenct_type) {
		case ConfigGroup.WHEEL_LUCKY_COST_CONFIG_TOKEN:
			nCostSp.spriteName = "341001";//金币
			break;
		case ConfigGroup.WHEEL_LUCKY_COST_CONFIG_INTEGRAL:
			nCostSp.spriteName = "299995";//幸运币
			break;
		case ConfigGroup.WHEEL_LUCKY_COST_CONFIG_BIND_GOLD:
			nCostSp.spriteName = "299993";	//绑定元宝
			break;
		case ConfigGroup.WHEEL_LUCKY_COST_CONFIG_GOLD:
			nCostSp.spriteName = "299992";//元宝
			break;
		};
		nCostSp.MakePixelPerfect();
		nCostMoney.text = info.currenct_cost.ToString();
		nRefreshSp.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(info.refresh_current_cost_type);
		nCostRefresh.text = "X" + info.refresh_current_cost_value.ToString();
	}
	
	void _UpdateFreeInfo(GetWheelInfoResp info)
	{
		freePotion.gameObject.SetActive(true);
		unfreePotion.gameObject.SetActive(false);
		
		_UpdateFreeWheelStatus();
		
		// Stopping by name first keeps a single countdown running across repeated responses.
		StopCoroutine("_UpdateCountDown");
		StartCoroutine("_UpdateCountDown");
		
		_UpdateFreeShowingItems(info);
	}
	
	void _UpdateFreeShowingItems(GetWheelInfoResp info)
	{
		// Preview slots are rebuilt from scratch for the configuration with this response's id.
		foreach (CommonItemSlot slot in freeItems) {
			Destroy (slot.gameObject);
		}
		freeItems.Clear();
		
		WheelLuckyData data = ManagerTemplate<RewardManager>.instance.GetWheelLuckyData(info.id);
		for(int i=0;i<data.showGoods.Count;i++) {
			CommonItemSlot slot = ManagerTemplate<UIManager>.instance.createItemSlot(freeItemTemplate, UIManager.ObjectType.OT_ITEM);
			freeItems.Add(slot);
			slot.UpdateSlot(data.showGoods[i], freeItemTemplate.transform.localPosition, null, true);
			slot.transform.parent = showingItemsGrid.transform;
		}
		// Asks the grid to lay out the newly added children.
		showingItemsGrid.repositionNow = true;
	}
	
	IEnumerator _UpdateCountDown()
	{
		while (true) {
			_UpdateFreeWheelStatus();
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	void _UpdateFreeWheelStatus()
	{
		if (ManagerTemplate<RewardManager>.instance.wheelLuckyInfo.currenct_type == ConfigGroup.WHEEL_LUCKY_COST_CONFIG_TIME) {
			// For this cost type currenct_cost is a server time in seconds, so the difference is
			// the wait until then; zero or less shows as zero.
			long leftTime = ManagerTemplate<RewardManager>.instance.wheelLuckyInfo.currenct_cost - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
			if (leftTime > 0) {
				countDownLabel.text = ManagerTemplate<TimeManager>.instance.GetTimeFormat(leftTime);
			}
			else
			{
				countDownLabel.text = ManagerTemplate<TimeManager>.instance.GetTimeFormat(0);
			}
		}
	}
}
