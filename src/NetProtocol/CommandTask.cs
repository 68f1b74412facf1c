using PrireLin.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 任务列表
    /// </summary>
    [Cmd(42000, typeof(TaskListResp), typeof(EmptyRequest), "任务列表")]
    class TaskListRespCommand : Command
    {

    }

    /// <summary>
    /// 接取任务
    /// </summary>
    [Cmd(42001, typeof(TaskAcessResp), typeof(TaskAcessReq), "接取任务")]
    class TaskAcessRespCommand : Command
    {

    }

    /// <summary>
    /// 完成任务，领取奖励
    /// </summary>
    [Cmd(42002, typeof(TaskRewardResp), typeof(TaskRewardReq), "完成任务，领取奖励")]
    class TaskRewardRespCommand : Command
    {

    }

    /// <summary>
    /// 对话
    /// </summary>
    [Cmd(42010, typeof(NotExistResponse), typeof(TaskTalkReq), "对话")]
    class TaskTalkReqCommand : Command
    {

    }

    /// <summary>
    /// VIP特权协议
    /// </summary>
    [Cmd(42003, typeof(NotExistResponse), typeof(TaskVipFinishTaskReq), "VIP特权协议")]
    class TaskVipFinishTaskReqCommand : Command
    {

    }

    /// <summary>
    /// 继续任务
    /// </summary>
    [Cmd(42004, typeof(NotExistResponse), typeof(TaskGoonTaskReq), "继续任务")]
    class TaskGoonTaskReqCommand : Command
    {

    }

    /// <summary>
    /// VIP特权：购买日常任务次数
    /// </summary>
    [Cmd(42005, typeof(TaskVipBuyDayCountResp), typeof(TaskVipBuyDayCountReq), "VIP特权：购买日常任务次数")]
    class TaskVipBuyDayCountRespCommand : Command
    {

    }

    /// <summary>
    /// VIP特权：完成所有日常任务次数
    /// </summary>
    [Cmd(42006, typeof(TaskVipFinishAllTaskResp), typeof(TaskVipFinishAllTaskReq), "VIP特权：完成所有日常任务次数")]
    class TaskVipFinishAllTaskRespCommand : Command
    {

    }

    /// <summary>
    /// 任务目标位置传送
    /// </summary>
    [Cmd(42007, typeof(TaskTargetTransferResp), typeof(TaskTargetTransferReq), "任务目标位置传送")]
    class TaskTargetTransferRespCommand : Command
    {

    }

    /// <summary>
    /// 刷新日常任务
    /// </summary>
    [Cmd(42009, typeof(NotExistResponse), typeof(EmptyRequest), "刷新日常任务")]
    class DailyTaskRefreshReqCommand : Command
    {

    }

    /// <summary>
    /// 刷新日常任务品质
    /// </summary>
    [Cmd(42015, typeof(NotExistResponse), typeof(EmptyRequest), "刷新日常任务品质")]
    class DailyTaskStarRefreshReqCommand : Command
    {

    }

    /// <summary>
    /// 立即完成任务
    /// </summary>
    [Cmd(42011, typeof(NotExistResponse), typeof(EmptyRequest), "立即完成任务")]
    class DailyTaskFinishReqCommand : Command
    {

    }

    /// <summary>
    /// 立即完成当前环
    /// </summary>
    [Cmd(42012, typeof(NotExistResponse), typeof(DailyTaskOneKeyReq), "立即完成当前环")]
    class DailyTaskOneKeyReqCommand : Command
    {

    }

    /// <summary>
    /// 领取环奖励
    /// </summary>
    [Cmd(42013, typeof(NotExistResponse), typeof(EmptyRequest), "领取环奖励")]
    class DailyTaskRewardReqCommand : Command
    {

    }

    /// <summary>
    /// 日常任务信息
    /// </summary>
    [Cmd(42014, typeof(DailyTaskInfoResp), typeof(TaskChatReq), "日常任务信息")]
    class DailyTaskInfoRespCommand : Command
    {

    }

    /// <summary>
    /// 刷新日常悬赏任务
    /// </summary>
    [Cmd(42017, typeof(NotExistResponse), typeof(DailyOfferTaskRefreshReq), "刷新日常悬赏任务")]
    class DailyOfferTaskRefreshReqCommand : Command
    {

    }

    /// <summary>
    /// 悬赏任务完成，领取奖励
    /// </summary>
    [Cmd(42018, typeof(NotExistResponse), typeof(DailyOfferTaskRewardReq), "悬赏任务完成，领取奖励")]
    class DailyOfferTaskRewardReqCommand : Command
    {

    }

    /// <summary>
    /// 任务一键完成的奖励
    /// </summary>
    [Cmd(42008, typeof(TaskOneKeyRewardResp), typeof(NotExistRequest), "任务一键完成的奖励")]
    class TaskOneKeyRewardRespCommand : Command
    {

    }

    /// <summary>
    /// 日常悬赏信息
    /// </summary>
    [Cmd(42016, typeof(DailyOfferTaskInfoResp), typeof(NotExistRequest), "日常悬赏信息")]
    class DailyOfferTaskInfoRespCommand : Command
    {

    }
}
