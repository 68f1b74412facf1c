/*
 * Fills one reward row: it sets the requirement text, keeps only reward items whose career and sex
 * limits match the local player, and lays them into the fixed item slots in order.
 */
using UnityEngine;
using NetProtocol;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
public class ActivityRewardUnit : MonoBehaviour {

	public UILabel txtRewardRequire;
	private ActiveReward myrewarddata;
	public List<CommonItemSlot> itemslotlist = new List<CommonItemSlot>();

	public void UpdateRewardUnit(ActiveReward rewarddata,GameObject tipsplace)
	{
		if(rewarddata != null)
		{
			myrewarddata = rewarddata;
			
			txtRewardRequire.text = "[b]"+myrewarddata.condsForClient;
			
			List<InvGameItem> invitemlist = new List<InvGameItem>();
			foreach(ActiveRewardData item in myrewarddata.rewardData)
			{
				InvGameItem invitem = new InvGameItem(item.goodsid,0,(short)item.num);
				if(invitem.itemcfg.career == ConfigGroup.CAREER_UNLIMITED || invitem.itemcfg.career == PlayerManager.me.career)
				{
					if(invitem.itemcfg.sex == PlayerManager.me.sex || invitem.itemcfg.sex == ConfigGroup.SEX_UNLIMITED)
					{
						invitemlist.Add(invitem);
					}
				}
			}
			
			// Slot i shows filtered item i; spare slots are cleared with id 0, and items beyond
			// the slot count are not shown. A null rewarddata leaves the row unchanged.
			for(int i = 0;i<itemslotlist.Count; i++)
			{
				if(i < invitemlist.Count)
				{
					itemslotlist[i].UpdateSlotWithLocalNameLabel(invitemlist[i].itemcfg.id,invitemlist[i].total,tipsplace);
				}
				else
				{
					itemslotlist[i].UpdateSlotWithLocalNameLabel(0,0,null);
				}
			}
		}
	}
}
