/*
 * Shows the guild PK activity panel. On enable it registers a GuildPkActivityInfoResp listener and
 * reads the response cached in NewActivityManager. If that response exists, it sends a
 * TimeActivityInfoReq for the activity id, fills the description, date range and remaining time,
 * and builds the reward rows. Each row pairs the i-th reward id from the activity config with the
 * i-th ranking entry, and the ranking list is padded to at least four entries. The rank button
 * opens the BangHuiRankInfo overlay with the same activity info, and the overlay is hidden again
 * on every enable.
 */
using UnityEngine;
using System.Collections.Generic;

using PrireLin.Managers;
using NetProtocol;
using Config;
public class BangHuiActPK : UIViewBase
{
    public GameObject nItem; 
    public UILabel nActDestxt; 
    public UILabel nActTimetxt; 
    public UILabel nActLastTimetxt;
    public UIScrollView nScroll; 
    public BangHuiRankInfo nRankInfoView;
    public UIButton nRankInfoBt;

    private CfgActivityActivityData cfg = null;
    private GuildPkActivityInfoResp Resp = null;


    private List<BangHuiPKtem> nItemList = new List<BangHuiPKtem>();

    // Use this for initialization
    void Start()
    {
        nItem.SetActive(false);
        // Assigning with = replaces any existing click handler on the rank button.
        nRankInfoBt.GetComponent<UIEventListener>().onClick = CheckRankInfo;
    }

    void CheckRankInfo(GameObject go)
    {
        // The overlay is filled only when it is not already showing. Resp must be non-null here,
        // because its activity info is read directly.
        if (!nRankInfoView.gameObject.activeInHierarchy )
        {
            nRankInfoView.SetInfo( Resp.guild_pk_activity_info );
            nRankInfoView.gameObject.SetActive(true);
        }
    }

    void OnEnable()
    {
        ProtocolManager.instance.AddProtocolListent((int)ProtoID.GuildPkActivityInfoResp, OnGetPKActResp);
        Resp = ManagerTemplate<NewActivityManager>.instance.nGuildPkInfoResp;
        // The request is sent only when a cached response exists, since the activity id comes from
        // it.
        if (Resp != null)
        {
            TimeActivityInfoReq req = new TimeActivityInfoReq();
            req.id = Resp.guild_pk_activity_info.id;  
            ProtocolManager.instance.SendMessage((int)ProtoID.TimeActivityInfoReq, req);
        }
        
        if (Resp != null)
            cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(Resp.guild_pk_activity_info.id);

        if (cfg != null && Resp != null)
        {
            nActDestxt.text = cfg.desc;
            string bdate = TimeManager.GetDate(Resp.guild_pk_activity_info.start_time * 1000L, true);
            string edate = TimeManager.GetDate(Resp.guild_pk_activity_info.end_time * 1000L, true);
            string txt = string.Empty;
            // Remaining seconds are computed as in the teamwork panel; zero or less shows the
            // fixed ended text.
            long cTime = Resp.guild_pk_activity_info.end_time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            nActTimetxt.text = bdate + " - " + edate;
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
        nScroll.ResetPosition();
        // The rank overlay always starts hidden when the panel is enabled.
        nRankInfoView.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        ProtocolManager.instance.RemoveProtocolListent((int)ProtoID.GuildPkActivityInfoResp, OnGetPKActResp);
    }

    void OnGetPKActResp(params object[] args)
    {
        Resp = args[1] as GuildPkActivityInfoResp;
        // A reply refreshes the config as well, so the rows use the reward list of the activity
        // that was received.
        if (Resp != null)
            cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(Resp.guild_pk_activity_info.id);
        if (Resp != null && cfg != null)
            SetInfo();
    }

    public void SetInfo()
    {
        List<GuildPkRank> respList = SortTheResp(Resp);

        if (respList.Count <= 0)
            return;

        for (int i = 0; i < respList.Count; i++)
        {
            // Row building stops once the config has no reward for index i. For example, 4 rewards
            // with 6 ranking entries produce rows 0 to 3 only.
            if (cfg.rewards.Count <= i)
                return;

            TimeActivityRewardData timecfig = ManagerTemplate<NewActivityManager>.instance.GetTimeActRewardConfigByID(cfg.rewards[i]);
            if (timecfig != null)
            {
                GameObject go = null;
                BangHuiPKtem item = null;
                if (i >= nItemList.Count)
                {
                    Vector3 locpos = nItem.transform.localPosition;
                    // Rows are spaced 128 units apart downward from the template.
                    locpos.y = locpos.y - 128 * i;
                    go = GameObject.Instantiate(nItem);
                    item = go.GetComponent<BangHuiPKtem>();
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

                item.SetInfo(timecfig, respList[i]);
            }
        }
    }

    /// <summary>
    /// Returns the ranking entries in server order, padded with placeholder entries up to a count
    /// of four. Each placeholder gets rank = position + 1, value 0 and a fixed placeholder guild
    /// name. For example, one ranking entry gains ranks 2, 3 and 4, while lists of four or more are
    /// left unchanged.
    /// </summary>
    List<GuildPkRank> SortTheResp(GuildPkActivityInfoResp resp)
    {
        List<GuildPkRank> respList = new List<GuildPkRank>();
        for (int i = 0; i < resp.guild_pk_activity_info.rank.Length; i++)
        {
            respList.Add(resp.guild_pk_activity_info.rank[i]);
        }

        for (int i = respList.Count; i < 4; i++ )
        { 
            GuildPkRank item = new GuildPkRank();
            item.rank = (byte)(i+1);
            item.value = 0;
            item.guild_name = "虚位以待";
            respList.Add(item);        
        }

        return respList;
    }
}
