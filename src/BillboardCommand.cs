/*
 * Forwards BILLBOARD_RANK notifications to the registered BillboardProxy, casting the body to
 * RankPowerReq; notifications of any other type are ignored.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using NetProtocol;
public class BillboardCommand : SimpleCommand {
	public static string NAME = "BillboardCommand";
	
	public override void Execute(INotification notification)
	{
		BillboardProxy proxy = (Facade.RetrieveProxy(BillboardProxy.NAME) as BillboardProxy);
		if (notification.Type == BillboardNotes.BILLBOARD_RANK)
		{
			proxy.SentRank((RankPowerReq)notification.Body);
		}
	}
}
