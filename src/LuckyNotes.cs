/*
 * Collects the string keys used for lucky-draw facade notifications, for request notes handled by
 * LuckyCommand, and for EventManager event names.
 */
using UnityEngine;

public class LuckyNotes
{
    /// <summary>
    /// Dispatched by LuckyRewardView on the LuckyManager instance once the reward items and the
    /// repeat button are set up.
    /// </summary>
    public const string EVENT_LUCKY_REWARD_SHOW_FINISHED = "EVENT_LUCKY_REWARD_SHOW_FINISHED";
    public const string UPDATE_PANEL = "lucky_update_panel";
    public const string SHOW_PANEL = "lucky_show_panel";
    public const string SHOW_REWARD_PANEL = "lucky_show_reward_panel";
    public const string SHOW_EXCHANGE_PANEL = "lucky_show_exchange_panel";
    public const string SHOW_BAG_PANEL = "lucky_show_bag_panel";

    public const string LUCKY_REQ = "lucky_req";
    public const string LUCKY_EXCHANGE_REQ = "lucky_exchage_req";

    //领取道具的请求
    public const string LUCKY_GET_ITEM = "lucky_get_item";
    //更新兑换界面的积分
    public const string UPDATE_POINTS = "update_points";
    //弹出提示框
    public const string POP_DIALOG = "pop_dialog";
    //更新背包
    public const string UPDATE_BAG_PANEL = "update_bag_panel";
    /// <summary>
    /// LuckyMediator subscribes with the same literal string, so changing one value means changing
    /// the other.
    /// </summary>
    public const string LUCKY_SUCCESS = "lucky_success";
    //通知抽奖界面刷新免费/不免费
    public const string LUCKY_TIMES_UPDATED = "LUCKY_TIMES_UPDATED";
}
