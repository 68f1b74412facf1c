/*
 * Lists the team boss dungeons in DungeonsManager.nTeamBossTbl, selects one, and routes the
 * buttons to the party panel. SetInfo builds the MapItems and picks a dungeon. SetSelectDungeon
 * stores that dungeon in _currentSelecTeamBossCfg, which all the button handlers then read. Before
 * creating a team, changing dungeon or opening PartyPanel, the handlers check the player's level
 * and inner level. If no attempts remain and the hint setting is on, NotRewardHint offers to
 * continue or cancel, and its toggle writes that setting.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using NetProtocol;
using System;

public class DungeonTeamMapView : MonoBehaviour
{
    ///团队副本面板
    public DungeonTeamPanel dungeonTeamPanel;

    //==================================
    //副本列表
    //==================================
    public UIGrid TeamMapsGrid;
    public UIButton FindTeamBtn;
    public UIButton CreateOrFindMenberBtn;
    public UILabel CreateOrFindMenberLabel;
    public UILabel DungeonDesc;
    public MapItem mapItem;
    public List<MapItem> mapLists = new List<MapItem>();

    public Action<DungeonTeamMapView> nClickEvent;

    TeamBossCfg _currentSelecTeamBossCfg;

    //tips
    public GameObject NotRewardHint;
    public UIToggle ToDayHintToggle;
    public UIButton StillCheckButton;
    public UIButton CancelButton;

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(FindTeamBtn).onClick = OnClickFindTeam;
        Pool.GetComponent<UIEventListener>(CreateOrFindMenberBtn).onClick = OnClickCreateOrFindMenber;
        UIEventListener.Get(StillCheckButton.gameObject).onClick = OnClickStillCheck;
        UIEventListener.Get(CancelButton.gameObject).onClick = OnClickCancel;
        // While the toggle is checked the challenge hint is switched off.
        EventDelegate.Add(ToDayHintToggle.onChange, OnClickToDayHint);
    }

    void OnClickCancel(GameObject go)
    {
        NotRewardHint.SetActive(false);
    }

    void OnClickStillCheck(GameObject go)
    {
        int teamId = -1;
        if (ManagerTemplate<PartyManager>.instance.IsInParty())
        {
            // The selected dungeon's id is used when the party is already on that dungeon, and 101
            // is used for any other party. The id then goes into the "2#" argument for PartyPanel.
            teamId = ManagerTemplate<PartyManager>.instance.GetTeamInfoResp().dungeon == _currentSelecTeamBossCfg.id? _currentSelecTeamBossCfg.id : 101;
        }
        //打开多人副本队伍列表
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyPanel", true, "2#" + (teamId == -1? _currentSelecTeamBossCfg.id : teamId), 0);
    }

    void OnClickToDayHint()
    {
        SettingManager.instance.isShowTeamDungeonChallengeHint = !ToDayHintToggle.value;
    }

    void OnEnable()
    {
        SetInfo();
        // OnClickCreateOrFindMenber compares against this same label text, so the two strings must
        // stay identical.
        CreateOrFindMenberLabel.text = ManagerTemplate<PartyManager>.instance.IsInParty() ? "寻找队友" : "创建队伍";
        NotRewardHint.SetActive(false);
    }

    void OnClickCreateOrFindMenber(GameObject go)
    {
        if (CreateOrFindMenberLabel.text == "寻找队友")
        {
            FindTeammate();
        }
        else
        {
            CreateTeamPanel();
        }
    }

    void CreateTeamPanel()
    {
        //等级不足
        if (_currentSelecTeamBossCfg.minLevel > PlayerManager.me.lv)
        {
            // The level check here shows a tip by id, while FindTeammate and OnClickFindTeam show
            // text directly.
            TipsManager.ShowTip(5704);
            return;
        }
        
        //转生等级不足
        if (_currentSelecTeamBossCfg.innerLevel > PlayerManager.me.inner_lv)
        {
            TipsManager.ShowTip("转生等级不足无法挑战");
            return;
        }
        

        //创建队伍
        PlayerCreateTeamReq _req = new PlayerCreateTeamReq();
        _req.dungeon = _currentSelecTeamBossCfg.id;
        // PartyPanel opens with "1" right after the request is sent, without waiting for a reply.
        ProtocolManager.instance.SendMessage((int)MessageID.ID_PlayerCreateTeamReq, _req);
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyPanel", true, "1", 0);
    }

    void FindTeammate()
    {
        //等级不足
        if (_currentSelecTeamBossCfg.minLevel > PlayerManager.me.lv)
        {
            TipsManager.ShowTip("等级不足无法挑战");
            return;
        }

        //转生等级不足
        if (_currentSelecTeamBossCfg.innerLevel > PlayerManager.me.inner_lv)
        {
            TipsManager.ShowTip("转生等级不足无法挑战");
            return;
        }

        // A leader whose team's team_id differs from the selected id asks to change the dungeon
        // before the party panel opens.
        if (ManagerTemplate<PartyManager>.instance.IsMeLeader() && _currentSelecTeamBossCfg.id != ManagerTemplate<PartyManager>.instance.GetTeamInfoResp().team_id)
        {
            DungeonTeamChangeDungeonReq _req = new DungeonTeamChangeDungeonReq();
            _req.dungeon = _currentSelecTeamBossCfg.id;
            ProtocolManager.instance.SendMessage((int)MessageID.ID_DungeonTeamChangeDungeonReq, _req);
        }
        
        //寻找队友
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyPanel", true, "", 0);
    }

    //团队副本列表
    public void SetInfo()
    {
        mapItem.gameObject.SetActive(false);
        TeamBossDataTbl teamBossList = ManagerTemplate<DungeonsManager>.instance.nTeamBossTbl;
        // Items are built only while there are fewer of them than table rows. A single pass then
        // adds one item for each row.
        if (mapLists.Count < teamBossList.data.Count)
        {
            for (int i = 0; i < teamBossList.data.Count; i++)
            {
                GameObject obj = Instantiate(mapItem.gameObject);
                obj.SetActive(true);
                obj.transform.parent = TeamMapsGrid.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                MapItem item = obj.GetComponent<MapItem>();
                mapLists.Add(item);
                item.SetInfo(teamBossList.data[i]);
            }
            TeamMapsGrid.Reposition();
        }
        int selectLv = -1;
        int myLv = PlayerManager.me.lv;
        ManagerTemplate<DungeonsManager>.instance.selectTeamDungeon = null;
        // This picks the highest minLevel that does not exceed the player's level, and on a tie
        // the later row wins. For example, with minLevels 10, 30 and 50 and the player at level
        // 40, the 30 entry is chosen.
        for (int i = 0; i < teamBossList.data.Count; i++)
        {
            if (teamBossList.data[i].minLevel > myLv)
            {
                continue;
            }
            if (selectLv > teamBossList.data[i].minLevel)
            {
                continue;
            }
            selectLv = teamBossList.data[i].minLevel;
            ManagerTemplate<DungeonsManager>.instance.selectTeamDungeon = teamBossList.data[i];
        }
        if (ManagerTemplate<DungeonsManager>.instance.selectTeamDungeon == null)
        {
            // If the player is below every minLevel, the manager's default dungeon is used
            // instead.
            ManagerTemplate<DungeonsManager>.instance.selectTeamDungeon = ManagerTemplate<DungeonsManager>.instance.SelectDefaultDungeon();
            SetSelectDungeon(ManagerTemplate<DungeonsManager>.instance.selectTeamDungeon);
        }
        else
        {
            SetSelectDungeon(ManagerTemplate<DungeonsManager>.instance.selectTeamDungeon);
        }


    }


    public void SetSelectDungeon(TeamBossCfg _cfg)
    {
        // An invalid config returns early, leaving the description and the previous selection as
        // they were.
        if(_cfg == null || _cfg.id == 0 || _cfg.sceneId == 0 || string.IsNullOrEmpty(_cfg.desc))
        {
            return; 
        }

        // The description is split on the full-width semicolon, and each part goes on its own line
        // after the colour prefix.
        string[] descStrs = _cfg.desc.Split('；');
        int len = descStrs.Length;
        DungeonDesc.text = "[a3bed1]";
        for(int i = 0;i < len;i++)
        {
            DungeonDesc.text += descStrs[i] + "\n";
        }

        for (int i = 0; i < mapLists.Count; i++)
        {
            // Every MapItem is given the selection, so each one can update its own selected state.
            mapLists[i].GetComponent<MapItem>().SetSelect(_cfg);
        }
        this._currentSelecTeamBossCfg = _cfg;
    }

    void OnClickFindTeam(GameObject go)
    {

        //等级不足
        if (_currentSelecTeamBossCfg.minLevel > PlayerManager.me.lv)
        {
            TipsManager.ShowTip("等级不足无法挑战");
            return;
        }
                
        //转生等级不足
        if (_currentSelecTeamBossCfg.innerLevel > PlayerManager.me.inner_lv)
        {
            TipsManager.ShowTip("转生等级不足无法挑战");
            return;
        }

        // With the hint turned off, the party list opens with the plain "2" argument and the
        // remaining attempts are not counted.
        if(!SettingManager.instance.isShowTeamDungeonChallengeHint)
        {
            //打开多人副本队伍列表
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyPanel", true, "2", 0);
            return;
        }
        int curNum = ManagerTemplate<DungeonsManager>.instance.getTeamMapTime(_currentSelecTeamBossCfg.id);//已完成次数

        int times = _currentSelecTeamBossCfg.times;//初始次数
        string privilege = ManagerTemplate<VipManager>.instance.GetVipPrivilege((int)PlayerManager.me.vip, (int)VIPPRIVILEGES.DUNGEON_BOSS_TEAM_TIMES_EX);
        int vipExTimes = ManagerTemplate<VipManager>.instance.GetVipFreeTimesByID(privilege, _currentSelecTeamBossCfg.id);
        times += vipExTimes;//初始次数加上vip增加次数

        // Remaining attempts are the base times plus the VIP extra minus the completed count,
        // never below 0. For example, 3 + 1 - 4 gives 0, which shows the hint.
        int enableTimes = Mathf.Max(times - curNum, 0);//剩余可完成次数
        if (enableTimes > 0)
        {
            int teamId = -1;
            if (ManagerTemplate<PartyManager>.instance.IsInParty())
            {
                teamId = ManagerTemplate<PartyManager>.instance.GetTeamInfoResp().dungeon == _currentSelecTeamBossCfg.id ? _currentSelecTeamBossCfg.id : 101;
            }

            //打开多人副本队伍列表
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyPanel", true, "2#" + (teamId == -1? _currentSelecTeamBossCfg.id : teamId), 0);
        }
        else
        {
            NotRewardHint.SetActive(true);
        }
    }

}
