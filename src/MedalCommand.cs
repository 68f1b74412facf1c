/*
 * Turns a medal notification's Type into the matching MedalProxy request; other types do nothing.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class MedalCommand : SimpleCommand
{
	public static string NAME = "MedalCommand";

	public override void Execute(INotification notification)
	{
		var proxy = Facade.RetrieveProxy (MedalProxy.NAME) as MedalProxy;

		switch(notification.Type)
		{
		case "get_medal_req":
			proxy.GetMedalReq ();
			break;

		case "upgrade_medal_req":
			// The cast unboxes Body, so the sender must box a long.
			proxy.UpgradeMedalReq ((long)notification.Body);
			break;
		}
	}
}
