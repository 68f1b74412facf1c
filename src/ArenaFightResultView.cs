/*
 * Fills in the arena result panel from an ArenaFightOverResp. UpdateContent stores the response,
 * then sets the title, the description block and the reward row, and each of these steps reads the
 * stored _resp. A result of 1 counts as a win, and 2 or 3 switch to the lose title. Any result
 * other than 1 shows the failure block. A win where lastMaxRank is greater than thisMaxRank shows
 * the record block and adds one extra reward entry. The confirm button is hooked only while the
 * object is enabled, and it asks the server to leave the scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class ArenaFightResultView : MonoBehaviour {
	public GameObject ChallengeSucceed;
	public GameObject ChallengeFail;
	/// <summary>
	/// 历史排名变化
	/// </summary>
	public GameObject historyRecordsGo;
	/// <summary>
	/// 一般胜利
	/// </summary>
	public GameObject winGo;
	/// <summary>
	/// 失败
	/// </summary>
	public GameObject failedGo;
	/// <summary>
	/// 旧排名
	/// </summary>
	public UILabel lastMaxRankTxt;
	/// <summary>
	/// 新排名
	/// </summary>
	public UILabel thisMaxRankTxt;
	/// <summary>
	/// 排名变化
	/// </summary>
	public UILabel diffTxt;
	/// <summary>
	/// 变化后排名
	/// </summary>
	public UILabel newRankTxt;
	/// <summary>
	/// 奖励
	/// </summary>
	public PhalanxBox rewards;
	/// <summary>
	/// 按钮
	/// </summary>
	public UIButton confirmBtn;

	/// <summary>
	/// Set only by UpdateContent, and every helper below dereferences it, so UpdateContent must run
	/// before any of them.
	/// </summary>
	private ArenaFightOverResp _resp;

	public void UpdateContent(ArenaFightOverResp resp) {
		_resp = resp;
		_UpdateTitle();
		_UpdateDesc();
		_UpdateRewards();
	}

	private void OnEnable() {
		// Subscribed on enable and removed on disable with the same delegate, so reactivating the
		// panel never stacks a second handler.
		Pool.GetComponent<UIEventListener>(confirmBtn).onClick += _OnClickConfirmBtn;
	}

	private void OnDisable() {
		Pool.GetComponent<UIEventListener>(confirmBtn).onClick -= _OnClickConfirmBtn;
	}

	/// <summary>
	/// 更新页面奖励
	/// </summary>
	private void _UpdateRewards() {
		List<ClashChallengeTypeNumIsBind> total = _GetTotalRewardsList ();
		rewards.Reset( 1,total.Count,total.Count);
		// total[i] is read for each item the box holds, so the box must not hold more items than
		// total has entries.
		for (int i = 0; i < rewards.items.Count; i++) {
			rewards.items[i].GetComponent<ItemAndNameUnit>().UpdateContent(total[i].type,total[i].num,false);
		}
		_UpdateRewardsPosition ();
	}

	/// <summary>
	/// 更新位置
	/// </summary>
	private void _UpdateRewardsPosition() {
		// Shifts the box left by half the row's span so the row centres on x = 0: three items with
		// a spacing of 100 give x = -(3 - 1) * 100 / 2 = -100, and a single item gives 0.
		rewards.transform.localPosition = new Vector3((Vector3.zero.x - (rewards.items.Count - 1) * rewards.m_Spacing.x /2),
		                                              rewards.transform.localPosition.y,
		                                              rewards.transform.localPosition.z);
	}
	/// <summary>
	/// 获取奖励列表
	/// </summary>
	/// <returns>The rewards list.</returns>
	private List<ClashChallengeTypeNumIsBind> _GetTotalRewardsList(){
		ClashChallengeReward clashReward = ManagerTemplate<NewActivityManager>.instance.ClashChallengeReward (_resp.def_rank);
		// A fresh list is filled here, so adding the record entry below leaves the config's win
		// and lose lists unchanged.
		List<ClashChallengeTypeNumIsBind> total = new List<ClashChallengeTypeNumIsBind>();
		if( _resp.result == 1) {
			total.AddRange(clashReward.win);
		} else {
			total.AddRange(clashReward.lose);
		}
		_AddHistoryMaxRankRewards(total);
		return total;
	}

	/// <summary>
	/// 如果历史排名变化
	/// </summary>
	/// <param name="old">Old.</param>
	private void _AddHistoryMaxRankRewards(List<ClashChallengeTypeNumIsBind> old){
		// These are the same conditions _UpdateDescStatus uses for historyRecordsGo, so the extra
		// entry appears exactly when the record block is shown.
		if(_resp.result == 1 && _resp.lastMaxRank > _resp.thisMaxRank) {
			old.Add(new ClashChallengeTypeNumIsBind(){
				type = 299993,
				num = _resp.reward,
				isBind = 1
			});
		}
	}

	private void _UpdateTitle() {

		switch(_resp.result) {
		case 1:
			_SetWinTitle();
			break;
		case 2:
		case 3:
			_SetLoseTitle();
			break;
		}

	}

	private void _UpdateDesc() {
		_UpdateDescStatus ();
		_UpdateDescContent ();
	}

	/// <summary>
	/// 显示页签
	/// </summary>
	private void _UpdateDescStatus(){
		winGo.gameObject.SetActive(_resp.result == 1 && _resp.lastMaxRank <= _resp.thisMaxRank);
		historyRecordsGo.gameObject.SetActive(_resp.result == 1 && _resp.lastMaxRank > _resp.thisMaxRank);
		failedGo.gameObject.SetActive(1 != _resp.result);
	}

	/// <summary>
	/// 更新文本
	/// </summary>
	private void _UpdateDescContent(){
		switch(_resp.result) {
		case 1:
			_SetWinDesc();
			break;
		case 2:
		case 3:
			_SetLoseDesc();
			break;
		}
	}

	/// <summary>
	/// 设置胜利时的文本
	/// </summary>
	private void _SetWinDesc() {
		if (_resp.lastMaxRank > _resp.thisMaxRank) {
			_SetHistoryRankUpDesc();
		} else {
			_SetNormalWinDesc();
		}
	}

	/// <summary>
	/// 设置一般胜利的文本
	/// </summary>
	private void _SetNormalWinDesc(){
		if (_resp.atk_pre_rank == _resp.atk_over_rank) {
			newRankTxt.text = "您的排名保持不变";
		} else {
			newRankTxt.text = "您的排名上升到：" + _resp.atk_over_rank.ToString();
		}

	}

	/// <summary>
	/// 设置历史排名变化的文本
	/// </summary>
	private void _SetHistoryRankUpDesc(){
		lastMaxRankTxt.text = _resp.lastMaxRank.ToString ();
		thisMaxRankTxt.text = _resp.thisMaxRank.ToString ();
		// Worked case: a best rank of 50 before and 30 now shows 50, 30 and a gain of 20.
		diffTxt.text = (_resp.lastMaxRank - _resp.thisMaxRank).ToString ();
	}

	private void _SetLoseDesc() {

	}



	private void _SetWinTitle() {
		ChallengeSucceed.SetActive(true);
		ChallengeFail.SetActive(false);
	}

	private void _SetLoseTitle() {
		ChallengeSucceed.SetActive(false);
		ChallengeFail.SetActive(true);
	}

	private void _OnClickConfirmBtn(GameObject go) {
		ProtocolManager.Send(CommandCode.LEAVE_SCENE_REQ, null);
	}

}
