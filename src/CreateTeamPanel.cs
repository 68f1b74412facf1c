/*
 * Declares the fields of a team-creation panel: UI references, a bool result callback, a
 * TeamBossCfg and a list of DungeonNameItem entries.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;

public class CreateTeamPanel : MonoBehaviour
{

	public UILabel powerLabel;
	public DungeonTeamPanel dungeonTeamPanel;
	public UIButton enterBtn;
	public UIButton closeBtn;
    public UILabel selectDungeonName;
    public UIButton showListBtn;
    public GameObject dungeons;

    public UIGrid dungeonGrid;
    public GameObject dungeonNameItem;

	System.Action<bool> functionResultcallBack;

	TeamBossCfg _cfg;

	public List<DungeonNameItem> dungeonsList;
}
