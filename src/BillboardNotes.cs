/*
 * Notification type and name strings used by BillboardCommand and BillboardMediator.
 */
using UnityEngine;

public class BillboardNotes
{
	public const string BILLBOARD_RANK = "BILLBOARD_RANK"; 
	public const string BILLBOARD_REFRESH = "BILLBOARD_REFRESH";
}
