/*
 * Shows the guild teamwork activity panel. On enable it registers a TeamworkActResp listener,
 * sends a TeamworkActReq and reads the response cached in NewActivityManager. When both that
 * response and its activity config exist, it fills the description, date range and remaining time
 * and builds the reward rows. Rows are cloned on demand from the hidden template nItem, kept in
 * nItemList and reused by index on later refreshes. The listener replaces Resp and rebuilds the
 * rows whenever a reply arrives, and it is removed on disable so the handler only runs while the
 * panel is active.
 */
using UnityEngine;
using System.Collections.Generic;

using PrireLin.Managers;
using NetProtocol;
using Config;

public class BangHuiActHelp : UIViewBase
{
    public GameObject nItem;
    public UILabel nActDestxt;
    public UILabel nActTimetxt;
    public UILabel nActLastTimetxt;
    public UIScrollView nScroll;
    public UIButton gotoBtn;

    /// <summary>
    /// Activity config found by the response's time_act_info.id; it stays null until a cached
    /// response is available.
    /// </summary>
    private CfgActivityActivityData cfg=null;
    private TeamworkActResp Resp=null;

    /// <summary>
    /// Row pool in which index i shows the i-th sorted entry; a row is only instantiated when the
    /// pool is shorter than i + 1.
    /// </summary>
    private List<BangHuiActHelpItem> nItemList = new List<BangHuiActHelpItem>();

	// Use this for initialization
	void Start () {
        // The template stays hidden and serves only as the clone source for rows.
        nItem.SetActive(false);
        gotoBtn.GetComponent<UIEventListener>().onClick += _OnClickGoto;
	}

    void _OnClickGoto(GameObject go)
    {
        // The CloseParam carries a panel path and a funEx value, which are passed with tab
        // argument "4" when the guild panel is opened.
        CloseParam param = new CloseParam();
        param.name = "UI/Prefab/ExcitingAct/OpenServiceComPanel";
        param.funEx ="1";
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/GuildPanel", true, "4", 0, param);
    }

    void OnEnable()
    {
        // The listener is added before the request is sent, so the reply reaches OnGetBossActResp.
        ProtocolManager.instance.AddProtocolListent((int)ProtoID.TeamworkActResp, OnGetBossActResp);

        TeamworkActReq req = new TeamworkActReq();
        ProtocolManager.instance.SendMessage((int)ProtoID.TeamworkActReq, req);
        // The labels are filled from the manager's cached copy right away; later replies refresh
        // the rows through the listener.
        Resp = ManagerTemplate<NewActivityManager>.instance.nTeamworkActResp;

        if (Resp != null)
            cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(Resp.time_act_info.id);

        if (cfg != null && Resp != null)
        {

            nActDestxt.text = cfg.desc;
            // Activity times are in seconds, and the 1000L factor turns them into milliseconds for
            // GetDate using long arithmetic.
            string bdate = TimeManager.GetDate(Resp.time_act_info.start_time * 1000L, true);
            string edate = TimeManager.GetDate(Resp.time_act_info.end_time * 1000L, true);
            string txt = string.Empty;
            // Remaining seconds until the end. For example, end 5000 and server time 4400 give
            // 600, which is then formatted; zero or less shows the fixed ended text instead.
            long cTime = Resp.time_act_info.end_time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            nActTimetxt.text = bdate  + " - " + edate;
            if (cTime > 0)
            {
                txt = ManagerTemplate<TimeManager>.instance.TimeFormat_Short((int)cTime);
            }
            else
            {
                txt = "活动已结束";
            }
                
            nActLastTimetxt.text = txt;

            SetInfo();
        }
        // The scroll view is reset on every enable, even when no data was shown.
        nScroll.ResetPosition();
    }

    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent((int)ProtoID.TeamworkActResp, OnGetBossActResp);
    }

    void OnGetBossActResp(params object[] args)
    {
        // args[1] holds the reply. If it is not a TeamworkActResp, Resp becomes null and no rows
        // are refreshed.
        Resp = args[1] as TeamworkActResp;
        if(Resp!=null)
            SetInfo();
    }

    public void SetInfo()
    {
        // Callers must make sure Resp is non-null, because SortTheResp reads resp.act_info
        // directly.
        List<ActInfo> respList = SortTheResp(Resp);

        if (respList.Count <= 0)
            return;

        for (int i = 0; i < respList.Count; i++)
        {
            // Each entry's reward config is looked up by its own id, and entries without a config
            // get no row.
            TimeActivityRewardData timecfig = ManagerTemplate<NewActivityManager>.instance.GetTimeActRewardConfigByID(respList[i].id);
            if (timecfig != null)
            {
                GameObject go=null;
                BangHuiActHelpItem item =null;
                if (i >= nItemList.Count)
                {
					Vector3 locpos = nItem.transform.localPosition;
					// Each new row sits 152 units below the template per index; for example, i = 2
					// is placed 304 lower.
					locpos.y = locpos.y - 152 * i;
                    go = GameObject.Instantiate(nItem);
                    item = go.GetComponent<BangHuiActHelpItem>();
                    go.transform.parent = nItem.transform.parent;
                    go.transform.localScale = nItem.transform.localScale;
                    go.transform.localPosition = locpos;
                    nItemList.Add(item);
                }
                else
                {
                    go = nItemList[i].gameObject;
                    item = nItemList[i];
                }

                go.SetActive(true);

                item.SetInfo(timecfig, respList[i] );
            }
        }
    }

    /// <summary>
    /// Copies act_info and sorts it by score = (entry count - id) + a state bonus, with the highest
    /// score first. The bonus is +1 for p_state 0, +95 for p_state 1 and -200 for any other state.
    /// For example, three entries with id 1/state 1, id 2/state 0 and id 3/state 2 score 97, 2 and
    /// -200, in that order. Within the same state a lower id comes first, and a state-1 entry
    /// outranks a state-0 entry unless their ids differ by more than 94.
    /// </summary>
    List<ActInfo> SortTheResp(TeamworkActResp  resp)
    {
        List<ActInfo> respList = new List<ActInfo>();
        for (int i = 0; i < resp.act_info.Length; i++)
        {
            respList.Add(resp.act_info[i]);
        }
        int rewardcount = respList.Count;
        respList.Sort((ActInfo sp1, ActInfo sp2) =>
        {
            int rank1 = rewardcount - sp1.id;
            int rank2 = rewardcount - sp2.id;
            int addrank1=0,addrank2=0;
            if (sp1.p_state == 0)
            {
                addrank1 = 1;
            }
            else if (sp1.p_state == 1)
            {
                addrank1 = 95;
            }
            else
            {
                addrank1 = -200;
            }

            if (sp2.p_state == 0)
            {
                addrank2 = 1;
            }
            else if (sp2.p_state == 1)
            {
                addrank2 = 95;
            }
            else
            {
                addrank2 = -200;
            }

            int rank1tals = addrank1+rank1;
            int rank2tals = addrank2 + rank2;

            // The comparator returns -1 for the larger score, so List.Sort puts higher scores
            // first.
            if (rank1tals >rank2tals)
            {
                return -1;
            }
            else if (rank1tals <rank2tals)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        );
        return respList;
    }
}
