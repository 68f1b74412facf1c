/*
 * Holds scene references for one team-member row: player display, recruit, invite and kick
 * buttons, and the member's info.
 */
using UnityEngine;
using NetProtocol;

public class MyTeamItem : MonoBehaviour 
{
	public DungeonMyTeamView DungeonMyTeamView;
	public UIButton kickBtn;
	public GameObject playerShow;
	public GameObject zhaoMuShow;
	public UILabel dungeonName;
	public UILabel playerName;
	public UILabel powerPoint;
	public UITexture playerTexture;
	public UIButton zhaoMuBtn;
	public UIButton inviteBtn;
	public PlayerTeamMemberInfo _info;
	public UILabel invitaeLabel;
}
