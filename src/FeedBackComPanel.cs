/*
 * Builds a list of up to five activity entries from server responses held by the mount,
 * new-activity and activity managers, and shows one row per entry. Each time the panel is enabled,
 * _OnEnable hides every pooled row and calls FeekCfg, which clears and refills CfgList in a fixed
 * order: wing, mount, gemstone, kill boss, then special boss. Rows are then reused, or cloned from
 * the hidden template, to match the list. Rows stay in nItemList across enables, so the pool only
 * grows and surplus rows just remain hidden.
 */
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;
using System.Collections.Generic;

//mini活动缓存配置
public class FeedBackMyCfg
{
    public string nTime;
    public string nDes;
    public string nUI_name;
    public string nAct_name;
    public bool isShine;
}
public class FeedBackComPanel : Panel
{
    /// <summary>
    /// Template row; it is hidden on start and never added to nItemList, so only its clones are
    /// ever shown.
    /// </summary>
    public GameObject nItem;
    public UIScrollView nScroView;

    /// <summary>
    /// Last responses read from the managers; FeekCfg overwrites all five on every rebuild, and a
    /// null response means that activity is skipped.
    /// </summary>
    private WingActInfoResp Resp1;
    private MountActivityInfoResp Resp2;
    private GemstoneActivityInfoResp Resp3;
    private KillBossActivityInfoResp Resp4;
    private KillSpecialBossActivityInfoResp Resp5;

    /// <summary>
    /// Cleared and rebuilt by FeekCfg; entry i here pairs with row i in nItemList.
    /// </summary>
    private List<FeedBackMyCfg> CfgList=new List<FeedBackMyCfg>();
    private List<FeedBackItem> nItemList = new List<FeedBackItem>();
    protected override void _Start()
    {
        nItem.SetActive(false);
    }
    protected override void _OnEnable()
    {
        // Hide every pooled row first so rows past the new entry count stay hidden.
        foreach (FeedBackItem nitem in nItemList)
        {
            nitem.gameObject.SetActive(false);
        }
        FeekCfg();
        // With no entries the rows stay hidden and the scroll view is left as it was.
        if (CfgList.Count == 0)
            return;

        for (int i = 0; i < CfgList.Count;i++ )
        {
            GameObject nitem=null;
            FeedBackItem mb=null;
            // Pool too small: clone the template for this index.
            if (i >= nItemList.Count)
            {
                Vector3 po = nItem.transform.localPosition;
                // Row i sits 125 units below the template per index, e.g. i = 2 lands 250 below;
                // reused rows keep the position they got when cloned for the same index.
                po.y = po.y - 125 * i;
                nitem = GameObject.Instantiate(nItem);
                mb = nitem.GetComponent<FeedBackItem>();
                // Assigning parent keeps the world transform, so scale and local position are set
                // again afterwards to match the template's local layout.
                nitem.transform.parent = nItem.transform.parent;
                nitem.transform.localScale = nItem.transform.localScale;
                nitem.transform.localPosition = po;
                nItemList.Add(mb);
            }
            else
            {
                nitem = nItemList[i].gameObject;
                mb = nItemList[i];
            }
            nitem.SetActive(true);
            mb.SetInfo(CfgList[i]);
        }
        // Called after the rows are activated so the scroll view restarts with the new content.
        nScroView.ResetPosition();        
    }

