/*
 * One row of the mount activity list: SetInfo shows the target text with the current progress, the
 * reward items the local player can use, and a claim button whose state follows a_state and
 * p_state. Clicking the button sends a claim request for the row's cfg id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Config;
using NetProtocol;
public class MountActRewardItem : MonoBehaviour {
	public GameObject icopos;
	public UILabel nDesRewardtxt;
	public UIButton nGetRewardBt;
	public UISlider nSlider;
	public UILabel nProcesstxt;
	public UISprite nisOverSp;
	/// <summary>
	/// Slots are created lazily and kept for reuse across SetInfo calls.
	/// </summary>
	List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();
	private MountActivityCfg _cfginfo;
	private MountActivityInfo _respinfo;
	// Use this for initialization
	void Start () {
		Pool.GetComponent<UIEventListener> (nGetRewardBt).onClick = GetRewardBt;
	}
	
	void GetRewardBt(GameObject go)
	{
		// Claims only from the PS_ACHIEVED progress state; the button is disabled at once, and the
		// next SetInfo sets it again from the state it is given.
		if(_cfginfo != null && _respinfo.p_state == (int)ProgressState.PS_ACHIEVED)
		{
			nGetRewardBt.isEnabled = false;
			ManagerTemplate<MountManager>.instance.GetRewardReq_MountAct((short)_cfginfo.id);
		}
	}
	/// <summary>
	/// Rows are reused, so every call must overwrite all visible state; slots beyond the filtered
	/// reward count are hidden.
	/// </summary>
	public void SetInfo(MountActivityCfg cfg,MountActivityInfo resp)
	{
		_cfginfo = cfg;
		_respinfo = resp;
		// targetDesc is a format string that receives the progress count.
		nDesRewardtxt.text = PrireLin.Managers.OTManager.instance.Format(cfg.targetDesc,resp.progress.ToString ());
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
					// A new slot sits 120 units right of icopos per filtered index, so index 2
					// lands at +240, and it is scaled to 0.9.
					if(nRewardsGood.Count <= reIndex)
					{
						Vector3 temp = icopos.transform.localPosition;
						temp.x = temp.x + 120 * reIndex;
						slot = ManagerTemplate<UIManager>.instance.createItemSlot(icopos,UIManager.ObjectType.OT_ITEM);
						slot.gameObject.transform.localPosition = temp;
						slot.gameObject.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
						nRewardsGood.Add(slot);
					}
					else
					{
						slot = nRewardsGood[reIndex];
					}
					// reIndex counts only the filtered rewards, so the slots stay packed with no
					// gaps for items the player can't use.
					nRewardsGood[reIndex].UpdateSlotWithNum(cfg.reward[i].type,Vector3.zero,cfg.reward[i].num,nRewardsGood[reIndex].txtItemName,true);
					
					nRewardsGood[reIndex].border.gameObject.SetActive(true);
					nRewardsGood[reIndex].gameObject.SetActive(true);
					reIndex ++;
				}
			}
		}
		for(int j=reIndex;j<nRewardsGood.Count;j++)
		{
			nRewardsGood[j].gameObject.SetActive(false);
		}
		string stateDesc = string.Empty;
		// The button stays enabled only when the activity is neither achieved nor overdue, and
		// progress is neither received nor unreached.
		if (resp.a_state == (int)AchieveState.AS_HAS_ACHIEVED || resp.a_state == (int)AchieveState.AS_OVERDUE||
		    resp.p_state == (int)ProgressState.PS_RECEIVED ||resp.p_state == (int)ProgressState.PS_NOT_ACHIEVED) 
		{
			nGetRewardBt.isEnabled = false ;
		}
		else
		{
			nGetRewardBt.isEnabled = true;
			stateDesc = "[00ff00]";
		}
		// A received reward swaps the button for the nisOverSp marker.
		if(resp.p_state == (int)ProgressState.PS_RECEIVED)
		{
			nGetRewardBt.SetButtonLabel ("已领取",true);
			stateDesc = "[00ff00]";
			nisOverSp.gameObject.SetActive (true);
			nGetRewardBt.gameObject.SetActive (false);
		}
		else
		{
			nisOverSp.gameObject.SetActive (false);
			nGetRewardBt.gameObject.SetActive (true);
		}
	}

}
