/*
 * Routes reward notifications to RewardProxy by notification.Type, casting the body to the request
 * that type expects. QIANDAO and EATFOOD ignore the body, and unknown types do nothing.
 * RewardModule registers this command under NAME.
 */
using UnityEngine;
using System;
using PrireLin.Managers;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

/// <summary>
/// 发布协议命令
/// </summary>
public class RewardCommand : SimpleCommand
{
    public static string NAME = "RewardCommand";
    /// <summary>
    /// Exposes the CDK type again so senders can refer to it through the command.
    /// </summary>
    public const string REWARD_CDK = RewardNotes.REWARD_CDK;
    public override void Execute(INotification notification)
    {
        RewardProxy proxy = Facade.RetrieveProxy(RewardProxy.NAME) as RewardProxy;
        // Dispatch uses Type, not Name, so senders must set the note type to one of the
        // RewardNotes values.
        switch (notification.Type)
        {
            case RewardNotes.REWARD_BUQIAN:
                proxy.sentBuQian((PlayerSignPastReq)notification.Body);
                break;
            case RewardNotes.REWARD_LINJIANG:
                proxy.LinQuJiangLi((PlayerSignAwardReq)notification.Body);
                break;
            case RewardNotes.REWARD_QIANDAO:
                proxy.sentQianDao();
                break;
            case RewardNotes.REWARD_VITALITY:
                proxy.VitalityReward((PlayerLivenessRewardReq)notification.Body);
                break;
            case RewardNotes.REWARD_CDK:
                proxy.SentCDK((PlayerCdkeyReq)notification.Body);
                break;
            case RewardNotes.REWARD_EATFOOD:
                proxy.SentEatFood();
                break;
            default:
                break;
        }
    }
}
