/*
 * Holds a team boss config, a name label and button, and a CreateTeamPanel reference.
 */
using UnityEngine;
using NetProtocol;
using Config;

public class DungeonNameItem : MonoBehaviour
{
	private Config.TeamBossCfg cfg;
	
	public UILabel DungeonNameLabel;	
	
	public CreateTeamPanel CreateTeamPanel;
	public UIButton DungeonNameBtn;
}
