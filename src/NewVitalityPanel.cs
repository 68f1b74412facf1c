/*
 * Shows the player's liveness reward entries in a looping scroll view. The data comes from the
 * response cached in TaskManager: InitPanel, and each PLAYER_LIVENESS_DATA_RESP received while the
 * panel is enabled, copy its reward_infos into RewardInfoList. RefreshRewardInfoList then sorts
 * that list and either updates the scroll view in place or rebuilds it. OnEnable re-renders the
 * last copy.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class NewVitalityPanel : TaskViewChild {

	public UIButton nRewardBt_1;
	public UIButton nRewardBt_2;
	public UIScrollView nView;
	public UILabel noneText;
	public LoopScrollView loopScrollView;
	/// <summary>
	/// A copy of the latest reward_infos, so sorting it leaves the response array untouched; it
	/// stays null until a response with reward_infos arrives.
	/// </summary>
	List<PlayerLivenessRewardInfo> RewardInfoList;

	void OnEnable()
	{
		RefreshRewardInfoList();

		ProtocolManager.AddListener(CommandCode.PLAYER_LIVENESS_DATA_RESP, RefreshDaily);
	}

	void OnDisable()
	{
		loopScrollView.Clean();
		ProtocolManager.RemoveListener(CommandCode.PLAYER_LIVENESS_DATA_RESP, RefreshDaily);
	}

	/// <summary>
	/// 刷新
	/// </summary>
	void RefreshDaily(params object[] args)
	{
		if (TaskManager.instance.playerLivenessDataResp != null)
		{
			nRefreshBT(TaskManager.instance.playerLivenessDataResp);
		}
	}

	/// <summary>
	/// 界面初始化，重新加载相关信息
	/// </summary>
	public override void InitPanel(string str)
	{
		nView.ResetPosition();

		nRefreshBT(TaskManager.instance.playerLivenessDataResp);
	}

	/// <summary>
	/// 刷新体力值
	/// </summary>
	public void nRefreshBT(PlayerLivenessDataResp rep)
	{
		if (rep == null || rep.reward_infos == null)
		{
			return;
		}
		RewardInfoList = new List<PlayerLivenessRewardInfo>(rep.reward_infos);
		RefreshRewardInfoList();
	}

	private void RefreshRewardInfoList()
	{
		if (RewardInfoList == null || RewardInfoList.Count == 0)
		{
			// nothing but return
			return;
		}
			
		int rewardcount = RewardInfoList.Count;
		// Entries with a higher score sort first. Status 0 adds 1, status 1 adds 95 and any other
		// status adds -200; an open level adds 90, otherwise -90; count minus no favours a lower
		// no. Example with 5 entries: status 1, open, no 2 scores 95+90+3=188, which sorts above
		// status 0, open, no 1 at 1+90+4=95.
		RewardInfoList.Sort((sp1, sp2) =>
		{
			var no1 = (rewardcount - sp1.no);
			var no2 = (rewardcount - sp2.no);
			int idscore1 = 0;
			if (sp1.status == 0) {
				idscore1 = 1;
			} else if (sp1.status == 1) {
				idscore1 = 95;
			} else {
				idscore1 = -200;
			}

			int idscore2 = 0;
			if (sp2.status == 0) {
				idscore2 = 1;
			} else if (sp2.status == 1) {
				idscore2 = 95;
			} else {
				idscore2 = -200;
			}

			int lvscore1 = 0;
			int lvscore2 = 0;
			// add lv gap here
			Config.LivenessData cfg1 = ManagerTemplate<RewardManager>.instance.GetLivenessData(sp1.index);
			Config.LivenessData cfg2 = ManagerTemplate<RewardManager>.instance.GetLivenessData(sp2.index);

			if (ManagerTemplate<PlayerManager>.instance.isOpenUI(cfg1.lv)) {
				lvscore1 = 90;
			} else {
				lvscore1 = -90;
			}
			if (ManagerTemplate<PlayerManager>.instance.isOpenUI(cfg2.lv)) {
				lvscore2 = 90;
			} else {
				lvscore2 = -90;
			}
			
			// ID
			var score1 = idscore1 + lvscore1 + no1;
			var score2 = idscore2 + lvscore2 + no2;

			// compare
			if (score1 > score2)
			{
				return -1;
			}
			else if (score1 < score2)
			{
				return 1;
			}
			return 0;
		}
		);

		// show none text?
		noneText.gameObject.SetActive(true);
		for (int i = 0; i < RewardInfoList.Count; ++i)
		{
			if (RewardInfoList[i].status != 2)
			{
				noneText.gameObject.SetActive(false);
				break;
			}
		}
		InitScrollViewDataLit(RewardInfoList);
	}

	private void InitScrollViewDataLit(List<PlayerLivenessRewardInfo> listInfo)
	{
		// When the item count is unchanged, the existing items are reused: iIndex advances on each
		// callback, pairing each call with the next listInfo entry, and that entry's Compare
		// result is returned to UpdateData.
		if (loopScrollView.mListData != null && listInfo.Count == loopScrollView.mListData.Count)
		{
			int iIndex = 0;
			loopScrollView.UpdateData((LoopScrollViewItemData _data) =>
			{
				NewVitalityScrollViewData newdata = _data as NewVitalityScrollViewData;
				return newdata.Compare(listInfo[iIndex++]);
			});
		}
		else
		{
			List<LoopScrollViewItemData> mListData = new List<LoopScrollViewItemData>();

			int iCount = listInfo.Count;

			for (int i = 0; i < iCount; ++i)
			{
				NewVitalityScrollViewData mScrollData = new NewVitalityScrollViewData();
				mScrollData.SetData(listInfo[i]);
				mListData.Add(mScrollData);
			}

			// Otherwise all item data is rebuilt, and OnScrollViewItemInit fills each item's
			// widget from its data.
			loopScrollView.Init(mListData, OnScrollViewItemInit);
		}
	}

	private void OnScrollViewItemInit(LoopScrollViewObject item, LoopScrollViewItemData _data)
	{
		NewVitalityScrollViewData _itemdata = _data as NewVitalityScrollViewData;

		NewVitalityScrollView _itemObj = item.mWidget.GetComponent<NewVitalityScrollView>();
		_itemObj.SetData(_itemdata.GetData());
	}
}
