/*
 * Maps the type string of a CampWarCommand notification to a CampWarProxy method; unknown types do
 * nothing. The proxy is looked up on every Execute, so it must already be registered, as
 * CampWarModule does.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;


public class CampWarCommand : SimpleCommand
{
    public static string NAME = "CampWarCommand";
    public override void Execute(INotification notification)
    {
        CampWarProxy proxy = Facade.RetrieveProxy(CampWarProxy.NAME) as CampWarProxy;
        switch (notification.Type)
        {
            case "CAMPWAR_APPLY_REQ":
                proxy.ApplyCampWar();
                break;
            case "CAMPWAR_JOIN_REQ":
                proxy.EnterCampWar();
                break;
            case "CAMPWAR_ROB_FLAG_REQ":
                proxy.RobFlag();
                break;
            case "CAMPWAR_SENT_REQ":
                proxy.SentCampWar();
                break;
            case "MONSTATR_ATTACK_SCENCE_REQ":
                proxy.EnterMainCity();
                break;
            default:
                break;
        }
    }
}
