/*
 * Shows one day's page of the login activity. SetInfo works out two countdown deadlines from the
 * response and builds one reward row per configured entry for that day. It matches each row's
 * reward ids to the server activity data, then starts a once-per-second timer that refreshes both
 * countdown labels. index is zero-based, while the response day and the config lookup are
 * one-based.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PrireLin;
using PrireLin.Managers;
using PureMVC.Patterns;
using Config;
using System;
using System.Linq;


public class SevenDayActivityPage : UIViewBase
{
    private UILabel _txtDeadline;
    private UILabel _txtDeadlineReward;
    private PhalanxBox _phxBoxRewards;
    private int _index;
    private NetProtocol.LoginActivityResp _loginActivityResp;
    /// <summary>
    /// A value of -1 means no deadline, and the timer then shows the ended text.
    /// </summary>
    private int _deadline = -1;
    private int _deadlineReward = -1;

    void Awake()
    {
        _txtDeadline = UIUtil.GetChildByName<UILabel>(gameObject, "txtDeadline");
        _txtDeadlineReward = UIUtil.GetChildByName<UILabel>(gameObject, "txtDeadlineReward");
        _phxBoxRewards = UIUtil.GetChildByName<PhalanxBox>(gameObject, "phxBoxRewards");
    }

    public void SetInfo(int index, NetProtocol.LoginActivityResp resp)
    {
        // Resetting both deadlines makes a day that is neither the current day nor the one before
        // show both countdowns as ended.
        _deadline = -1;
        _deadlineReward = -1;
        _index = index;
        if (resp != null)
        {
            _loginActivityResp = resp;
            // On the current day (for example, day 3 with index 2), the activity ends at end_time
            // and the reward deadline is 86400 seconds later.
            if (_loginActivityResp.day == _index + 1)
            {
                _deadline = _loginActivityResp.end_time;
                _deadlineReward = _deadline + 24 * 60 * 60;     //活动一结束，奖量发送对应的奖励需要过24小时.
            }
            // On the previous day (for example, day 3 with index 1), end_time becomes the reward
            // deadline and the activity deadline stays -1.
            if (_loginActivityResp.day == _index + 2)
            {
                _deadlineReward = _loginActivityResp.end_time;  //状态一的最后活动，结束时间，跟领奖结束时间一样
            }
            List<CfgLoginActivityData> items = NewActivityManager.instance.getCfgLoginActivityDatas(index + 1);
            if (items != null && items.Count > 0)
            {
                // Sizes the box to one row per config entry.
                _phxBoxRewards.Reset(items.Count, 1, items.Count);
                SevenDayActivityRewardItem item = null;
                for (int i = 0; i < _phxBoxRewards.items.Count; i++)
                {
                    List<NetProtocol.LoginActivityList> listActivityData = new List<NetProtocol.LoginActivityList>();
                    for (int j = 0; j < items[i].rewards.Count; j++)
                    {
                        // Each reward id is looked up in the server's activity_data; ids that are
                        // not found are left out of the row's list.
                        NetProtocol.LoginActivityList it = Array.Find(_loginActivityResp.activity_data, delegate(NetProtocol.LoginActivityList s) { return s.id == items[i].rewards[j]; });
                        if (it != null)
                        {
                            listActivityData.Add(it);
                        }
                    }
                    item = _phxBoxRewards.items[i].GetComponent<SevenDayActivityRewardItem>();
                    if (null == item)
                    {
                        item = _phxBoxRewards.items[i].AddComponent<SevenDayActivityRewardItem>();
                    }
                    // The last argument is the day distance: 0 on the current day, 1 on the day
                    // before. For example, day 3 with index 0 gives 2.
                    item.SetInfo(items[i], listActivityData, _loginActivityResp.day - index - 1);
                }
                // Cancelling first keeps a single repeating timer across repeated SetInfo calls.
                CancelInvoke("_TimeCounter");
                InvokeRepeating("_TimeCounter", 0, 1);
            }
            else
            {
                _phxBoxRewards.Reset(0, 0, 0);
            }
        }
    }

    void _TimeCounter()
    {
        int time = (int)TimeManager.instance.CurServerTimeSec();
        // A positive deadline that is still in the future shows the formatted remaining seconds;
        // otherwise the ended text is shown.
        if (_deadline > 0 && _deadline - time > 0)
        {
            _txtDeadline.text = TimeManager.TimeFormat_Full(_deadline - time);
        }
        else
        {
            _txtDeadline.text = "已结束";
        }
        if (_deadlineReward > 0 && _deadlineReward - time > 0)
        {
            _txtDeadlineReward.text = TimeManager.TimeFormat_Full(_deadlineReward - time);
        }
        else
        {
            _txtDeadlineReward.text = "已结束";
        }
    }
}
