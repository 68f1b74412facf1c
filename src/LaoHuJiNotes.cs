/*
 * Notification names that LaoHuJiMediator subscribes to and switches on, where each string equals
 * the name of its constant.
 */
using UnityEngine;

public class LaoHuJiNotes
{
	public const string SHOW_LAOHUJI_PABEL = "SHOW_LAOHUJI_PABEL";

	public const string SHOW_LAOHUJI_HISTROY = "SHOW_LAOHUJI_HISTROY";

	public const string SHOW_LAOHUJI_REWARD = "SHOW_LAOHUJI_REWARD";

	public const string SHOW_LAOHUJI_POINT_SHOP = "SHOW_LAOHUJI_POINT_SHOP";

	public const string UPDATE_LAOHUJI_NEXT_SHOW_STATE = "UPDATE_LAOHUJI_NEXT_SHOW_STATE";
}
