/*
 * Sends each NewRideCommand notification to one NewRideProxy request, chosen by the notification's
 * type string, and casts the body to the message type that request takes.
 */
using System;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 坐骑系统
/// </summary>
public class NewRideCommand : SimpleCommand
{
    public static string NAME = "NewRideCommand";
  
    public override void Execute(INotification notification)
    {
        NewRideProxy proxy = Facade.RetrieveProxy(NewRideProxy.NAME) as NewRideProxy;

        // The body must match the type: NEW_MOUNT_PRACTICE expects a MountPracticeReq and
        // MOUNT_SKILL_UP a byte. A mismatch throws InvalidCastException, and an unknown type does
        // nothing.
        switch (notification.Type)
        {
            case "NEW_MOUNT_GET_INFO":
                proxy.rideInfo((MountGetReq)notification.Body);
                break;
            case "NEW_MOUNT_UP_DOWN_WILL":
                proxy.rideUpDown_Will((MountUpDownWillingReq)notification.Body);
                break;
            case "NEW_MOUNT_UP_DOWN_REAL":
                proxy.rideUpDown_Real((MountUpDownRealReq)notification.Body);
                break;
            case "NEW_MOUNT_PRACTICE":
                proxy.rideClickUp((MountPracticeReq)notification.Body);
                break;
            case "MOUNT_SKILL_SENT":
                break;
            case "MOUNT_SKILL_UP":
                proxy.rideSkillUp((byte)notification.Body);
                break;
        }
    }
}
