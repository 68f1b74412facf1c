/*
 * Reward panel that closes from either button and fills its list from
 * ArenaManager.ArenaRewardCfgList once CommonStorage reports that the build has finished.
 * Refreshing the panel only sends ARENA_REF_REWARD_PANEL.
 */
using UnityEngine;

using PureMVC.Patterns;

public class ArenaRewardPanel : Panel {
	public UIButton btnClose;
	public UIButton btnConfirm;
	public ArenaRewardList rewardlist;
	
	protected override void _FirstInit (){
		Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
		Pool.GetComponent<UIEventListener>(btnConfirm).onClick = OnClickbtnClose;
		// Filling waits for this callback, so Fill runs against the rows that GetSlot collected
		// during the build.
		Pool.GetComponent<CommonStorage>(rewardlist).OnBuildFinish = OnListBuildFinish;
	}
	
	void OnClickbtnClose(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel ("UI/Prefab/Arena/ArenaRewardPanel", true);
	}
	
	public override void _RefreshPanel()
	{
		Facade.Instance.SendNotification("ARENA_REF_REWARD_PANEL");
	}
	
	void OnListBuildFinish (GameObject go)
	{
		rewardlist.Fill (ArenaManager.instance.ArenaRewardCfgList);
	}
}
