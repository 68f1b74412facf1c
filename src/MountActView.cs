/*
 * Lists mount activity targets: OnEnable subscribes to MOUNT_ACTIVITY_INFO_RESP, fills the header
 * from the first activity's cfg, and renders the response cached on MountManager. Each later
 * response re-renders the list, and OnDisable unsubscribes. Rows are clones of the hidden nItem
 * template, reused between renders and ordered by SortTheResp.
 */
using System;
using UnityEngine;
using Config;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;
public class MountActView : UIViewBase {
	public GameObject nItem;
	public UIButton nGotoBt;
	public UILabel nActDestxt;
	public UILabel nActTimetxt;
	public UIScrollView nScroll;
	private MountActivityCfg cfg;
	private MountActivityInfoResp Resp;
	private List<MountActRewardItem> nItemList = new List<MountActRewardItem>();
	// Use this for initialization
	void Start () {
		Pool.GetComponent<UIEventListener> (nGotoBt).onClick = GotoMountPanel;
		nItem.SetActive (false);
		ManagerTemplate<MountManager>.instance.UpdateRed (true);
	}
	
	void GotoMountPanel(GameObject go)
	{
		if (ManagerTemplate<PlayerManager>.instance.isOpenUI(17)) 
		{
			CloseParam param = new CloseParam();
			
			param.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
			// The CloseParam carries FestivalComPanel and a tab index taken from the name of this
			// view's fourth ancestor, so the hierarchy above this view must keep that depth.
			param.funEx = FestivalComPanel.getKeyIndex(transform.parent.parent.parent.parent.gameObject.name).ToString();
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Mount/MountPanel",true,"0",0,param);
			
		} 
		else
		{
			TipsManager.ShowTip(311);
		}
	}
	void OnEnable()
	{
		ProtocolManager.instance.AddProtocolListent(CommandCode.MOUNT_ACTIVITY_INFO_RESP,OnGetMountActResp);
		Resp = ManagerTemplate<MountManager>.instance.nMountActResp;
		if(Resp != null && Resp.activity_infos.Length>0)
		{
			cfg = ManagerTemplate<MountManager>.instance.GetCfgByid (Resp.activity_infos[0].id);
		}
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
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.MOUNT_ACTIVITY_INFO_RESP,OnGetMountActResp);
	}

	void OnGetMountActResp(params object[] args)
	{
		// Responses arrive in args[1]; anything other than a MountActivityInfoResp becomes null
		// and is ignored.
		Resp = args[1] as MountActivityInfoResp;
		if(Resp != null)
		{
			SetInfo();
		}
	}

	public void SetInfo()
	{
		List<MountActivityInfo> sortlist = SortTheResp (Resp);
		for(int i=0;i<sortlist.Count ;i++)
		{
			MountActivityCfg tempcfg = ManagerTemplate<MountManager>.instance.GetCfgByid(sortlist[i].id);
			if(tempcfg != null)
			{
				GameObject item = null;
				MountActRewardItem citem = null;
				if(i >= nItemList.Count)
				{
					Vector3 temp = nItem.transform.localPosition;
					// Clones stack 145 units down per sorted index, so index 2 sits 290 below the
					// template.
					temp.y = temp.y - 145*i;
					item = Instantiate(nItem);
					citem = item.GetComponent<MountActRewardItem>();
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
			else if(i < nItemList.Count)
			{
				// A row whose cfg lookup fails is hidden rather than left showing the data of an
				// earlier render.
				nItemList[i].gameObject.SetActive(false);
			}
		}
		// Rows beyond the new list length, left over from a longer earlier response, are hidden.
		for(int j=sortlist.Count;j<nItemList.Count;j++)
		{
			nItemList[j].gameObject.SetActive(false);
		}
	}
	List<MountActivityInfo> SortTheResp(MountActivityInfoResp resp)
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
		// A higher score comes first. The score is a p_state weight (0 gives 1, 1 gives 95, any
		// other value gives -200) plus count minus id, so within a weight lower ids lead. With
		// count 3: id 1 at p_state 1 scores 97, id 2 at p_state 0 scores 2, and id 3 at p_state 2
		// scores -200, giving the order 1, 2, 3. Entries with a_state 1 were dropped above.
		smounlist.Sort(delegate(MountActivityInfo sp1,MountActivityInfo sp2){
			int stepid1 = rewardcount - sp1.id;
			int stepid2 = rewardcount - sp2.id;
			int state1step = 0;
			int state2step = 0;
			if(sp1.p_state == 0)
			{
				state1step = 1;
			}
			else if(sp1.p_state == 1)
			{
				state1step = 95 ;
			}
			else
			{
				state1step = -200;
			}
			if(sp2.p_state == 0)
			{
				state2step = 1;
			}
			else if(sp2.p_state == 1)
			{
				state2step = 95 ;
			}
			else
			{
				state2step = -200;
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
