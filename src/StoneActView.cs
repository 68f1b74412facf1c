/*
 * Lists gemstone activity targets: OnEnable subscribes to GEMSTONE_ACTIVITY_INFO_RESP, fills the
 * header from the first activity's cfg, and renders the response cached as
 * MountManager.nStoneActResp. Later responses re-render the list, and OnDisable unsubscribes. Rows
 * are reused clones of the hidden nItem template, ordered by SortTheResp.
 */
using System;
using UnityEngine;
using Config;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;
public class StoneActView : UIViewBase {
	public GameObject nItem;
	public UIButton nGotoBt;
	public UILabel nActDestxt;
	public UILabel nActTimetxt;
	public UIScrollView nScroll;
	private GemstoneActivityCfg cfg;
	private GemstoneActivityInfoResp Resp;
	private List<StoneActRewardItem> nItemList = new List<StoneActRewardItem>();
	// Use this for initialization
	void Start () {
		Pool.GetComponent<UIEventListener> (nGotoBt).onClick = GotoCraftComposePanel;
		nItem.SetActive (false);
	}
	
	void GotoCraftComposePanel(GameObject go)
	{
		if (ManagerTemplate<PlayerManager>.instance.isOpenUI(13)) 
		{
			CloseParam param = new CloseParam();
			
			param.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
			// The CloseParam names FestivalComPanel and its BTN_FEED_ACT_INDEX tab for the craft
			// panel being opened.
			param.funEx = FestivalComPanel.BTN_FEED_ACT_INDEX.ToString();
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftPanel2",true,"2",0,param);
			
		} 
		else
		{
			TipsManager.ShowTip(311);
		}
	}
	void OnEnable()
	{
		ProtocolManager.instance.AddProtocolListent(CommandCode.GEMSTONE_ACTIVITY_INFO_RESP,OnGetStoneActResp);
		Resp = ManagerTemplate<MountManager>.instance.nStoneActResp;
		if(Resp != null && Resp.activity_infos.Length>0)
		{
			cfg = ManagerTemplate<MountManager>.instance.GetStoneActCfgByid (Resp.activity_infos[0].id);
		}
		// cfg is replaced only when the response has entries, and the header and list render only
		// once both cfg and Resp are present.
		if(cfg != null && Resp != null)
		{
			nActDestxt.text = cfg.activityDesc;
			nActTimetxt.text = cfg.timeDesc;
			SetInfo();
		}
		nScroll.ResetPosition ();
	}
	void OnDisable()
	{
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.GEMSTONE_ACTIVITY_INFO_RESP,OnGetStoneActResp);
	}
	
	void OnGetStoneActResp(params object[] args)
	{
		// Responses arrive in args[1]; other types cast to null and are skipped.
		Resp = args[1] as GemstoneActivityInfoResp;
		if(Resp != null)
		{
			SetInfo();
		}
	}
	
	public void SetInfo()
	{
		List<MountActivityInfo> sortlist = SortTheResp (Resp);
		// Surplus rows are hidden before the empty check, so an empty response still hides every
		// old row.
		for(int j=sortlist.Count;j<nItemList.Count;j++)
		{
			nItemList[j].gameObject.SetActive(false);
		}
		if(sortlist.Count <= 0)
		{ 
			return;
		}
		for(int i=0;i<sortlist.Count ;i++)
		{
			GemstoneActivityCfg tempcfg = ManagerTemplate<MountManager>.instance.GetStoneActCfgByid(sortlist[i].id);
			// If the cfg lookup fails, the row at that index is left as it was.
			if(tempcfg != null)
			{
				GameObject item = null;
				StoneActRewardItem citem = null;
				if(i >= nItemList.Count)
				{
					Vector3 temp = nItem.transform.localPosition;
					// Clones stack 145 units down per sorted index.
					temp.y = temp.y - 145*i;
					item = Instantiate(nItem);
					citem = item.GetComponent<StoneActRewardItem>();
					item.transform.parent = nItem.transform.parent;
					item.transform.localScale = nItem.transform.localScale;
					item.transform.localPosition = temp;
					nItemList.Add(citem);
				}
				else
				{
					item = nItemList[i].gameObject;
					citem = nItemList[i];
				}
				item.SetActive(true);
				citem.SetInfo(tempcfg,sortlist[i]);
			}
		}
	}
	List<MountActivityInfo> SortTheResp(GemstoneActivityInfoResp resp)
	{
		List<MountActivityInfo> smounlist = new List<MountActivityInfo>();
		for(int i=0;i<resp.activity_infos.Length;i++)
		{
			if(resp.activity_infos[i].a_state != 1)
			{
				smounlist.Add(resp.activity_infos[i]);
			}
		}
		int rewardcount = smounlist.Count;
		// A higher score comes first: 95 when progress is positive, otherwise 0, plus count minus
		// id, so lower ids lead within a weight. With count 2, id 1 at progress 0 scores 1 and id
		// 2 at progress 3 scores 95, so id 2 leads. Entries with a_state 1 were dropped above.
		smounlist.Sort(delegate(MountActivityInfo sp1,MountActivityInfo sp2){
			int stepid1 = rewardcount - sp1.id;
			int stepid2 = rewardcount - sp2.id;
			int state1step = 0;
			int state2step = 0;
			if(sp1.progress <=0 )
			{
				state1step = 0;
			}
			else 
			{
				state1step = 95 ;
			}
			if(sp2.progress<=0 )
			{
				state2step = 0;
			}
			else
			{
				state2step = 95 ;
			}
			int total1 = state1step + stepid1;
			int total2 = state2step + stepid2;
			if(total1 > total2)
				return -1;
			else if(total1 < total2)
				return 1;
			else return 0;
		});
		return smounlist;
	}
}
