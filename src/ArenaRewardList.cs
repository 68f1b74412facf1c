/*
 * Holds the reward rows built by CommonStorage and fills them from reward config entries. GetSlot
 * collects each built row that has an ArenaRewardUnit, and ClearStorage drops the collected rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaRewardList : CommonStorage {
	private List<ArenaRewardUnit> _rewardUnitList = new List<ArenaRewardUnit>();
	
	public List<ArenaRewardUnit> RewardUnitList {
		get{
			return _rewardUnitList;
		}
	}
	
	protected override void GetSlot (GameObject go)
	{
		var slot = go.GetComponent<ArenaRewardUnit>();
		if (slot != null) {
			_rewardUnitList.Add (slot);
		}
	}
	
	protected override void ClearStorage ()
	{
		_rewardUnitList = new List<ArenaRewardUnit>();
	}
	
	public void Fill(List<Config.Clashrewardcfg> datalist)
	{
		HideAllSlot ();
		// After all slots are hidden, row i shows config entry i; the scroll view is then reset.
		for (int i = 0; i < datalist.Count; i++) {
			RewardUnitList[i].gameObject.SetActive(true);
			RewardUnitList[i].UpdateUnit (datalist[i]);
		}
		scrollview.ResetPosition ();
	}
}
