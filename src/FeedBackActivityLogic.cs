/*
 * Scans the cached feedback activities (wing, mount, gemstone, kill-boss and special boss) to see
 * whether each is running and has a claimable reward, and sets one red point per activity. The
 * first four responses share the MountActivityInfo entry shape and are scanned with the same loop.
 * The special-boss response is judged on its own status and death flags. IsHaveFeekBackAct stores
 * the combined results in the two static flags and returns the open flag.
 */
using UnityEngine;
using NetProtocol;

public class FeedBackActivityLogic
{
    /// <summary>
    /// a_state/status values that count as running: 2 is active, and 3 has ended but is still
    /// shown.
    /// </summary>
    private const int ACT_STATE_ACTIVITY = 2;
    private const int ACT_STATE_END_DELAY_SHOW = 3;

    public static bool FeedBackActivityIsOpen = false;
    public static bool FeedBackActivityHasReward = false;
    public static void UpdateRedPoint(bool value = true)
    {
        FeedBackActivityHasReward = false;

        ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_FEEDBACK_ACT", FeedBackActivityHasReward && IsHaveFeekBackAct());
    }
    public static bool IsHaveFeekBackAct()
    {
        const int p_can_reward = 1; //1可以领取 0不可领取  在这里使用为了方便阅读代码，具体作用不变 
        WingActInfoResp tempWingActInfoResp = ManagerTemplate<MountManager>.instance.nWingActResp;
        bool wingHaveOpen = false;
        bool wingHasReward = false;
        if (tempWingActInfoResp != null)
        {
            // The open and reward flags are combined over all entries, so a reward on one entry
            // and an open state on another still light the point. For example, entry 1 with
            // a_state 2 and p_state 0 sets the open flag, and entry 2 with p_state 1 sets the
            // reward flag and ends the loop.
            foreach (MountActivityInfo mountActivityInfo in tempWingActInfoResp.activity_infos)
            {
                if (mountActivityInfo.a_state == ACT_STATE_ACTIVITY
                    || mountActivityInfo.a_state == ACT_STATE_END_DELAY_SHOW)
                {
                    wingHaveOpen = true;
                    if (wingHasReward) break;
                }

                if (mountActivityInfo.p_state == p_can_reward)
                {
                    wingHasReward = true;
                    // Stop early only once both reward and open are known; otherwise keep
                    // scanning.
                    if (wingHaveOpen) break;
                }
            }
        }
        // Same scan as the wing loop, over the mount activity response.
        MountActivityInfoResp tempMountActivityInfoResp = ManagerTemplate<MountManager>.instance.nMountActResp;
        bool mountHaveOpen = false;
        bool mountHasReward = false;
        if (tempMountActivityInfoResp != null)
        {
            foreach (MountActivityInfo mountActivityInfo in tempMountActivityInfoResp.activity_infos)
            {
                if (mountActivityInfo.a_state == ACT_STATE_ACTIVITY
                    || mountActivityInfo.a_state == ACT_STATE_END_DELAY_SHOW)
                {
                    mountHaveOpen = true;
                    if (mountHasReward) break;
                }

                if (mountActivityInfo.p_state == p_can_reward)
                {
                    mountHasReward = true;
                    if (mountHaveOpen) break;
                }
            }
        }
        // Same scan over the gemstone response, which holds MountActivityInfo entries too.
        GemstoneActivityInfoResp tempGemActivityInfoResp = ManagerTemplate<MountManager>.instance.nStoneActResp;
        bool stoneHaveOpen = false;
        bool stoneHasReward = false;
        if (tempGemActivityInfoResp != null)
        {
            foreach (MountActivityInfo mountActivityInfo in tempGemActivityInfoResp.activity_infos)
            {
                if (mountActivityInfo.a_state == ACT_STATE_ACTIVITY
                    || mountActivityInfo.a_state == ACT_STATE_END_DELAY_SHOW)
                {
                    stoneHaveOpen = true;
                    if (stoneHasReward) break;
                }

                if (mountActivityInfo.p_state == p_can_reward)
                {
                    stoneHasReward = true;
                    if (stoneHaveOpen) break;
                }
            }
        }
        // Same scan over the kill-boss response.
        KillBossActivityInfoResp tempKillBossActivityInfoResp = ManagerTemplate<NewActivityManager>.instance.mKillBossInfoResp;
        bool bossHaveOpen = false;
        bool bossHasReward = false;
        if (tempKillBossActivityInfoResp != null)
        {
            foreach (MountActivityInfo mountActivityInfo in tempKillBossActivityInfoResp.activity_infos)
            {
                if (mountActivityInfo.a_state == ACT_STATE_ACTIVITY
                    || mountActivityInfo.a_state == ACT_STATE_END_DELAY_SHOW)
                {
                    bossHaveOpen = true;
                    if (bossHasReward) break;
                }

                if (mountActivityInfo.p_state == p_can_reward)
                {
                    bossHasReward = true;
                    if (bossHaveOpen) break;
                }
            }
        }
        // 限时限层
        KillSpecialBossActivityInfoResp tempSpecialBossActivityInfoResp = ManagerTemplate<ActivityManager>.instance.nKillSpecialBossInfoResp;
        bool specialBossHaveOpen = false;
        bool updateSpecialBossRed = false;
        if (tempSpecialBossActivityInfoResp != null)
        {
            // 活动开启
            if (tempSpecialBossActivityInfoResp.status == ACT_STATE_ACTIVITY
                || tempSpecialBossActivityInfoResp.status == ACT_STATE_END_DELAY_SHOW)
            {
                specialBossHaveOpen = true;
            }
            //boss死亡 奖励还在
            if (tempSpecialBossActivityInfoResp.is_die == 1 && tempSpecialBossActivityInfoResp.boss_id != 0)
            {
                updateSpecialBossRed = true;
            }
        }

        // The open flag includes the special boss, but the reward flag does not.
        FeedBackActivityIsOpen = wingHaveOpen || mountHaveOpen || stoneHaveOpen || bossHaveOpen || specialBossHaveOpen;
        FeedBackActivityHasReward = wingHasReward || mountHasReward || stoneHasReward || bossHasReward;

        UpdateActRedPoint("FEED_BACK_WING_ACT", wingHaveOpen, wingHasReward);
        UpdateActRedPoint("FEED_BACK_MOUNT_ACT", mountHaveOpen, mountHasReward);
        UpdateActRedPoint("FEED_BACK_STONE_ACT", stoneHaveOpen, stoneHasReward);
        UpdateActRedPoint("FEED_BACK_BOSS_ACT", bossHaveOpen, bossHasReward);
        // The special-boss point is on only when the activity is running and its reward is
        // pending; otherwise it is set off explicitly.
        if (specialBossHaveOpen && updateSpecialBossRed != false)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("FEED_BACK_SPECIAL_BOSS_ACT", true);
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("FEED_BACK_SPECIAL_BOSS_ACT", false);
        }

        return FeedBackActivityIsOpen;
    }

    private static void UpdateActRedPoint(string redPointId, bool actOpen, bool hasReward)
    {
        // Each point is written on every call, true only when its activity is open and has a
        // claimable reward.
        if (actOpen && hasReward != false)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint(redPointId, true);
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint(redPointId, false);
        }
    }
}