    /// <summary>
    /// Fills CfgList in two passes: first it decides for each source whether it is open, then it
    /// adds one record per open source whose config is found.
    /// </summary>
    void FeekCfg()
    {
        Resp1 = ManagerTemplate<MountManager>.instance.nWingActResp;
        bool isOpen1 = false;
        if (Resp1 != null)
        {
            foreach (NetProtocol.MountActivityInfo info in Resp1.activity_infos)
            {
                // One entry in state 2 or 3 is enough to mark the source open; the loop stops at
                // the first match.
                if (info.a_state == 2||info.a_state==3)
                {
                    isOpen1 = true;
                    break;
                }
            }
        }

        Resp2 = ManagerTemplate<MountManager>.instance.nMountActResp;
        bool isOpen2 = false;
        if (Resp2 != null)
        {
            foreach (NetProtocol.MountActivityInfo info in Resp2.activity_infos)
            {
                if (info.a_state ==2 || info.a_state == 3)
                {
                    isOpen2 = true;
                    break;
                }
            }
        }

        Resp3 = ManagerTemplate<MountManager>.instance.nStoneActResp;
        bool isOpen3 = false;
        if (Resp3 != null)
        {
            foreach (NetProtocol.MountActivityInfo info in Resp3.activity_infos)
            {
                if (info.a_state == 2 || info.a_state == 3)
                {
                    isOpen3 = true;
                    break;
                }
            }
        }

        Resp4 = ManagerTemplate<NewActivityManager>.instance.mKillBossInfoResp;
        bool isOpen4 = false;
        if (Resp4 != null)
        {
            foreach (NetProtocol.MountActivityInfo info in Resp4.activity_infos)
            {
                if (info.a_state == 2 || info.a_state == 3)
                {
                    isOpen4 = true;
                    break;
                }
            }
        }

        Resp5 = ManagerTemplate<ActivityManager>.instance.nKillSpecialBossInfoResp;
        bool isOpen5 = false;
        if (Resp5 != null)
        {
            // This response carries a single status instead of a list of entries, so it is checked
            // directly.
            if (Resp5.status == 2 || Resp5.status == 3)
            {
                isOpen5 = true;
            }
        }

        //活动翅膀
        CfgList.Clear();
        // A record is added only when the response exists, is open, has entries and a config is
        // found; failing any of these drops that activity without notice.
        if (Resp1 != null)
        {
            if (isOpen1 && Resp1.activity_infos.Length > 0)
            {
                // Wing config is looked up by the response's act_id, while the other list-based
                // sources use the id of their first entry.
                Config.FeedbackControlCfg cfg = ManagerTemplate<MountManager>.instance.GetFeedBackActControlCfgByid(Resp1.act_id);
                if (cfg != null)
                {
                    FeedBackMyCfg data = new FeedBackMyCfg();
                    data.nTime = cfg.timeDesc;
                    data.nDes = cfg.activityDesc;
                    data.nUI_name = "UI/Prefab/Activity/WingAct/WingActPanel";
                    data.nAct_name = string.Empty;
                    // The icon name stays empty when no function-open config exists for this id.
                    Config.FunctionOpenCfg info = ManagerTemplate<PlayerManager>.instance.GetFuncOpenCfg(12);
                    if (info != null)
                    {
                        data.nAct_name = info.icon;
                    }
                    data.isShine = ManagerTemplate<MountManager>.instance.WingShine_Feedback;

                    CfgList.Add(data);
                }
            }
        }
        //活动坐騎
        if (Resp2 != null)
        {
            if (isOpen2 && Resp2.activity_infos.Length > 0)
            {
                // This placeholder is replaced by the lookup; a null lookup result skips the mount
                // entry.
                Config.MountActivityCfg cfg = new Config.MountActivityCfg();
                if (Resp2.activity_infos.Length>0)
                {
                    // Only the first entry's id chooses the config, even when several entries
                    // exist.
                    cfg = ManagerTemplate<MountManager>.instance.GetCfgByid(Resp2.activity_infos[0].id);
                }
                if (cfg != null)
                {
                    FeedBackMyCfg data = new FeedBackMyCfg();
                    data.nTime = cfg.timeDesc;
                    data.nDes = cfg.activityDesc;
                    data.nUI_name = "UI/Prefab/Activity/MountAct/MountActPanel";
                    data.nAct_name = string.Empty;
                    Config.FunctionOpenCfg info = ManagerTemplate<PlayerManager>.instance.GetFuncOpenCfg(17);
                    if (info != null)
                    {
                        data.nAct_name = info.icon;
                    }
                    data.isShine = ManagerTemplate<MountManager>.instance.MountShine_Feekback;

                    CfgList.Add(data);
                }
            }
        }
        //活动宝石
        if (Resp3 != null)
        {
            if (isOpen3 && Resp3.activity_infos.Length > 0)
            {
                Config.GemstoneActivityCfg cfg = new Config.GemstoneActivityCfg();
                if (Resp3.activity_infos.Length>0)
                {
                    cfg = ManagerTemplate<MountManager>.instance.GetStoneActCfgByid(Resp3.activity_infos[0].id);
                }
                if (cfg != null)
                {
                    FeedBackMyCfg data = new FeedBackMyCfg();
                    data.nTime = cfg.timeDesc;
                    data.nDes = cfg.activityDesc;
                    data.nUI_name = "UI/Prefab/Activity/StoneAct/StoneActPanel";
                    data.nAct_name = string.Empty;
                    Config.FunctionOpenCfg info = ManagerTemplate<PlayerManager>.instance.GetFuncOpenCfg(66);
                    if (info != null)
                    {
                        data.nAct_name = info.icon;
                    }
                    data.isShine = ManagerTemplate<MountManager>.instance.StoneShine_Feedback;

                    CfgList.Add(data);
                }
            }
        }
        //活动世界BOSS
        if (Resp4 != null)
        {
            if (isOpen4 && Resp4.activity_infos.Length > 0)
            {
                Config.KillBossActivityCfg cfg = new Config.KillBossActivityCfg();
                if (Resp4.activity_infos.Length>0)
                {
                    cfg = ManagerTemplate<NewActivityManager>.instance.GetCfgByid(Resp4.activity_infos[0].id);
                }
                if (cfg != null)
                {
                    FeedBackMyCfg data = new FeedBackMyCfg();
                    data.nTime = cfg.timeDesc;
                    data.nDes = cfg.activityDesc;
                    data.nUI_name = "UI/Prefab/Activity/BossAct/BossActView";
                    data.nAct_name = string.Empty;
                    // Both boss entries ask for the same function-open config, so they show the
                    // same icon.
                    Config.FunctionOpenCfg info = ManagerTemplate<PlayerManager>.instance.GetFuncOpenCfg(39);
                    if (info != null)
                    {
                        data.nAct_name = info.icon;
                    }
                    data.isShine = ManagerTemplate<NewActivityManager>.instance.BossShine_Feedback;

                    CfgList.Add(data);
                }
            }
        }
        //活动血战BOSS
        if (Resp5 != null)
        {
            if (isOpen5)
            {
                // Looked up by the response's own id, since this source has no entry list.
                Config.KillSepcialBossActivityCfg cfg = ManagerTemplate<ActivityManager>.instance.getKillBossActivityCfg(Resp5.id);
                if (cfg != null)
                {
                    FeedBackMyCfg data = new FeedBackMyCfg();
                    data.nTime = cfg.timeDesc;
                    data.nDes = cfg.activityDesc;
                    data.nUI_name = "UI/Prefab/Activity/BossAct/BloodBossActView";
                    data.nAct_name = string.Empty;
                    Config.FunctionOpenCfg info = ManagerTemplate<PlayerManager>.instance.GetFuncOpenCfg(39);
                    if (info != null)
                    {
                        data.nAct_name = info.icon;
                    }
                    // This entry never shows the highlight.
                    data.isShine = false;
                    
                    CfgList.Add(data);
                }
            }
        }
    }
}
