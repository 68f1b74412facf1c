/*
 * Shows a time-limited guild activity. On enable it listens for the guild-power rank response and
 * then requests it. Each response fills the description, the date range, the remaining time and a
 * list of reward rows. Reward rows are clones of the nItem template, kept in nItemList and reused
 * across responses. Each row gets the name of the guild holding the rank that its reward condition
 * names. The rank-info button opens nRankInfoView with the last stored response, and each refresh
 * closes that view again.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;
using System;
using Config;

public class GuildPowerActView : UIViewBase
{
    public GameObject nItem;
    public UILabel nActDestxt;
    public UILabel nActTimetxt;
    public UILabel nActLastTimetxt;
    public UIButton nRankInfoBt;

    public UIScrollView nScroll;

    public GuildPowerActRankInfo nRankInfoView;

    private List<GuildPowerActItem> nItemList = new List<GuildPowerActItem>();
    private CfgActivityActivityData cfg;

    private TimeActivityGuildPowerRankInfoResp _RespInfo = null;

    void Start()
    {
        // The template stays hidden; only the clones made from it in SetInfo are shown.
        nItem.SetActive(false);
        Pool.GetComponent<UIEventListener>(nRankInfoBt).onClick = CheckRankInfo;
    }

    void CheckRankInfo(GameObject go)
    {
        if (!nRankInfoView.gameObject.activeInHierarchy)
        {
            // The popup is filled from whatever response was stored last, which may still be null
            // before the first reply.
            nRankInfoView.SetInfo(_RespInfo);
            nRankInfoView.gameObject.SetActive(true);
        }
    }

    void OnEnable()
    {
        // The listener is added before the request is sent, so the reply has a handler waiting;
        // OnDisable removes it again.
        ProtocolManager.instance.AddProtocolListent(CommandCode.TIME_ACTIVITY_GUILD_POWER_RANK_INFO_RESP, RespComing);

        ManagerTemplate<NewActivityManager>.instance.GetGuildPowerinfoReQ();
    }

    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TIME_ACTIVITY_GUILD_POWER_RANK_INFO_RESP, RespComing);
    }

    void RespComing(params object[] args)
    {
        // The payload is read from the second argument; anything that is not this response type
        // gives null and skips the redraw.
        _RespInfo = args[1] as TimeActivityGuildPowerRankInfoResp;

        if (_RespInfo != null)
        {
            PanelStart();
        }
    }

    void PanelStart()
    {
        if (_RespInfo != null)
        {
            cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(_RespInfo.time_act_info.id);
        }

        if (cfg != null)
        {
            nActDestxt.text = cfg.desc;

            // The times are cast to long before being multiplied by 1000, so the
            // seconds-to-milliseconds product is computed in 64-bit arithmetic.
            long sTime = (long)_RespInfo.time_act_info.start_time * 1000;
            long eTime = (long)_RespInfo.time_act_info.end_time * 1000;

            string sTimeStr = TimeManager.GetDate(sTime);
            string eTimeStr = TimeManager.GetDate(eTime);

            string haveTimeStr = string.Empty;

            // Remaining seconds until the end. For example, end_time 5000 with server time 4400
            // gives 600 to format; zero or less shows the ended text instead.
            long cur = _RespInfo.time_act_info.end_time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();

            nActTimetxt.text = sTimeStr + " - " + eTimeStr;
            if (cur > 0)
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

        // Runs whether or not a config was found, so every response scrolls the list back to the
        // top and closes the rank-info popup.
        nScroll.ResetPosition();

        nRankInfoView.gameObject.SetActive(false);
    }

    public void SetInfo()
    {
        if (cfg.rewards.Count <= 0) return;

        for (int i = 0; i < cfg.rewards.Count; i++)
        {
            Config.TimeActivityRewardData tmpcfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActRewardConfigByID(cfg.rewards[i]);
            if (tmpcfg != null)
            {
                GameObject go = null;
                GuildPowerActItem cont = null;
                // A row is created only when the pool is shorter than the reward index. Each clone
                // sits 152 units below the template per index, so index 2 lands at y minus 304.
                // Existing rows are reactivated and refilled.
                if (i >= nItemList.Count)
                {
                    Vector3 BasePos = nItem.transform.localPosition;
                    BasePos.y = BasePos.y - 152 * i;
                    go = Instantiate(nItem);
                    cont = go.GetComponent<GuildPowerActItem>();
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

                // The first condition's value is parsed as the rank whose guild name is looked up;
                // int.Parse throws if the value is not numeric.
                string name = LearderGuildName(int.Parse(tmpcfg.conditions[0].value));

                cont.SetInfo(tmpcfg, name);
            }
        }
    }

    /// <summary>
    /// Scans every ranked guild and returns the name for the given rank. It returns an empty string
    /// when no entry matches or no response is held; if several entries share the rank, the last
    /// one wins.
    /// </summary>
    private string LearderGuildName(int rank)
    {
        string name = string.Empty;
        if (_RespInfo != null)
        {
            foreach (RankPlayerPower item in _RespInfo.rank_guilds)
            {
                if (item.rank == rank)
                {
                    name = item.guild_name;
                }
            }
        }
        return name;
    }
}
