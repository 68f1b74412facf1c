/*
 * Routes cross-service battle notifications to the battle proxy. It dispatches on the
 * notification's Type, not its Name: a start request forwards the body as the registration
 * payload, an enter request sends an empty enter message, and any other type is ignored.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class CrossServiceBatlleCommand : SimpleCommand
{
 public static new string NAME = "CrossServiceBatlleCommand";
        public override void Execute(INotification notification)
        {
            // The proxy is looked up again on every Execute, so it must already be registered with
            // the facade before either request type arrives.
            CrossServiceBatlleProxy request = Facade.RetrieveProxy(CrossServiceBatlleProxy.NAME) as CrossServiceBatlleProxy;            
            switch (notification.Type)
            {
                case CrossServiceBatlleNotes.START_BATTLE_REQ:
                    request.StartLinReq(notification.Body);
                    break;
                case CrossServiceBatlleNotes.ENTER_BATTLE_REQ:
                    request.EnterBattleReq();
                    break;
                                 
            }
        }
}
