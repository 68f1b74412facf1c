/*
 * Turns activity request notifications into server requests through ActivityProxy. The case is
 * chosen by the notification's Type, not its Name, and each case casts Body to the request that
 * case expects. The proxy is looked up from the facade on every run. A type that matches no case
 * does nothing.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;

public class ActivityCommand : SimpleCommand
{
    public static string NAME = "ActivityCommand";
    /// <summary>
    /// Exposes the notes constant through the command so callers can use either name.
    /// </summary>
    public const string ACTIVITY_GET_WIFI_REWARD = ActivityNotes.ACTIVITY_GET_WIFI_REWARD;

    public override void Execute(INotification notification)
    {
        ActivityProxy nActProxy = Facade.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy;

        // Branches on Type: senders route here through the command name and put the specific
        // action in Type.
        switch (notification.Type)
        {
            case ActivityNotes.ACTIVITY_REQ_RANK_DATA:
                nActProxy.reqActivityRank(notification.Body);
                break;
			case ActivityNotes.ACTIVITY_GET_ONLINE_REWARD:
                nActProxy.reqOnlineActivityReward();
                break;
            case ActivityNotes.ACTIVITY_GET_WIFI_REWARD:
                nActProxy.reqWifiActivityReward();
                break;
            case ActivityNotes.ACTIVITY_REQ_REWARD:
                // Body must hold the request object for this type; any other body makes the cast
                // throw.
                nActProxy.reqNewReward((NetProtocol.ExchangeActivityRewardReq)notification.Body);
                break;
            case ActivityNotes.GROW_GIFT_GET_REWARD:
                // Body must be a boxed byte, because an unbox cast to byte does not accept an int.
                nActProxy.reqGrowUpGiftGetReward((byte)notification.Body);
                break;
            case ActivityNotes.GET_ACCUMULATION_REWARD:
                //累计消费  --  老活动暂时保留面板兼容性、数据和策划数据兼容性做处理
                nActProxy.reqAccumulativeActivityReward((NetProtocol.ExchangeAccumulationRewardReq)notification.Body);
                break;
            case ActivityNotes.NEW_GET_ACCUMULATION_REWARD:
                //新的累计消费
                nActProxy.reqNewAccumulativeActivityReward((NetProtocol.AcumulativeConsumeRewardReq)notification.Body);
                break;
        }
    }
}
