/*
 * On click, builds a teleport MapNpcTransferReq from eventId and NpcId, sends it as an NPCCommand
 * notification typed NPC_TRANSMIT_BT so NPCProxy forwards it to the server, and closes the
 * transfer panel.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
public class TransmitBT : MonoBehaviour {

	public int eventId;
	public int NpcId;
	public UILabel text;

	#region DRIVE
	void OnClick()
	{
		const string NPC_TRANSMIT_BT = "NPC_TRANSMIT_BT";
		var req = new MapNpcTransferReq();
		req.transfer_id = (short)eventId;
		req.transfer_type = (byte)MapNpcTransferReq.TransferType.TELEPACE;
		req.param = NpcId;
		Facade.Instance.SendNotification(NPCCommand.NAME, req, NPC_TRANSMIT_BT);
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Npc/TransmitPanel", true);
	}
	#endregion
}
