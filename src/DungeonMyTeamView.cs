/*
 * Declares only the scene references and state fields of a dungeon team view: its team panel,
 * member and team items, list grid, tip label and action buttons; no behaviour is defined here.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using Config;

using PrireLin.Managers;

public class DungeonMyTeamView : MonoBehaviour
{	
	public DungeonTeamPanel dungeonTeamPanel;
	// 我的队伍(包括队友)
	public List<MyTeamItem> myTeamItems;

	public UIGrid teamList;
	public TeamItem item;
	public List<TeamItem> TeamItems;
	public UILabel noTeamTips;	
	
	public UIButton challengBtn;
	public UIButton quitBtn;
	
	public UIButton cancleZhaoMuBtn;
	public UIButton zhaoMuBtn;
	public UILabel ZhaoMuLabel;
	public UIButton jiHeBtn;
	//结伴
	public UIButton createBtn;
	
	
	bool canZhaoMu;
	bool isFinding;
	TeamActivityPostResp postResp;
}
