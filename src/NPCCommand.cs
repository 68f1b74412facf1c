/*
 * Routes NPCCommand notifications by type: an NPC_TRANSMIT_BT notification carries a
 * MapNpcTransferReq body, which goes to the registered NPCProxy to be sent to the server.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;
using UnityEngine;

public class NPCCommand : SimpleCommand
{
	public static String NAME = "NPCCommand";

	public override void Execute(INotification notification)
	{
		NPCProxy pNPC = Facade.RetrieveProxy(NPCProxy.NAME) as NPCProxy;
		switch (notification.Type)
		{
		case "NPC_TRANSMIT_BT":
			pNPC.PushProtal((NetProtocol.MapNpcTransferReq)notification.Body);
			break;
		}
	}
}
