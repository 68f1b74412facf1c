/*
 * On init, fills the transfer panel's buttons with the transfer table rows belonging to the
 * current NPC template's doc id. Every button is hidden and zeroed first; matching rows then fill
 * buttons in table order, each keeping the row's name and transferId plus NpcManager's NpcId for
 * TransmitBT to send.
 */
using Config;
using UnityEngine;

public class TransmitPlane : Panel
{
	public TransmitBT[] TransmitBt = new TransmitBT[12];


	#region Unity 耽諒
	protected override void _Init()
	{
		UpdatePlane();
	}
	#endregion

	#region 譜崔学延
	public void UpdatePlane()
	{
		setPanel(NpcManager.instance.getNpcTransfer());
	}

	public void ClosePanle()
	{
		UIManager.instance.CloseUIPanel("UI/Prefab/Npc/TransmitPanel", true);
	}
	private void setPanel(Config.NpcTransferTbl te)
	{
		if (te == null)
			return;
		clearEvent();
		int num = 0;
		Config.NpcTemplate npctemplate = NpcManager.instance.getNpcTemplate();
		// Without a current NPC template nothing is filled, so every button stays hidden.
		if (npctemplate == null) return;
		int NPCDId = npctemplate.npcDocId;
		int NpcId = (int)NpcManager.instance.NpcId;
		for (int i = 0; i < te.data.Count; i++)
		{
			Config.NpcTransferData nf = te.data[i];

			if (NPCDId == nf.npcId)
			{
				setBT(num++, nf.name, NpcId, nf.transferId);
			}
		}
	}
	private void setBT(int num, string keyName, int npcId, int eventId)
	{
		// Rows beyond the end of TransmitBt are dropped.
		if (num >= TransmitBt.Length)
			return;
		TransmitBt[num].text.text = keyName;
		TransmitBt[num].NpcId = npcId;
		TransmitBt[num].eventId = eventId;
		TransmitBt[num].gameObject.SetActive(true);
	}

	public void clearEvent()
	{
		for (int i = 0; i < TransmitBt.Length; ++i)
		{
			TransmitBt[i].gameObject.SetActive(false);
			TransmitBt[i].text.text = string.Empty;
			TransmitBt[i].NpcId = 0;
			TransmitBt[i].eventId = 0;
		}
	}
	#endregion

}
