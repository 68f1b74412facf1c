/*
 * Sends an NPC transfer request built elsewhere to the server under MAP_NPC_TRANSFER_REQ; it keeps
 * no data of its own.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;
using UnityEngine;

public class NPCProxy : Proxy
{
	public static String NAME = "NPCProxy";
	public NPCProxy() : base(NAME)
	{
		
	}
	
	public override void OnRegister()
	{
		
	}

	public void PushProtal(MapNpcTransferReq reg)
	{
		ProtocolManager.instance.SendMessage(CommandCode.MAP_NPC_TRANSFER_REQ, reg);
	}
}
