/*
 * Builds the daily-task panel: it shows ring progress, remaining extra-ring purchases, and the
 * one-key-finish costs per reward tier, and it turns button clicks into PureMVC notifications.
 * Every figure is read live from the TaskManager singleton, and UpdatePanel rebuilds all labels,
 * so it can be called again whenever that state changes. GetDailyCount picks the purchase-price
 * row that both the cost label and OnAddTimes rely on. The one-key buttons get closures that
 * capture each tier's VIP floor and reward multiplier. Those closures check VIP level and currency
 * locally before sending a request.
 */
using System.Collections.Generic;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class DailyTaskView : Panel
{
    public UIButton AddTimes;
    public UIButton AcceptTask;
    public List<UIButton> btnAwards; // 购买
    public List<UITable> finishCost;
    public List<UISprite> finishVip;
    public UIButton closeButton;
    public UILabel buyTimes;
    public UILabel cost;
    public UILabel process;
    public UILabel extraTimes;
    public UISprite doubleCostYuanbao;
    public UISprite doubleCostBYuanbao;
    public UISprite icon;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(AddTimes).onClick = OnAddTimes;
        // Each button index is also an index into VipValues and TimesValues, so both lists need at
        // least btnAwards.Count entries.
        for (int i = 0; i < btnAwards.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(btnAwards[i]).onClick = OnClickAward(ManagerTemplate<TaskManager>.instance.VipValues[i], ManagerTemplate<TaskManager>.instance.TimesValues[i]);
        }
        Pool.GetComponent<UIEventListener>(closeButton).onClick = OnClose;
        // Fills the labels once on open; later refreshes reuse the same method.
        UpdatePanel();
    }

    /// <summary>
    /// Returns the price row for the next purchase, or for the last purchase once all are used, so
    /// the index never passes the maximum.
    /// </summary>
    private DailyTaskCount GetDailyCount()
    {

        DailyTaskCount result;
        if (ManagerTemplate<TaskManager>.instance.DailyTaskMaxBuyTimes == ManagerTemplate<TaskManager>.instance.HasBuyDailyCount)
        {
            // For example, with a maximum of 3 and 3 bought, row 3 is read again instead of row 4.
            result = ManagerTemplate<TaskManager>.instance.GetDailyTaskCount(ManagerTemplate<TaskManager>.instance.DailyTaskMaxBuyTimes);
        }
        else
        {
            // For example, with 1 bought, row 2 is the price of the coming purchase.
            result = ManagerTemplate<TaskManager>.instance.GetDailyTaskCount(ManagerTemplate<TaskManager>.instance.HasBuyDailyCount + 1);
        }
        return result;
    }

    private void OnClose(GameObject go)
    {
        // The dialogs' back actions send this same notification.
        Facade.Instance.SendNotification(TaskNotes.SHOW_DAILY_PANEL);
    }

    /// <summary>
    /// Captures one tier's minimum VIP level and reward multiplier, so each award button checks its
    /// own tier.
    /// </summary>
    UIEventListener.VoidDelegate OnClickAward(int minVip, int awardTimes)
    {
        return (e) =>
        {
            int vip = PlayerManager.me.vip;
            if (vip < minVip)
            {
                VipPriDialog.DialoShowInfo s = new VipPriDialog.DialoShowInfo();
                VipPriDialog.Show(
                    s.Tips1("[b][fff600]vip等级不足，无法一键完成"
                        ).ConfirmLabel("查看特权").CancelLabel("取消").Tips2(
                            "[ffe4ad]升级到VIP" + minVip + "可一键完成").OnConfirm(() =>
                                    {
                                        Facade.Instance.SendNotification("vip_show_panels");
                                    }).OnBack(() =>
                                        {
                                            Facade.Instance.SendNotification(TaskNotes.SHOW_DAILY_PANEL);
                                        }));
                return;
            }
            DailyTaskFinish finish = ManagerTemplate<TaskManager>.instance.GetDailyTaskFinish(vip, awardTimes);
            // Falls back to the tier's minimum-VIP row when the player's own VIP level has no
            // finish entry.
            if (finish == null)
                finish = ManagerTemplate<TaskManager>.instance.GetDailyTaskFinish(minVip, awardTimes);
            // Nothing is left to finish, so a tip is shown and no cost is computed or request
            // sent.
            if (ManagerTemplate<TaskManager>.instance.DailyTaskCounts == 0)
            {
                TipsManager.ShowTip(3131);
                return;
            }
            // The per-ring price times the remaining rings; for example, 20 per ring with 7 rings
            // left costs 140.
            int cost = finish.costValue * ManagerTemplate<TaskManager>.instance.DailyTaskCounts;
            PlayerAllInfo player = PlayerManager.me;
            int mine = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(finish.costCurrency);
            if (cost <= mine)
            {
                // The multiplier travels as the body, and the note name tells TaskCommand which
                // request to build.
                Facade.Instance.SendNotification(TaskCommand.NAME, awardTimes, TaskNotes.ONE_KEY_FINISH_REQ);
                return;
            }
            else
            {
                // Only the gold currency leads to the recharge dialog; any other currency gets a
                // plain tip.
                if (finish.costCurrency != "gold")
                {
                    TipsManager.ShowTip(261);
                    return;
                }
                VipPriDialog.DialoShowInfo s = new VipPriDialog.DialoShowInfo();
                VipPriDialog.Show(
                    s.Tips1("[b][fff600]钻石不足，无法一键完成"
                        ).Tips2("[ffe4ad]" + ("完成剩余" + ManagerTemplate<TaskManager>.instance.DailyTaskCounts + "环日常任务,需要" + cost + "钻石[-]")
                            ).ConfirmLabel("充值").CancelLabel("取消").OnConfirm(() =>
                                {
                                    Facade.Instance.SendNotification("recharge_show_panel");
                                }).OnBack(() =>
                                    {
                                        Facade.Instance.SendNotification(TaskNotes.SHOW_DAILY_PANEL);
                                    }));
            }
        };
    }

    private void OnAddTimes(GameObject go)
    {
        // Fetched before the limit check; its costValue is the price of the purchase that would be
        // made.
        DailyTaskCount count = GetDailyCount();
        if (ManagerTemplate<TaskManager>.instance.DailyTaskMaxBuyTimes == ManagerTemplate<TaskManager>.instance.HasBuyDailyCount)
        {
            TipsManager.ShowTip("今天购买次数已用完");
            return;
        }
        // Purchases are always checked against bind_gold, whatever currency the row names.
        if (PlayerManager.me.bind_gold < count.costValue)
        {
            TipsManager.ShowTip(2321, new string[] { "绑定钻石" });
            return;
        }
        // Sends the next purchase index, the same index GetDailyCount used for the price.
        Facade.Instance.SendNotification(TaskCommand.NAME, ManagerTemplate<TaskManager>.instance.HasBuyDailyCount + 1, TaskNotes.ADD_DAILY_TASK_TIMES_REQ);
    }

    internal void UpdatePanel()
    {
        // Rings done is the daily maximum minus the rings left; for example, 20 and 7 give 13.
        process.text = "[b][ff0000]当前进度:[-][fff600]" + (ManagerTemplate<TaskManager>.instance.MaxDailyTaskCounts - ManagerTemplate<TaskManager>.instance.DailyTaskCounts) + "环[-]";
        extraTimes.text = "[b]今日还可完成日常" + ManagerTemplate<TaskManager>.instance.DailyTaskCounts + "环";

        var remaining = ManagerTemplate<TaskManager>.instance.DailyTaskMaxBuyTimes - ManagerTemplate<TaskManager>.instance.HasBuyDailyCount;
        buyTimes.text = "[b][00ff12]可购买次数:[ff0000]" + remaining + "[-]环[-]";

        var count = GetDailyCount();
        cost.text = count.costValue.ToString();
        // Takes the first task in the list whose config type is daily. It may be null when there
        // is none.
        var info = ManagerTemplate<TaskManager>.instance.TaskList.Find((e) =>
        {
            Taskcfg d = ManagerTemplate<TaskManager>.instance.GetTaskDetail(e.tid);
            return d.type == ConfigGroup.TASK_TYPE_DAY;
        });
        // The icon shows only when a daily task exists and is not in the COMPLETE_WITHOUT_MINUS
        // state.
        icon.gameObject.SetActive(info != null && info.status != TaskStatus.COMPLETE_WITHOUT_MINUS);
        int vipLevel = PlayerManager.me.vip;
        for (int i = 0; i < finishCost.Count; i++)
        {
            UILabel label = finishCost[i].GetComponentInChildren<UILabel>();
            // Uses the same VIP fallback as OnClickAward, so each total matches what a click would
            // charge.
            var p = ManagerTemplate<TaskManager>.instance.GetDailyTaskFinish(vipLevel, ManagerTemplate<TaskManager>.instance.TimesValues[i]);
            if (p == null)
                p = ManagerTemplate<TaskManager>.instance.GetDailyTaskFinish(ManagerTemplate<TaskManager>.instance.VipValues[i], ManagerTemplate<TaskManager>.instance.TimesValues[i]);
            label.text = "总花费:" + ManagerTemplate<TaskManager>.instance.DailyTaskCounts * p.costValue;
            // Only the first tier decides which currency sprite is visible.
            if (i != 0)
                continue;
            bool isBindGold = p.costCurrency == ConfigGroup.PLAYER_CURRENCY_BIND_GOLD;
            doubleCostYuanbao.gameObject.SetActive(!isBindGold);
            doubleCostBYuanbao.gameObject.SetActive(isBindGold);
        }
        // With no daily task, the accept button keeps its old label and handler.
        if (info == null)
        {
            return;
        }
        UILabel btnLabel = AcceptTask.GetComponentInChildren<UILabel>();
        // Statuses not listed here leave the label text unchanged.
        switch (info.status)
        {
            case TaskStatus.TASK_STATUS_ACCESS:
                {
                    btnLabel.text = "[b]接受任务";
                    break;
                }
            case TaskStatus.TASK_STATUS_ACCEPT:
                {
                    btnLabel.text = "[b]继续任务";
                    break;
                }
            case TaskStatus.TASK_STATUS_FINISH:
                {
                    btnLabel.text = "[b]领取奖励";
                    break;
                }
        }
        // Assigning replaces any earlier handler, so each refresh binds the button to the current
        // task only.
        Pool.GetComponent<UIEventListener>(AcceptTask).onClick = Pool.GetComponent<UIEventListener>(AcceptTask).onClick = (e) =>
        {
            Facade.Instance.SendNotification(TaskNotes.SHOW_TASK_DIALOG, info);
        };
    }
}
