/*
 * Routes gem notifications to GemProxy by the notification's type string and passes the body on as
 * the request. Types other than the two handled here are ignored.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using Config;

public class GemCommand : SimpleCommand
{
	public static string NAME = "GemCommand";
	
	public override void Execute(INotification notification)
	{
		GemProxy proxy 			   = Facade.RetrieveProxy(GemProxy.NAME) as GemProxy;
		
		string notifyName = notification.Type;
		
		switch(notifyName)
		{
			case "GEM_REQ_EAT_GEM":
			{
				proxy.ReqtoEatGem(notification.Body);
				break;
			}
			case "GEM_LOCK_STATUS_CHANGE":
			{
				proxy.ReqtoLockGem(notification.Body);
				break;
			}
		}
		
	}

}
