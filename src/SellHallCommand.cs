/*
 * PureMVC command for the sell hall: it fetches the registered sell hall proxy by name and
 * branches on the notification type.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class SellHallCommand : SimpleCommand
{
	
	public static string NAME = "SellHallCommand";  
	
	
	public override void Execute( INotification notification )
	{
		SellHallProxy proxy = Facade.RetrieveProxy( SellHallProxy.NAME ) as SellHallProxy;
		
		switch(notification.Type)
		{
			case "":
				break;
		}
	}
}
