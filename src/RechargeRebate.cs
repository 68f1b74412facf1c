/*
 * Displays the continuous-recharge rebate activity. OnUpdatePanel pulls the latest response from
 * the activity manager and fills the current and maximum day, the rebate percents, the recharged
 * amount and the date range. The pay button opens the recharge panel, and the info button shows
 * the activity's configured description as a tip.
 */
using System;
using Config;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class RechargeRebate : NewActivityChild
{
    public UILabel CurrDayLab;
    public UILabel CurrRebateRateLab;
    public UILabel MaxDayLab;
    public UILabel MaxRebateRateLab;
    public UILabel GoldLab;
    public UILabel ActivityDateLab;
    public UIButton findDescBtn;
    public UIButton PayBtn;
    private GetContinueRechargeResp resp;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(PayBtn).onClick = (e) =>
        {
            Facade.Instance.SendNotification("recharge_show_panel");
        };
        Pool.GetComponent<UIEventListener>(findDescBtn).onClick = OnShowTip;
    }

    private void OnShowTip(GameObject go)
    {
        // Looks up the description by the activity id of the response stored in OnUpdatePanel, so
        // the panel must have been updated once before this is clicked.
        var cfg = ManagerTemplate<NewActivityManager>.instance.rechargeConsumeActivityTBL.data.Find(e => e.id == resp.activity_id);
        // The config text marks line breaks as "~n"; they become real newlines in the tip.
        string desc = cfg.desc.Replace("~n", "\n");
        TextTip.show("[00ff00]详细信息[-]\n\n", desc);
    }

    protected override void OnUpdatePanel()
    {
        if (resp != ManagerTemplate<NewActivityManager>.instance.continueRechargeResp)
        {
            resp = ManagerTemplate<NewActivityManager>.instance.continueRechargeResp;
        }
        CurrDayLab.text = resp.current_day.ToString();
        CurrRebateRateLab.text = resp.current_percent + "%";
        MaxDayLab.text = resp.max_day.ToString();
        MaxRebateRateLab.text = resp.max_percent + "%";
        GoldLab.text = resp.recharge_money.ToString();
        // Start and end times are formatted as month-day and joined with "~".
        ActivityDateLab.text = "活动时间：" + ManagerTemplate<TimeManager>.instance.GetDateMD(resp.start_time) + "~" + ManagerTemplate<TimeManager>.instance.GetDateMD(resp.end_time);
    }
}
