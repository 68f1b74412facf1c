/*
 * Connects the task screens to the server. The internal methods fill request messages and send
 * them through ProtocolManager. The response handlers registered in OnRegister turn server replies
 * into PureMVC notifications. OnRemove must unregister the same code and handler pairs, or
 * listeners stay attached after the proxy is removed. When a purchase or a finish-all request
 * succeeds, the panel is not refreshed at once. A one-shot listener waits for the next task-list
 * update event and then sends UPDATE_DAILY_PANEL, so the panel is redrawn from the updated list.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class TaskProxy : Proxy
{
    public static string NAME = "TaskProxy";
    public TaskProxy() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.TASK_ACESS_RESP, OnAcceptTask);
        ProtocolManager.instance.AddProtocolListent(CommandCode.TASK_REWARD_RESP, OnRewardTask);
        // Code 42005 is used both here and as the send code in AddDailyTaskTimes, and 42006 pairs
        // with OneKeyFinish in the same way.
        ProtocolManager.instance.AddProtocolListent(42005, OnVipBuyDayCount);
        ProtocolManager.instance.AddProtocolListent(42006, OnVipFinishAllTask);
        ProtocolManager.instance.AddProtocolListent(CommandCode.TASK_ONE_KEY_REWARD_RESP, OnTaskOneKeyReward);
    }

    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TASK_ACESS_RESP, OnAcceptTask);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TASK_REWARD_RESP, OnRewardTask);
        ProtocolManager.instance.RemoveProtocolListent(42005, OnVipBuyDayCount);
        ProtocolManager.instance.RemoveProtocolListent(42006, OnVipFinishAllTask);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TASK_ONE_KEY_REWARD_RESP, OnTaskOneKeyReward);
    }

    void OnTaskOneKeyReward(params object[] args)
    {
        // Handlers expect the decoded message as the second argument.
        TaskOneKeyRewardResp resp = args[1] as TaskOneKeyRewardResp;
        SendNotification("ONE_KEY_REWARD", resp);
    }

    void OnVipFinishAllTask(params object[] args)
    {
        TaskVipFinishAllTaskResp resp = args[1] as TaskVipFinishAllTaskResp;
        if (resp.result == 0)
        {
            // Refreshes the panel only once the task list has been updated, not on the reply
            // itself.
            EventManager.instance.AddEventListener(EventManager.instance, TaskNotes.UPDATE_TASK_LIST, OnUpdateTaskList, false, false);
        }
    }

    void OnUpdateTaskList(params object[] args)
    {
        // Removes itself first, so each successful reply causes exactly one panel refresh.
        EventManager.instance.RemoveEventListener(EventManager.instance, TaskNotes.UPDATE_TASK_LIST, OnUpdateTaskList);
        SendNotification("UPDATE_DAILY_PANEL");
    }

    void OnVipBuyDayCount(params object[] args)
    {
        TaskVipBuyDayCountResp resp = args[1] as TaskVipBuyDayCountResp;
        if (resp.result == 0)
        {
            EventManager.instance.AddEventListener(EventManager.instance, TaskNotes.UPDATE_TASK_LIST, OnUpdateTaskList, false, false);
            // The success tip shows at once, while the panel waits for the list update.
            TipsManager.ShowTip(3132);
        }
    }

    void OnRewardTask(params object[] args)
    {
        TaskRewardResp resp = args[1] as TaskRewardResp;
        if(resp.result == 0)
        {
        }
    }

    void OnAcceptTask(params object[] args)
    {
        TaskAcessResp resp = args[1] as TaskAcessResp;
        if (resp.result == 0)
        {
        }
    }

    internal void AcceptTask(long p)
    {
        TaskAcessReq req = new TaskAcessReq();
        req.task_id = p;
        ProtocolManager.instance.SendMessage(CommandCode.TASK_ACESS_REQ, req);
    }

    internal void RewardTask(long id, byte type)
    {
        TaskRewardReq req = new TaskRewardReq();
        req.task_id = id;
        req.draw_type = type;
        ProtocolManager.instance.SendMessage(CommandCode.TASK_REWARD_REQ, req);
    }

    internal void TaskFinish(int npcID, int talkID)
    {
        TaskTalkReq req = new TaskTalkReq();
        req.id = npcID;
        req.index = talkID;
        req.type = 1;
        ProtocolManager.instance.SendMessage(CommandCode.TASK_TALK_REQ, req);
    }

    internal void AddDailyTaskTimes(int count)
    {
        TaskVipBuyDayCountReq req = new TaskVipBuyDayCountReq();
        req.count = count;
        ProtocolManager.instance.SendMessage(42005, req);
    }

    internal void OneKeyFinish(int awardTimes)
    {
        TaskVipFinishAllTaskReq req = new TaskVipFinishAllTaskReq();
        // The byte cast keeps only the low 8 bits, so multipliers must lie between 0 and 255.
        req.mulriple = (byte)awardTimes;
        ProtocolManager.instance.SendMessage(42006, req);
    }

    internal void TaskTransfer(int p)
    {
        TaskTargetTransferReq req = new TaskTargetTransferReq();
        req.task_id = p;
        ProtocolManager.instance.SendMessage(CommandCode.TASK_TARGET_TRANSFER_REQ, req);
    }

    internal void refreshOfferTask(byte type)
    {
        DailyOfferTaskRefreshReq msg = new DailyOfferTaskRefreshReq();
        msg.type = type;
        ProtocolManager.instance.SendMessage(CommandCode.DAILY_OFFER_TASK_REFRESH_REQ, msg);
    }
}
