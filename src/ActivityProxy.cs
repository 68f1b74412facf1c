/*
 * Sends activity requests to the server and handles the replies for rank data, online rewards,
 * wifi rewards and grow gifts. OnRegister and OnRemove add and remove the same four protocol
 * listeners. Handlers get the error code in args[0], where 0 means success, and the response
 * object in args[1]. Successful replies become PureMVC notifications for ActivityMediator or
 * events on ActivityManager.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class ActivityProxy : Proxy
{
    new public static string NAME = "ActivityProxy";

    public ActivityProxy() : base(NAME) { }


    public override void OnRegister()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.ACTIVE_GET_RANK_DATA_RESP, _OnActiveGetRandDataResp);
		ProtocolManager.instance.AddProtocolListent(CommandCode.ONLINE_REWARD_GET_RESP, _OnRewardGetResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.WIFI_REWARD_GET_RESP, _OnWifiRewardGetResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.GROW_GIFT_INFO_RESP, _OnGrowGiftInfoResp);
    }

    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.ACTIVE_GET_RANK_DATA_RESP, _OnActiveGetRandDataResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.ONLINE_REWARD_GET_RESP, _OnRewardGetResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.WIFI_REWARD_GET_RESP, _OnWifiRewardGetResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GROW_GIFT_INFO_RESP, _OnGrowGiftInfoResp);
    }

    /// <summary>
    /// Stores the reply on NewActivityManager before redrawing the daily activity panel, since the
    /// panel reads that stored reply. The error code is not checked here.
    /// </summary>
    private void _OnGrowGiftInfoResp(params object[] args) 
    {
        GrowGiftInfoResp resp = args[1] as GrowGiftInfoResp;

        ManagerTemplate<NewActivityManager>.instance.growGiftInfoResp = resp;

        DailyActivityView _growUpView = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/DailyActivity/DailyActivityPanel") as DailyActivityView;
        if (_growUpView != null)
        {
            NewActivityGrowUpPanel view = _growUpView.GetComponentInChildren<NewActivityGrowUpPanel>();
            if (view != null)
            {
                view.UpdatePanel();
            }
            // GrowUpHide is called whenever the daily panel is open, whether or not the grow-up
            // child panel was found.
            _growUpView.GrowUpHide();
        }

        // Runs even when no panel is open, so the shine state stays current.
        ManagerTemplate<NewActivityManager>.instance.UpdateShineFor_CZJH();
    }

    private void _OnActiveGetRandDataResp(params object[] args) 
    {
        //返回0，代表没有错误
        if ((int)args[0] == 0)
        {
            ActiveGetRankDataResp _ActivityGetRankData = args[1] as ActiveGetRankDataResp;

            SendNotification(ActivityNotes.ACTIVITY_UPDATE_RANK_VIEW, _ActivityGetRankData);
        }
    }

    private void _OnWifiRewardGetResp(params object[] args) 
    {
        //返回0，代表没有错误
        if ((int)args[0] == 0)
        {
            // Clearing the stored wifi data before the event fires means listeners already see the
            // reward as claimed.
            ActivityManager.instance.WifiActivityData = null;
            //成功领取后。
            EventManager.instance.DispatchEvent(ActivityManager.instance, ActivityNotes.GET_ACTIVITY_WIFI_REWARD_SUC);
        }
    }

    private void _OnRewardGetResp(params object[] args) 
    {
        //返回0，代表没有错误
        if ((int)args[0] == 0)
        {
            OnlineRewardGetResp activityResp = args[1] as OnlineRewardGetResp;
            // Two checks must pass: the transport code in args[0] and the result field in the
            // reply must both be 0.
            if (activityResp.result == 0)
            {
                SendNotification(ActivityNotes.ACTIVITY_GET_ONLINE_REWARD_SUCCESS);
            }
        }
    }

    public void reqActivityRank(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.ACTIVE_GET_RANK_DATA_REQ, body);
    }

    /// <summary>
    /// Claims the first online reward that is ready.
    /// </summary>
    public void reqOnlineActivityReward()
    {
        // Status 1 marks a reward ready to claim. Only the first ready reward is requested per
        // call, and nothing is sent if none is ready.
        foreach (var reward in ActivityManager.instance.OnlineActivityData.reward)
        {
            if (reward.status == 1)
            {
                ProtocolManager.instance.SendMessage(CommandCode.ONLINE_REWARD_GET_REQ, new OnlineRewardGetReq { id = reward.id });
                return;
            }
        }
    }

    public void reqWifiActivityReward()
    {
        ProtocolManager.instance.SendMessage(CommandCode.WIFI_REWARD_GET_REQ, null);
    }

    internal void reqNewReward(ExchangeActivityRewardReq exchangeActivityRewardReq)
    {
        // Sends through SocketManager, unlike the other requests, which go through
        // ProtocolManager.
        SocketManager.instance.SendMessage(CommandCode.EXCHANGE_ACTIVITY_REWARD_REQ, exchangeActivityRewardReq);
    }

    public void reqGrowUpGiftGetReward(byte type) 
    {
        GetGrowGiftReq req = new GetGrowGiftReq();
        req.type = type;
        ProtocolManager.instance.SendMessage(CommandCode.GET_GROW_GIFT_REQ, req);
    }

    //领取累计消费活动奖励
    public void reqAccumulativeActivityReward(ExchangeAccumulationRewardReq req)
    {
        ProtocolManager.instance.SendMessage(20017, req);
    }

    //领取新的累计消费活动奖励
    public void reqNewAccumulativeActivityReward(AcumulativeConsumeRewardReq req) 
    {
        ProtocolManager.instance.SendMessage(CommandCode.ACUMULATIVE_CONSUME_REWARD_REQ, req);
    }
}
