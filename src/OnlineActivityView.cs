/*
 * Shows the daily online-time reward. When activity data exists, it reveals the reward list and
 * either enables the claim button or starts a once-a-second countdown that stops itself when the
 * reward becomes claimable. Claiming sends a notification to the activity command, and disabling
 * the view cancels any running countdown.
 */
using Config;
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class OnlineActivityView : TakeRewardActivityView
{
    public UILabel txtGetActivityHint;
    public UILabel txtLeftTime;
    public UIScrollView scrollView;

    // 在线奖励条目
    public GameObject RewardList;

    protected override void _SubInit()
    {
        // Runs the status check as soon as the view initialises, so the button and labels match
        // the manager's state before the player can click.
        CheckOnlineRewardStatus();
    }

    protected override void _ClosePanel()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Activity/OnlineActivityPanel", true);
    }

    protected override void _GetReward()
    {
        Facade.Instance.SendNotification(ActivityCommand.NAME, null, ActivityNotes.ACTIVITY_GET_ONLINE_REWARD);
    }

    private void UpdateTime()
    {
        // While the reward is not ready, the label counts down to the next reward. When it
        // is ready, the button is enabled and the repeating tick stops.
        if (!ManagerTemplate<ActivityManager>.instance.CanGetOnlineReward)
        {
            btnGetReward.isEnabled = false;
            txtLeftTime.text = ManagerTemplate<ActivityManager>.instance.getNextOnlineRewardTime();
        }
        else
        {
            btnGetReward.isEnabled = true;
            txtLeftTime.text = string.Empty;
            txtGetActivityHint.gameObject.SetActive(true);

            // Stops the repeating UpdateTime call started in CheckOnlineRewardStatus; without this
            // the label would keep being rewritten every second.
            CancelInvoke();
        }
    }

    public void CheckOnlineRewardStatus()
    {
        //  判断今天是否领取过在线奖励
        if (ManagerTemplate<ActivityManager>.instance.OnlineActivityData != null)
        {
            // With no activity data the whole reward list is hidden and no countdown starts.
            RewardList.SetActive(true);
            List<InvGameItem> rewards = new List<InvGameItem>();

            if (ManagerTemplate<ActivityManager>.instance.CanGetOnlineReward)
            {
                btnGetReward.isEnabled = true;
                txtGetActivityHint.gameObject.SetActive(true);
                txtLeftTime.gameObject.SetActive(false);
            }
            else
            {
                btnGetReward.isEnabled = false;
                txtGetActivityHint.gameObject.SetActive(false);
                txtLeftTime.gameObject.SetActive(true);
                // The tick starts with no delay and repeats every 1 s; UpdateTime turns the button
                // on and cancels this once CanGetOnlineReward becomes true.
                InvokeRepeating("UpdateTime", 0f, 1.0f);
            }
        }
        else
        {
            RewardList.SetActive(false);
        }
    }

    protected override void _OnDisable()
    {
        // Cancels the countdown so it does not keep running while the panel is hidden.
        CancelInvoke();
    }
}
