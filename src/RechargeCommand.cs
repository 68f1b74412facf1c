/*
 * Command registered by RechargeModule. For a notification whose Type is "recharge_req", it passes
 * the body, which must be a RequestRechargeOrderReq, to RechargeProxy.RechargeReq. Every other
 * type is ignored.
 */
using PrireLin.Managers;

using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using NetProtocol;

public class RechargeCommand : SimpleCommand
{
    public static string NAME = "RechargeCommand";

    public override void Execute(INotification notification)
    {
        RechargeProxy _proxy = Facade.RetrieveProxy(RechargeProxy.NAME) as RechargeProxy;
        switch (notification.Type)
        {
            case "recharge_req":
            _proxy.RechargeReq((RequestRechargeOrderReq)notification.Body);
            break;
            default:
            break;
        }
    }
}
