/*
 * Shows the guild rank time activity. In Start it registers itself with NewActivityManager under
 * its sub-type. On enable it requests the guild rank info, and each response fills the
 * description, dates, remaining time and reward rows. The config, dates and remaining time come
 * from the stored time activity response for id 6. The rank response supplies only two things: the
 * first-place guild name shared by every row, and the list shown in the rank popup.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;
using System;
using Config;

public class GuildRankActView : UIViewBase
{
    public GameObject nItem;
    public UILabel nActDestxt;
    public UILabel nActTimetxt;
    public UILabel nActLastTimetxt;
    public UIButton nRankInfoBt;

    public UIScrollView nScroll;

    public GuildRankActRankInfo nRankInfoView;

    private List<GuildRankActItem> nItemList = new List<GuildRankActItem>();
    private CfgActivityActivityData cfg;

    private TimeActivityInfoResp Resp;
    private TimeActivityGuildRankInfoResp _RespInfo = null;
    void Start()
    {
        nItem.SetActive(false);
        Pool.GetComponent<UIEventListener>(nRankInfoBt).onClick = CheckRankInfo;
        // Runs once in Start and makes this instance reachable through the manager's dictionary,
        // keyed by the GUILD_RANK_ACTIVITY sub-type.
        ManagerTemplate<NewActivityManager>.instance.AllTimeActivityUIViewBaseDictionary[(int)NewActivityManager.SubTimeActivityType.GUILD_RANK_ACTIVITY] = this;
    }

    void CheckRankInfo(GameObject go)
    {
        if (!nRankInfoView.gameObject.activeInHierarchy)
        {
            nRankInfoView.SetInfo(_RespInfo);
            nRankInfoView.gameObject.SetActive(true);
        }
    }

    void OnEnable()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.TIME_ACTIVITY_GUILD_RANK_INFO_RESP, RespComing);
        // The listener is registered before the request goes out, so the reply is caught;
        // OnDisable removes it.
        ManagerTemplate<NewActivityManager>.instance.GetGuildRankinfoReQ();
    }

    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TIME_ACTIVITY_GUILD_RANK_INFO_RESP, RespComing);
    }

    void RespComing(params object[] args)
    {
        // A payload of another type gives null and skips the redraw.
        _RespInfo = args[1] as TimeActivityGuildRankInfoResp;

        if (_RespInfo != null)
        {
            PanelStart();
        }
    }

    void PanelStart()
    {
        // The same id 6 that GuildActIsHave checks; cfg is looked up only when both this response
        // and the rank response exist.
        Resp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(6);

        if (Resp != null && _RespInfo != null)
        {
            cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(Resp.time_act_info.id);
        }

        if (cfg != null)
        {
            nActDestxt.text = cfg.desc;

            // Casting to long before multiplying by 1000 keeps the millisecond value in 64-bit
            // arithmetic.
            long sTime = (long)Resp.time_act_info.start_time * 1000;
            long eTime = (long)Resp.time_act_info.end_time * 1000;

            string sTimeStr = TimeManager.GetDate(sTime);
            string eTimeStr = TimeManager.GetDate(eTime);

            string haveTimeStr = string.Empty;

            // For example, end_time 9000 with server time 8000 leaves 1000 seconds to format; zero
            // or less shows the ended text.
            long cur = Resp.time_act_info.end_time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();

            nActTimetxt.text = sTimeStr + " - " + eTimeStr;
            if (cur>0)
            {
                haveTimeStr = ManagerTemplate<TimeManager>.instance.TimeFormat_Short((int)cur);
            }
            else
            {
                haveTimeStr = "活动已结束";
            }



            nActLastTimetxt.text = haveTimeStr;

            SetInfo();
        }

        // Runs on every response, so the list returns to the top and the rank popup closes even
        // when no config was found.
        nScroll.ResetPosition();

        nRankInfoView.gameObject.SetActive(false);
    }

    public void SetInfo()
    {
        if (cfg.rewards.Count <= 0) return;

        // The first-place name is looked up once and passed to every row; GuildRankActItem shows
        // it only on a row whose condition is guild rank 1.
        string name=LearderGuildName();

        for (int i = 0; i < cfg.rewards.Count; i++)
        {
            Config.TimeActivityRewardData tmpcfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActRewardConfigByID(cfg.rewards[i]);
            if (tmpcfg != null)
            {
                GameObject go = null;
                GuildRankActItem cont = null;
                // Rows are pooled in nItemList; new clones step 152 units downward per index, so
                // index 1 lands at y minus 152.
                if (i >= nItemList.Count)
                {
                    Vector3 BasePos = nItem.transform.localPosition;
                    BasePos.y = BasePos.y - 152 * i;
                    go = Instantiate(nItem);
                    cont = go.GetComponent<GuildRankActItem>();
                    go.transform.parent = nItem.transform.parent;
                    go.transform.localScale = nItem.transform.localScale;
                    go.transform.localPosition = BasePos;
                    nItemList.Add(cont);
                }
                else
                {
                    go = nItemList[i].gameObject;
                    cont = nItemList[i];
                }
                go.SetActive(true);

                cont.SetInfo(tmpcfg,name);
            }
        }
    }

    /// <summary>
    /// Returns the guild name for rank 1, or an empty string when there is no response or no rank-1
    /// entry; if several entries have rank 1, the last one wins.
    /// </summary>
    private string LearderGuildName()
    {
        string name = string.Empty;
        if (_RespInfo != null)
        {
            foreach (RankPlayerPower item in _RespInfo.rank_guilds)
            {
                if (item.rank == 1)
                {
                    name = item.guild_name;
                }
            }
        }
        return name;
    }
}
