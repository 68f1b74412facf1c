/// <summary>
/// Notification names used by the NPC button and transfer flows.
/// </summary>
public class NPCNotes

{
	#region 信創
	public const string NPC_PUSH_BT = "NPC_PUSH_BT";
	#endregion
	#region 嶄軸
	public const string NPC_TRANSMIT_BT = "NPC_TRANSMIT_BT";
	#endregion
}
