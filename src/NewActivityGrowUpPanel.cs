/*
 * Refreshes the growth-gift list from the manager's cached response, keeping one pooled row per
 * gift type and reusing it on later refreshes. noneText appears when every row is in state 2. It
 * also appears when the response holds no states, since 0 >= 0.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;

class NewActivityGrowUpPanel : NewActivityChild
{
	public PoolViewItem poolItems;
	public UILabel noneText;

	public Dictionary<int, NewActivityGrowUpItem> growGiftDic = new Dictionary<int, NewActivityGrowUpItem>();

	void Awake()
	{
		poolItems.Init();
	}

	override protected void OnUpdatePanel()
	{
		GrowGiftState[] result = ManagerTemplate<NewActivityManager>.instance.growGiftInfoResp.state;
		int noRewardCount = 0;
        for (int i = 0; i < result.Length; i++)
        {
			GrowGiftState giftState = result[i];
			NewActivityGrowUpItem item = null;
			if (growGiftDic.ContainsKey(giftState.type))
			{
				item = growGiftDic[giftState.type];
			}

			if (item == null)
			{
				item = poolItems.Add<NewActivityGrowUpItem>();

				growGiftDic[giftState.type] = item;
			}

			item.updateState(giftState);

			if(item.isHasReward())
			{
				noRewardCount++;
			}
        }
		
		if(noRewardCount >= result.Length)
		{
			noneText.gameObject.SetActive(true);
		}
		else
		{
			noneText.gameObject.SetActive(false);
		}

		poolItems.Reposition();
	}
}
