/*
 * Shows the single-recharge activity as a vertical list of reward rows. OnEnable registers for
 * SINGLE_CHARGE_ACTIVITY_INFO_RESP and draws from the cached response in NewActivityManager. Later
 * server pushes redraw through the same SetInfo. SetInfo filters and sorts the entries, then
 * reuses pooled SingleRewardItem clones of the hidden template and clones more when the list
 * grows. The goto button opens the recharge panel, passing a CloseParam that names the festival
 * panel and its single-recharge tab index.
 */
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;

public class SingleRechargeView : UIViewBase
{
	public UnityEngine.GameObject nItem;
	public UIButton nGotoBt;
	public UILabel nActDestxt;
	public UILabel nActTimetxt;
	public UIScrollView nScroll;
	
	List<SingleRewardItem> nItemList = new List<SingleRewardItem>();
	
	/// <summary>
	/// Activity config with id 2. It is loaded only when a cached response has entries, and it
	/// stays set across later enables.
	/// </summary>
	Config.NewRechargeConsumeActivityConfig cfg;
	SingleChargeActivityInfoResp Resp;
	
    void Start()
	{
		UIEventListener.Get(nGotoBt.gameObject).onClick= GotoRechargePanel;
		nItem.SetActive(false);
	}
	void GotoRechargePanel(UnityEngine.GameObject go)
	{
		CloseParam param = new CloseParam();
		param.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
		param.funEx = FestivalComPanel.BTN_SINGLE_RECHARGE_INDEX.ToString();
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, param);
	}
	
	void OnEnable()
	{
		ProtocolManager.instance.AddProtocolListent((int)NetProtocol.PBMessageType.SINGLE_CHARGE_ACTIVITY_INFO_RESP,OnGetSingleRechargeResp);
		Resp = ManagerTemplate<NewActivityManager>.instance.nSingleChargeResp;
        // The config is fetched only when the cached response has at least one entry. Without it,
        // the description and time labels are not written.
        if (Resp!=null&&Resp.continue_recharge_info.Length>0)
        {
            cfg = ManagerTemplate<NewActivityManager>.instance.NewGetRechargeConsumeActConfig(2);
        }
		
        if (cfg!=null && Resp!=null)
        {
            nActDestxt.text = cfg.desc;
            nActTimetxt.text = "活动时间："+cfg.timeDes;
            SetInfo();
        }
		nScroll.ResetPosition();
	}
	
	void OnDisable()
	{
		ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.PBMessageType.SINGLE_CHARGE_ACTIVITY_INFO_RESP,OnGetSingleRechargeResp);
	}
	
	void OnGetSingleRechargeResp(params object[] args)
	{
		// The response object arrives at index 1 of the listener arguments. A failed cast leaves
		// Resp null and nothing is redrawn.
		Resp = args[1] as SingleChargeActivityInfoResp;
		if(Resp!=null)
		{
			SetInfo();
		}
	}
	
	public void SetInfo()
	{
		var respList = SortTheResp(Resp);
		if(respList.Count<=0) return;
		
		for(int i=0;i< respList.Count;i++)
		{
			var _cfg = ManagerTemplate<NewActivityManager>.instance.GetRechargeConsumeActivityRewardConfig(respList[i].id);
			if(_cfg!=null)
			{
				
				UnityEngine.GameObject go = null;
				SingleRewardItem item = null;
				// Rows are pooled by index. A new clone sits 158 units below the template per
				// index, so row 2 is placed 316 units down.
				if(i>= nItemList.Count)
				{
					var pos = nItem.transform.localPosition;
					pos.y = pos.y-158*i;
					go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(nItem);
					item = go.GetComponent<SingleRewardItem>();
					go.transform.parent = nItem.transform.parent;
					go.transform.localScale = nItem.transform.localScale;
					go.transform.localPosition = pos;
					nItemList.Add(item);
				}
				else
				{
					go = nItemList[i].gameObject;
					item = nItemList[i];
				}
				
				go.SetActive(true);
				item.SetInfo(_cfg,respList[i]);
			}
		}
	}
	
	/// <summary>
	/// Drops deleted entries, then sorts in-progress entries first and ended entries last. Ties,
	/// and pairs where neither is in progress or ended, are ordered by ascending id. For example, a
	/// not-started id 43 and an in-progress id 44 come out as 44, then 43.
	/// </summary>
	List<ActInfo> SortTheResp(SingleChargeActivityInfoResp resp)
	{
		List<ActInfo> _list = new List<ActInfo>();
		for(int i=0;i< resp.continue_recharge_info.Length;i++)
		{
			if(resp.continue_recharge_info[i].a_state!=(int)ActivityState.AS_DELETED)
			{
				_list.Add(resp.continue_recharge_info[i]);
			}
		}
		
		int _lessdaynum = _list.Count;
		
		_list.Sort((ActInfo sp1,ActInfo sp2)=>
		{
			if(sp1.p_state!=sp2.p_state)
			{
				if(sp1.p_state==(int)ProgressState.PS_IN_PROGRESS)
				{
					return -1;
				}
				if(sp2.p_state == (int)ProgressState.PS_IN_PROGRESS)
				{
					return 1;
				}
				
				if(sp1.p_state == (int)ProgressState.PS_ENDED)
				{
					return 1;
				}
				if(sp2.p_state == (int)ProgressState.PS_ENDED)
				{
					return -1;
				}
				return sp1.id.CompareTo(sp2.id);
			}
			
			return sp1.id.CompareTo(sp2.id);
		});
		return _list;
	}
	
	SingleChargeActivityInfoResp FakeResp()
	{
		var _info = new NetProtocol.SingleChargeActivityInfoResp();
		
		var _p1 = new ActInfo();
		_p1.id = 43;
		_p1.a_state = (int)ActivityState.AS_ONLINE;
		_p1.max = 20;
		_p1.progress = 43;
		_p1.p_state = (int)ProgressState.PS_NOT_STARTED;
		
		var _p2 = new ActInfo();
		_p2.id = 44;
		_p2.a_state = (int)ActivityState.AS_ONLINE;
		_p2.max = 20;
		_p2.progress = 44;
		_p2.p_state = (int)ProgressState.PS_IN_PROGRESS;
		_info.continue_recharge_info = new ActInfo[]{_p1,_p2};
		
		return _info;
	}
}
