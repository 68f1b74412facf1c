/*
 * Drives the seven-day activity tab, which covers four activities selected by index 1 to 4. A
 * title change looks up the localized day name, finds the config and server info for that index,
 * and passes both to UpdateSevenDaysPage. That method fills a reward pool that is built once, sets
 * the time text and the tween on the jump button according to the server status, selects a status
 * toggle after a short delay, and fills the first-place and own-rank labels. curInfo holds the
 * server info last shown, and the rank button reads it.
 */
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ActivitySevenDaysPage : ActivityInfoPage
{
    //活动按钮
    public TweenScale tweenJumpTimeSales;
    public UIButton btnJumpTimeSales;

    //奖励
    public GameObject RewardUnitTemplate;
    public GameObject TipsPlace;
    public UIGrid RewardUnitGrid;
    public UIScrollView RewardScrollView;
    private bool isRewardListBuilt = false;
    
    //活动条件和时间
    public UILabel txtActivityTitle;
    public UILabel txtActivityTime;
    public List<UIToggle> togActivityStatus;
    public List<ActivityStauts> activityStatusList = new List<ActivityStauts>();
    //活动排行榜
    public UIButton btnActivityRank;
    public ActivityRank activityrank;
    public UILabel txtFirstRankName;
    public UILabel txtFirstRankValue;
    public UILabel txtMyRank;
    public UILabel txtMyRankValue;
    private List<ActivityRewardUnit> rewardUnitList = new List<ActivityRewardUnit>();
    private ActiveOpenServerInfo curInfo;

    private int currentindex = 1;//对应七日登录 《1》7日登录《2》等级冲刺《3》合服战力《4》双倍返利

    public int RankLimit = 100;//合服战力和双倍返利，排名大于此 显示未上榜
    protected override void InitInfoPage()
    {
        Pool.GetComponent<UIEventListener>(btnJumpTimeSales).onClick = OnClickbtnJumpTimeSales;
        Pool.GetComponent<UIEventListener>(btnActivityRank).onClick = OnClickbtnActivtyRank;
    }
    
    protected override void OnAtivityTitleChange(int index)
    {
        // index follows the same 1-to-4 numbering as currentindex, so index 2 builds the keys
        // ACTIVITY_TITLE_2 and ACTIVITY_DAY_2.
        currentindex = index;

        string txttitle = "ACTIVITY_TITLE_" + index;
        if (txtActivityTitle != null)
            txtActivityTitle.text = OTManager.instance.GetOT(txttitle);

        string actname = "ACTIVITY_DAY_" + index;
        string actname1 = OTManager.instance.GetOT(actname);
        txtActivityTitle.text = actname1;

        // The localized day text is both shown as the title and used as the name for the config
        // lookup. Server info is looked up by the raw index.
        var configinfo = ActivityManager.instance.GetActivityDataByName(actname1);
        var serverinfo = ActivityManager.instance.GetActivityServerInfoByDay(index);
        UpdateSevenDaysPage(configinfo, serverinfo);
    }
    private void OnClickbtnJumpTimeSales(GameObject go)
    {
        UIManager.instance.ShowUIPanel("UI/Prefab/Npc/CheaPanel", true, "1");

    }
    //排行榜
    private void OnClickbtnActivtyRank(GameObject go)
    {
        // curInfo is only set by UpdateSevenDaysPage, so that method must have run before the rank
        // button is clicked.
        int acttype = curInfo.type;
        activityrank.RequestRankInfo(acttype);
    }
    /// <summary>
    /// 根据后端返回的数据更新活动状态
    /// </summary>
    public void UpdateActivityStatus(List<ActiveOpenServerInfo> serverinfolist)
    {
        // Each entry's type is one-based. Type 1 drives activityStatusList[0], type 4 drives index
        // 3. Not-begun and unavailable share the default look, and disabled and ended share the
        // disabled look.
        foreach (var d in serverinfolist)
        {
            switch (d.status)
            {
                case (int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_NOTBEGIN:
                case (int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_NOTAVALIABLE:
                    activityStatusList[d.type - 1].SetDefault();
                    break;
                case (int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_AVALIABLE:
                    activityStatusList[d.type - 1].SetAcitve();
                    break;
                case (int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_DISACTIVE:
                case (int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_ENDED:
                    activityStatusList[d.type - 1].SetDisable();
                    break;
                default:
                    break;
            }
        }
    }


    //==============外部调用
    //更新7日登录页面 config 配置表的活动内容 serverinfo 后端传过来的活动时间状态status
    public void UpdateSevenDaysPage(Config.Activitycfg dayactivity, ActiveOpenServerInfo serverinfo)
    {
        // The reward unit pool is created on the first call only. Later calls reuse the same
        // units.
        curInfo = serverinfo;
        //奖励 
        if (!isRewardListBuilt)
        {
            BuildRewardList();
            isRewardListBuilt = true;
        }
        // Every unit is hidden first and then only the first rewards.Count units are shown. For
        // example, 3 rewards after a page that had 5 leaves units 3 and 4 hidden. This relies on
        // the pool holding at least as many units as the config lists rewards.
        for (int i = 0; i < rewardUnitList.Count; i++)
            rewardUnitList[i].gameObject.SetActive(false);
        if (dayactivity != null)
        {
            RewardScrollView.ResetPosition();
            for (int i = 0; i < dayactivity.rewards.Count; i++)
            {
                rewardUnitList[i].gameObject.SetActive(true);
                rewardUnitList[i].UpdateRewardUnit(dayactivity.rewards[i], TipsPlace);
            }
        }
        //时间
        if (serverinfo != null)
        {
            var begintime = TimeManager.GetTime(serverinfo.begin_time.ToString());
            var endtime = TimeManager.GetTime(serverinfo.end_time.ToString());
            string begintimestr = OTManager.instance.GetOT("ACTIVITY_TIME_FORMAT_1", begintime.Year.ToString(), begintime.Month.ToString(), begintime.Day.ToString(), begintime.Hour.ToString(), begintime.Minute.ToString());
            string endtimestr = OTManager.instance.GetOT("ACTIVITY_TIME_FORMAT_1", endtime.Year.ToString(), endtime.Month.ToString(), endtime.Day.ToString(), endtime.Hour.ToString(), endtime.Minute.ToString());
            // The current server time is converted the same way as the begin and end times, so it
            // can be subtracted from the end time below.
            var curtime = TimeManager.GetTime(TimeManager.instance.CurServerTimeSec().ToString());
            
            // The toggle is set in a coroutine, so it changes 0.1 seconds after the text below.
            StartCoroutine(SetActivityStatusTog(serverinfo.status));

            switch (serverinfo.status)
            {
                case (int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_NOTBEGIN:
                case (int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_NOTAVALIABLE:
                    tweenJumpTimeSales.enabled = false;
                    tweenJumpTimeSales.ResetToBeginning();
                    txtActivityTime.text = OTManager.instance.GetOT("ACTIVITY_STATUS_FORMAT_1", begintimestr, endtimestr);
                    break;
                case (int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_AVALIABLE:
                    tweenJumpTimeSales.enabled = true;
                    // The remaining time is the end time minus the server's current time. For
                    // example, 2 days, 3 hours and 15 minutes left becomes the arguments 2, 3 and
                    // 15 for ACTIVITY_TIME_FORMAT_2.
                    var timesingle = endtime - curtime;
                    string timesplit = OTManager.instance.GetOT("ACTIVITY_TIME_FORMAT_2", timesingle.Days.ToString(), timesingle.Hours.ToString(), timesingle.Minutes.ToString());
                    txtActivityTime.text = OTManager.instance.GetOT("ACTIVITY_STATUS_FORMAT_2", begintimestr, endtimestr, timesplit);
                    break;
                case (int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_DISACTIVE:
                case (int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_ENDED:
                    tweenJumpTimeSales.enabled = false;
                    tweenJumpTimeSales.ResetToBeginning();
                    txtActivityTime.text = OTManager.instance.GetOT("ACTIVITY_STATUS_FORMAT_3", begintimestr, endtimestr);
                    break;
            }
            UpdateActivityDetail(serverinfo);
        }
    }

    IEnumerator SetActivityStatusTog(int status)
    {

        yield return new WaitForSeconds(0.1f);
        // Not-begun is folded into not-available, so both states select the same toggle.
        if (status == (int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_NOTBEGIN)
        {
            status = (int)ActivityManager.ActivityReactStatus.ACTIVITY_TIME_NOTAVALIABLE;
        }

        // The status value itself is used as the index into togActivityStatus, so that list must
        // be ordered by the status enum values.
        togActivityStatus[status].value = true;
    }

    private void UpdateActivityDetail(ActiveOpenServerInfo serverinfo)
    {
        if (serverinfo != null)
        {
            txtFirstRankName.text = OTManager.instance.GetOT("ACTIVITY_FIRST_RANK_NAME", serverinfo.max_rank_name);
            // The value label keys end in the activity type, for example
            // ACTIVITY_FIRST_RANK_VALUE_3 for type 3.
            string firstrankvaluestr = "ACTIVITY_FIRST_RANK_VALUE_" + serverinfo.type;
            txtFirstRankValue.text = OTManager.instance.GetOT(firstrankvaluestr, serverinfo.max_rank_data.ToString());
            // With RankLimit 100, rank 37 is shown as 37. Rank 0 (no rank) or rank 101 shows the
            // not-ranked hint inside the same ACTIVITY_MY_RANK format.
            if (serverinfo.rank_me <= RankLimit && serverinfo.rank_me != 0)
            {
                txtMyRank.text = OTManager.instance.GetOT("ACTIVITY_MY_RANK", serverinfo.rank_me.ToString());

            }
            else if (serverinfo.rank_me > RankLimit || serverinfo.rank_me == 0)
            {
                string hintstr = OTManager.instance.GetOT("ACTIVITY_RANK_HINT");
                txtMyRank.text = OTManager.instance.GetOT("ACTIVITY_MY_RANK", hintstr);
            }
            string myrankvalustr = "ACTIVITY_MY_RANK_VALUE_" + serverinfo.type;
            txtMyRankValue.text = OTManager.instance.GetOT(myrankvalustr, serverinfo.rank_data.ToString());

        }
    }
    private void BuildRewardList()
    {
        if (RewardUnitTemplate != null)
        {
            // The pool size comes from ActivityManager.MaxRewardNum. Units start hidden until
            // UpdateSevenDaysPage shows the ones it needs.
            for (int i = 0; i < ActivityManager.instance.MaxRewardNum; i++)
            {
                GameObject ga = NGUITools.AddChild(RewardUnitGrid.gameObject, RewardUnitTemplate);
                var cmp = ga.GetComponent<ActivityRewardUnit>();
                rewardUnitList.Add(cmp);
                ga.SetActive(false);
            }
            // The grid is repositioned 0.1 seconds later by name through Invoke, so renaming
            // ReposReward would silently stop the call.
            Invoke("ReposReward", 0.1f);
        }

    }
    private void ReposReward()
    {
        RewardUnitGrid.Reposition();
    }

}
