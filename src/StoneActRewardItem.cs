/*
 * One row of the gemstone activity list: SetInfo shows the target text, the reward items the
 * player can use and today's claimable count from progress. The claim button sends a gemstone
 * reward request for the cfg id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Config;
using NetProtocol;
public class StoneActRewardItem : MonoBehaviour {
	public GameObject icopos;
	public UILabel nDesRewardtxt;
	public UIButton nGetRewardBt;
	public UILabel nTimeLabletxt;
	List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();
	private GemstoneActivityCfg _cfginfo;
	private MountActivityInfo _respinfo;
	// Use this for initialization
	void Start () {
		Pool.GetComponent<UIEventListener> (nGetRewardBt).onClick = GetRewardBt;
	}
	
	void GetRewardBt(GameObject go)
	{
		// Claiming here depends only on a positive progress count, not on p_state.
		if(_cfginfo != null && _respinfo.progress >0)
		{
			nGetRewardBt.isEnabled = false;
			// The button stays disabled until the next SetInfo call evaluates it again.
			ManagerTemplate<MountManager>.instance.GetStoneRewardReq((short)_cfginfo.id);
		}
	}
	public void SetInfo(GemstoneActivityCfg cfg,MountActivityInfo resp)
	{
		_cfginfo = cfg;
		_respinfo = resp;
		nDesRewardtxt.text = cfg.targetDesc;
		int reIndex = 0;
		
		for(int i=0;i<cfg.reward.Count;i++)
		{
			Goodscfg goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg (cfg.reward[i].type);
			if (goodsCfg != null) 
			{
				if((goodsCfg.career == PlayerManager.me.career || goodsCfg.career == ConfigGroup.CAREER_UNLIMITED) &&
				   (goodsCfg.sex == PlayerManager.me.sex || goodsCfg.sex == ConfigGroup.SEX_UNLIMITED))
				{
					CommonItemSlot slot = null;
					// Slots are created only when none exists yet at this filtered index, and are
					// reused on later calls.
					if(nRewardsGood.Count <= reIndex)
					{
						Vector3 temp = icopos.transform.localPosition;
						// New slots sit 120 units right per filtered index and copy icopos's
						// scale.
						temp.x = temp.x + 120 * reIndex;
						slot = ManagerTemplate<UIManager>.instance.createItemSlot(icopos,UIManager.ObjectType.OT_ITEM);
						slot.gameObject.transform.localPosition = temp;
						slot.gameObject.transform.localScale = icopos.transform.localScale;
						nRewardsGood.Add(slot);
					}
					else
					{
						slot = nRewardsGood[reIndex];
					}
					nRewardsGood[reIndex].UpdateSlotWithNum(cfg.reward[i].type,Vector3.zero,cfg.reward[i].num,nRewardsGood[reIndex].txtItemName,true);
					
					nRewardsGood[reIndex].border.gameObject.SetActive(true);
					nRewardsGood[reIndex].gameObject.SetActive(true);
					reIndex ++;
				}
			}
		}
		string stateDesc = string.Empty;
		// Disabled by default; only a row that is neither achieved nor overdue and whose p_state
		// is PS_ACHIEVED gets an enabled button.
		nGetRewardBt.isEnabled = false ;
		if (resp.a_state == (int)AchieveState.AS_HAS_ACHIEVED || resp.a_state == (int)AchieveState.AS_OVERDUE)
		{
			stateDesc = "[ff0000]"; 
		}
		else if(resp.p_state == (int)ProgressState.PS_ACHIEVED)
		{
			nGetRewardBt.isEnabled = true;
			stateDesc = "[00ff00]";
		}
		nTimeLabletxt.text = "今日可领取：" + resp.progress.ToString();
	}


}
