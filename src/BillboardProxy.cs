/*
 * Proxy that sends a rank power request to the server through ProtocolManager under
 * CommandCode.RANK_POWER_REQ; it holds no state.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;
public class BillboardProxy : Proxy
{
	public new static string NAME = "BillboardProxy";
	
	public BillboardProxy()
		: base(NAME)
	{
		
	}
	
	public override void OnRegister()
	{
	}
	
	public void SentRank(NetProtocol.RankPowerReq req)
	{
		PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.RANK_POWER_REQ, req);
	} 
}
