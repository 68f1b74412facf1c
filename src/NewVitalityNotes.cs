/*
 * Holds the string constants shared by the vitality classes.
 */
using UnityEngine;

/// <summary>
/// 体力界面消息声明
/// </summary>
public class NewVitalityNotes : MonoBehaviour
{
	public const string VITALITY_SHOW_PANEL = "NEW_VITALITY_SHOW_PANEL";
	/// <summary>
	/// VITALITY_PANEL and VITALITY_REWARD are used as notification Types under
	/// NewVitalityCommand.NAME, while VITALITY_SHOW_PANEL and VITALITY_PANEL_REFRESH are
	/// notification names that the mediator listens for.
	/// </summary>
	public const string VITALITY_PANEL = "NEW_VITALITY_PANEL";
	public const string VITALITY_PANEL_COMP = "NEW_VITALITY_PANEL_COMP";
	public const string VITALITY_REWARD = "NEW_VITALITY_REWARD";
	public const string VITALITY_PANEL_REFRESH = "VITALITY_PANEL_REFRESH";
	public const string VITALITY_SHOW_RED = "VITALITY_SHOW_RED";
}
