/*
 * PureMVC command registered under NAME by MapNavigateModule; it fetches the shared
 * MapNavigateProxy and switches on the notification's Type.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using Config;

public class MapNavigateCommand : SimpleCommand
{
    
	public static string NAME = "MapNavigateCommand";

	public override void Execute( INotification notification )
	{
		var proxy = Facade.RetrieveProxy( MapNavigateProxy.NAME ) as MapNavigateProxy;

		switch(notification.Type)
		{
		}
	}
}
