/*
 * One reward row with a rank-range title, item slots and a take button. Start gathers the item
 * slots from the clonePrefablist instances. UpdateUnit fills the slots from
 * ArenaManager.GetRewardItemlist and sets the button from GetArenaRewardStatus.
 */
using UnityEngine;
using System.Collections.Generic;

using PrireLin.Managers;
using PureMVC.Patterns;

public class ArenaRewardUnit : MonoBehaviour {
	public UIButton btnTakeReward;
	public UISprite spTitle;
	public UILabel txtTitle;
	public List<ClonePrefab> clonePrefablist = new List<ClonePrefab>();
	
	private List<CommonItemSlot> rewarditemlist = new List<CommonItemSlot>();
	
	void Start()
	{
		Pool.GetComponent<UIEventListener>(btnTakeReward).onClick = OnClickbtnTakeReward;
		// Each clone's instance is cast to CommonItemSlot, and the slot order follows
		// clonePrefablist.
		clonePrefablist.ForEach( e =>{
			var slot = (CommonItemSlot)e.instance;
			rewarditemlist.Add(slot);
		});
	}
	
	void OnClickbtnTakeReward(GameObject go)
	{
		// The button is disabled at once so a second click cannot send another request before the
		// row is redrawn.
		btnTakeReward.isEnabled = false;
		Facade.Instance.SendNotification(ArenaCommand.NAME,null,"ARENA_GET_RANK_REWARD");
	}
	
	public void UpdateUnit(Config.Clashrewardcfg rewardcfg)
	{
		if (rewardcfg == null) {
			this.gameObject.SetActive(false);
			return;
		}
		
		// A range from 1 to 1 shows the sprite "PH_TB_1", while a range from 4 to 10 shows the
		// localized title with both ends.
		var isSingleRank = (rewardcfg.rankHead == rewardcfg.rankEnd);
		spTitle.gameObject.SetActive(isSingleRank);
		txtTitle.gameObject.SetActive(!isSingleRank);
		
		if (isSingleRank) {
			spTitle.spriteName = "PH_TB_" + rewardcfg.rankHead.ToString ();
		} else {
			txtTitle.text = OTManager.instance.GetOT ("ARENA_REWARD_TITLE",new string[]{rewardcfg.rankHead.ToString(),
				rewardcfg.rankEnd.ToString()});
		}
		
		var list = ArenaManager.instance.GetRewardItemlist(rewardcfg);
		// Slots past the item count are reset and hidden, and items past the slot count are not
		// shown.
		for (int i = 0; i < rewarditemlist.Count; ++i) {
			if (i < list.Count) {
				CommonItem item = new CommonItem();
				item.item = list[i];
				item.isShowItemName = false;
				rewarditemlist[i].UpdateCommonItemSlot(item,CommonItemSlot.ShowLevelType.strength);
				rewarditemlist[i].gameObject.SetActive(true);
			} else {
				rewarditemlist[i].ResetSlotStyle();
				rewarditemlist[i].gameObject.SetActive(false);
			}
		}
	
		//状态显示
		switch (ArenaManager.instance.GetArenaRewardStatus(rewardcfg)) {
			case (int)ArenaManager.RewardStatus.AVAILE:
				btnTakeReward.isEnabled = true;
				btnTakeReward.SetButtonLabel("领取",true);
				break;
			case (int)ArenaManager.RewardStatus.ALREADY_TAKE:
				btnTakeReward.isEnabled = false;
				btnTakeReward.SetButtonLabel("已领取",true);
				break;			
			case (int)ArenaManager.RewardStatus.UNAVAILE:
				btnTakeReward.isEnabled = false;
				btnTakeReward.SetButtonLabel("领取",true);
				break;
		}		
	}
}
