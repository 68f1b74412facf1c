/*
 * Shows the guild boss activity, time activity 4. OnEnable reads the response and its config,
 * writes the description, the start and end dates and the remaining time, then builds the reward
 * rows. The view registers itself under key 4 in AllTimeActivityUIViewBaseDictionary;
 * BaseUpdateData re-reads the response and rebuilds only the rows. SortTheResp orders the rewards,
 * and SetInfo reuses or instantiates GuildBossActItem rows stacked 152 units apart.
 */
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;


public class GuildBossActView : UIViewBase 
{
    public GameObject nItem;

    public UILabel nActDestxt;
    public UILabel nActTimetxt;
    public UILabel nActLastTimetxt;

    public UIScrollView nScroll;
    
    public UIButton gotoBtn;

    private Config.CfgActivityActivityData cfg;
    private TimeActivityInfoResp Resp;

    private List<GuildBossActItem> nItemList = new List<GuildBossActItem>();

    void Start()
    {
        nItem.SetActive(false);
        // Key 4 matches the activity id passed to GetAllTimeActivityResp.
        ManagerTemplate<NewActivityManager>.instance.AllTimeActivityUIViewBaseDictionary[4] = this;

        Pool.GetComponent<UIEventListener>(gotoBtn).onClick += _OnClickGoto;
    }

    void OnEnable()
    {
        Resp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(4);

        if(Resp != null)
            cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(Resp.time_act_info.id);

        if (cfg!=null && Resp != null)
        {
            nActDestxt.text = cfg.desc;
            // Times arrive in seconds and are scaled to milliseconds for GetDate; the L suffix
            // keeps the product in long arithmetic.
            string sbegintime = TimeManager.GetDate(Resp.time_act_info.start_time * 1000L);
            string sendtime = TimeManager.GetDate(Resp.time_act_info.end_time * 1000L);

            string slasttime = string.Empty;
            // Remaining seconds are the end time minus the current server time. Example: end 1000
            // and now 400 gives 600 seconds to format; zero or less shows the ended text instead.
            long lasttime = Resp.time_act_info.end_time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            nActTimetxt.text = sbegintime + " - " + sendtime;
            if (lasttime>0)
            {
                slasttime = ManagerTemplate<TimeManager>.instance.TimeFormat_Short((int)lasttime);
            }
            else
            {
                slasttime = "活动已结束";
            }
            nActLastTimetxt.text = slasttime;

            SetInfo();
        }

        // Runs even when nothing was filled, so the scroll view always starts at its top.
        nScroll.ResetPosition();
    }

    void _OnClickGoto(GameObject go)
    {
        CloseParam cp = new CloseParam();
        cp.name = "UI/Prefab/ExcitingAct/OpenServiceComPanel";
        cp.funEx = "1";
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/ExcitingActPanel", true, "90", 0, cp, 100,false);
     }

    public override void BaseUpdateData(object da)
    {
        Resp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(4);
        if (Resp != null)
            SetInfo();
    }

    public void SetInfo()
    {
        List<TimeActivityReward> rlist = SortTheResp(Resp);
        // An empty reward list returns and leaves any existing rows as they were.
        if (rlist.Count <= 0)
            return;

        for (int i = 0; i < rlist.Count; i++)
        {
            Config.TimeActivityRewardData cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActRewardConfigByID(rlist[i].reward_id);
            // A reward with no config is skipped, so the row at that index is neither created nor
            // updated.
            if(cfg!=null)
            {
                GameObject item = null;
                GuildBossActItem item_script = null;
                // Rows follow the sorted order; a new row i is placed 152*i below the template, so
                // i = 2 lands 304 units lower.
                if (i >= nItemList.Count)
                {
                    Vector3 pos = nItem.transform.localPosition;
                    pos.y -= 152 * i;
                    item = GameObject.Instantiate(nItem);
                    item_script = item.GetComponent<GuildBossActItem>();
                    item.transform.parent = nItem.transform.parent;
                    item.transform.localScale = nItem.transform.localScale;
                    item.transform.localPosition = pos;
                    nItemList.Add(item_script);
                }
                else
                {
                    item = nItemList[i].gameObject;
                    item_script = nItemList[i];
                }

                item.SetActive(true);

                item_script.SetInfo(cfg, rlist[i],rlist[i].progress , Resp.time_act_info.id);
            }
        }

    }

    List<TimeActivityReward> SortTheResp(TimeActivityInfoResp resp)
    {
        List<TimeActivityReward> rlist = new List<TimeActivityReward>();
        for (int i = 0; i < resp.time_act_info.rewards.Length; i++)
        {
            rlist.Add(resp.time_act_info.rewards[i]);
        }

        int rewardcount = rlist.Count;

        rlist.Sort((sp1, sp2) =>
        {
            // Subtracting from the count gives lower reward ids a higher score. Status 1 adds 95,
            // status 0 adds 1 and any other status adds -200, and higher scores sort first.
            // Example with three rewards: id 3 at status 1 scores 95, id 2 at status 0 scores 2,
            // and id 1 at status 2 scores -198, giving the order 3, 2, 1. Status outweighs id only
            // while ids differ by less than the gaps between these weights.
            int item1id = rewardcount - sp1.reward_id;
            int item2id = rewardcount - sp2.reward_id;

            int des1 = 0;
            int des2 = 0;

            if (sp1.status == 0)
                des1 = 1;
            else if (sp1.status == 1)
                des1 = 95;
            else
                des1 = -200;

            if (sp2.status == 0)
                des2 = 1;
            else if (sp2.status == 1)
                des2 = 95;
            else
                des2 = -200;

            int item1score = des1 + item1id;
            int item2score = des2 + item2id;

            if (item1score > item2score)
                return -1;
            else if (item1score < item2score)
                return 1;

            return 0;
        });

        return rlist;
    }
}
