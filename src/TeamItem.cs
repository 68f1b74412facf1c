/*
 * Holds the widgets of one team entry in DungeonTeamPanel, plus state for that team: its info,
 * minimum power, an own-team flag and a countdown in seconds.
 */
using Config;
using PrireLin;
using NetProtocol;
using UnityEngine;

public class TeamItem : MonoBehaviour
{
	public DungeonTeamPanel dungeonTeamPanel;
	public UILabel joinLabel;
	public UIButton joinBtn;
	public UIButton changeBtn;
	public UITexture playerTexture;
	public UILabel dungeonName;
	public UILabel playerName;
	public UILabel powerPoint;
	public UISlider numSlider;
	public UIButton createBtn;
	public UILabel playerAmount;

	TeamActivityInfo _info;
	int _minPower;
	bool isMyTeam = false;
	int cdSeconds = 0;
}
