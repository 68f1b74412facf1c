/*
 * Lists the recruiting teams for the dungeon chosen in a side menu and lets the player refresh
 * that list or start creating a party. FirstInit builds the menu from the team boss table and
 * selects its first entry. Each later selection sends a team info request carrying that entry's
 * dungeon ids and redraws from the teams PartyManager already holds. While the panel is enabled,
 * PartyManager's update event rebuilds the rows from its cached list for the current index, and
 * creating or joining a party hands over to the owning PartyPanel's member view. The entries in
 * _menuToggles are shared by the request, selection and highlight code.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using PrireLin;
/// <summary>
/// 大厅UI
/// </summary>
public class PartyRecruitPanel : MonoBehaviour
{
    private PartyPanel _partyPanel;
    public UIGrid BtGrid;
    public UIScrollView BtScrollView;
    public UILabel ActiveTeamNum;
    public UnityEngine.GameObject NoTeamDesc;
    public UnityEngine.GameObject RecruitInfoBTTemplate;
    public UIScrollToggle MenuRoot;

    /// <summary>
    /// Row components in the order they were created. Row i is reused for the i-th team of every
    /// update, and rows beyond the current team count are reset rather than destroyed.
    /// </summary>
    private List<RecruitPartyInfoBT> _infoBts = new List<RecruitPartyInfoBT>();

    /// <summary>
    /// Most recent top-level menu button. Sub-entries added by AddMenu attach under it, so a group
    /// header must be added before its children.
    /// </summary>
    private SortSubBT _curSortBt;

    private SelectDungeonData _currentSelectDungeonData;

    private TeamBossDataTbl _teamBossData;

    /// <summary>
    /// Every menu entry paired with its TeamDungeonObject, in creation order. When the table
    /// exists, index 0 is the all-activities entry.
    /// </summary>
    private List<KeyValuePair<SelectDungeonData, TeamDungeonObject>> _menuToggles = 
        new List<KeyValuePair<SelectDungeonData, TeamDungeonObject>>();

    /// <summary>
    /// Set for three seconds after a manual refresh, so repeated clicks in that window only show a
    /// tip.
    /// </summary>
    private bool _beenRefresh = false;

    /// <summary>
    /// Index of the selected entry. 0 means nothing has been selected yet, and
    /// RequestDungeonTeamInfo sends nothing for it.
    /// </summary>
    private int _currentSelectDungeonIndex = 0;

    public UIButton Refresh;

    public UIButton CreateParty;

    public void FirstInit(PartyPanel partyPanel)
    {
        _partyPanel = partyPanel;

        _teamBossData = ManagerTemplate<DungeonsManager>.instance.nTeamBossTbl;

        CreateMenu();
        // The first entry is the all-activities menu (index 100). Because the stored index starts
        // at 0, selecting it sends a request for index 100 with an empty dungeon list and draws
        // any cached teams.
        _OnClickMenu(_menuToggles[0].Key);

        UIEventListener.Get(Refresh.gameObject).onClick = OnClickRefresh;
        UIEventListener.Get(CreateParty.gameObject).onClick = OnClickCreateParty;
    }

    public void SetOpenIndex(int dungeonIndex)
    {
        // Looks the entry up by DungeonId. For entries built by CreateMenu this equals Index, so
        // either key finds the same entry.
        int index = _menuToggles.FindIndex(e => { return e.Key.DungeonId == dungeonIndex; });
        if (index == -1)
        {
            // The index is stored even when no menu entry matches it. A matching entry is stored
            // by _OnClickMenu below, which asks for its teams only when the index changes.
            _currentSelectDungeonIndex = dungeonIndex;
            return;
        }
        KeyValuePair<SelectDungeonData, TeamDungeonObject> data = _menuToggles[index];
        // Type-1 entries are headers and are clicked directly. Every other entry passes the object
        // two levels up in the hierarchy to the menu's sort click.
        if (data.Key.MenuType == 1)
        {
            MenuRoot.OnClickbtnSort(_menuToggles[index].Value.gameObject);
        }
        else
        {
            MenuRoot.OnClickbtnSort(_menuToggles[index].Value.transform.parent.parent.gameObject);
        }

        _OnClickMenu(_menuToggles[index].Key);
    }

    private void OnEnable()
    {
        // Listeners are added here and removed in OnDisable with the same handlers, so a hidden
        // panel ignores PartyManager updates.
        EventManager.instance.AddEventListener(ManagerTemplate<PartyManager>.instance, "UPDATE_SELECT_DUNGEON_TEAM_INFO", UpdateInfoItem);
        EventManager.instance.AddEventListener(ManagerTemplate<PartyManager>.instance, "PARTY_CREATE_OR_ADD", OnPartyInfoUpdate);

        // Skipped while nothing has been selected, because the stored index is still 0.
        RequestDungeonTeamInfo();
    }

    private void OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<PartyManager>.instance, "UPDATE_SELECT_DUNGEON_TEAM_INFO", UpdateInfoItem);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PartyManager>.instance, "PARTY_CREATE_OR_ADD", OnPartyInfoUpdate);
    }

    private void OnPartyInfoUpdate(params object[] args)
    {
        // The event fires for both creating and joining. The panel moves to the member view only
        // when PartyManager reports that the player is now in a party.
        if (ManagerTemplate<PartyManager>.instance.IsInParty())
        {
            _partyPanel.SkipToMenberInfoPanel();
        }
    }

    //只刷新UI层的数据
    private void UpdateInfoItem(object[] args)
    {
        // Reads the teams PartyManager has cached for the selected index rather than the event
        // arguments.
        List<TeamInfo> teamInfos = ManagerTemplate<PartyManager>.instance.GetDungeonTeamInfosByDungeonIndex(_currentSelectDungeonIndex);
        if (teamInfos == null || teamInfos.Count < 1)
        {
            // With no teams, every existing row is reset.
            ClearInfoItem();
            return;
        }

        TeamInfoUpdate(teamInfos);
    }

    private void TeamInfoUpdate(List<TeamInfo> teamInfos)
    {
        // A null or empty list only updates the label and the hint. Existing rows are not touched
        // here.
        if (null == teamInfos || teamInfos.Count <= 0)
        {
            ActiveTeamNum.text = ColorConst.colorStringA + "等待队伍数 : 0";
            NoTeamDesc.SetActive(true);
            return;
        }

        //如果传入的info大于自身队伍info则创建，否则设置
        bool bneedRreSort = false;
        int currTeamCount = teamInfos.Count;
        // Highest row index that was reused. Rows after it are stale when no new row is created.
        int showedItemIdx = -1;
        NoTeamDesc.SetActive(false);
        for (int i = 0; i < teamInfos.Count; ++i)
        {
            TeamBossCfg teamBossCfg = ManagerTemplate<DungeonsManager>.instance.GetTeamDungeonInfoById(teamInfos[i].dungeon);
            bool showTeam = true;
            //只显示满足等级条件的组队信息，满级条件在组队界面的信息栏隐藏
            if (teamBossCfg != null && PlayerManager.me.lv < teamBossCfg.minLevel)
            {
                // Teams above the player's level keep their position i but are left out of the
                // count, and a team with no config is always shown. Example: 4 teams with one too
                // high gives a count of 3.
                currTeamCount -= 1;
                showTeam = false;
            }
            if (showTeam)
            {
                // Rows are reused by position. A new row is cloned and appended only when i
                // reaches the end of _infoBts, and that also forces the grid to be resorted.
                if (_infoBts.Count <= i)
                {
                    CreateAndSetInfoItem(teamInfos[i]);
                    bneedRreSort = true;
                }
                else
                {
                    _infoBts[i].SetInfo(this, teamInfos[i],ManagerTemplate<PartyManager>.instance.GetInviteCdById(teamInfos[i].team_id));
                    showedItemIdx = i;
                }
            }
            else
            {
                //不满足等级条件将不显示，但要先保证showedItemIdx的取值正确
                if (_infoBts.Count > i)
                {
                    // A hidden team still refreshes its row and counts as reused, so the reset
                    // loop below does not clear it. The row is then deactivated.
                    _infoBts[i].SetInfo(this, teamInfos[i], ManagerTemplate<PartyManager>.instance.GetInviteCdById(teamInfos[i].team_id));
                    showedItemIdx = i;
                    _infoBts[i].gameObject.SetActive(false);
                }
            }
        }
        ActiveTeamNum.text = ColorConst.colorStringA + "等待队伍数 : " + currTeamCount;

        // Also shows the hint when every team was hidden by the level check.
        if (currTeamCount <= 0)
        {
            NoTeamDesc.SetActive(true);
        }

        // New rows are created only after every existing row has been reused, so in that case no
        // stale rows remain to reset.
        if (bneedRreSort)
        {
            BtGrid.sorting = UIGrid.Sorting.Alphabetic;
            BtGrid.Reposition();
            BtScrollView.ResetPosition();
        }
        else
        {
            // Example: 5 rows and 3 visible teams reuse rows 0 to 2, leaving showedItemIdx at 2,
            // so rows 3 and 4 are reset.
            for (int idx = showedItemIdx+1; idx < _infoBts.Count; ++idx)
            {
                _infoBts[idx].Reset();
            }

            BtGrid.sorting = UIGrid.Sorting.Alphabetic;
            BtGrid.Reposition();
            BtScrollView.ResetPosition();
        }

    }

    private void ClearInfoItem()
    {
        for (int i = 0; i < _infoBts.Count; ++i)
        {
            _infoBts[i].Reset();
        }
    }

    private void RequestDungeonTeamInfo()
    {
        if (_currentSelectDungeonIndex == 0)
        {
            return;
        }

        DungeonTeamInfoReq req = new DungeonTeamInfoReq();
        
        req.index = (short)_currentSelectDungeonIndex;
        // The dungeon ids come from the menu entry with this index; see GetDungeonIdsByIndex.
        req.dungeons = GetDungeonIdsByIndex(req.index);
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_TEAM_INFO_REQ, req);
    }

    private void OnClickCreateParty(UnityEngine.GameObject go)
    {
        if (ManagerTemplate<PartyManager>.instance.IsInParty())
        {
            TipsManager.ShowTip("您已有队伍");
            return;
        }

        // Precondition: a menu entry has been selected, which FirstInit does. Its DungeonId
        // preselects the dungeon in the selection panel.
        _partyPanel.ShowSelectDungeonPanelForCreateParty(_currentSelectDungeonData.DungeonId);
    }

    private void OnClickRefresh(UnityEngine.GameObject go)
    {
        if (_beenRefresh)
        {
            TipsManager.ShowTip(3569);
            return;
        }

        //按照玩法世界请求队伍信息
        RefreshTeamInfo();

        _beenRefresh = true;
        // Invoke finds the method by its name, so renaming ResetRefreshFlag stops the flag from
        // clearing.
        Invoke("ResetRefreshFlag", 3f);
    }

    public void RefreshTeamInfo()
    {
        // Unlike RequestDungeonTeamInfo, this also rejects negative indexes. The request itself is
        // built the same way.
        if (_currentSelectDungeonIndex <= 0)
        {
            return;
        }

        DungeonTeamInfoReq req = new DungeonTeamInfoReq();

        req.index = (short)_currentSelectDungeonIndex;
        req.dungeons = GetDungeonIdsByIndex(req.index);

        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_TEAM_INFO_REQ, req);
    }

    private void ResetRefreshFlag()
    {
        _beenRefresh = false;
    }

    public void ShowChangePartyHint(long teamId)
    {
        // The team id is passed to the hint panel as a string argument.
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/ChangePartyHint", false, teamId.ToString());
    }

    private void CreateAndSetInfoItem(TeamInfo info)
    {
        // The clone is made from the template under the grid and activated before SetInfo. It is
        // then appended, so its list position matches the team index that created it.
        GameObject newChild = NGUITools.AddChild(BtGrid.gameObject, RecruitInfoBTTemplate);
        RecruitPartyInfoBT bt = newChild.GetComponent<RecruitPartyInfoBT>();
        newChild.SetActive(true);
        bt.SetInfo(this, info,ManagerTemplate<PartyManager>.instance.GetInviteCdById(info.team_id));
        _infoBts.Add(bt);
    }

    public void CreateMenu()
    {
        // Without the team boss table, no entries are added at all.
        if (_teamBossData == null)
        {
            return;
        }

        //全部活动菜单
        SelectDungeonData selectDungeonData = new SelectDungeonData();
        // Index and DungeonId 100 mark the all-activities entry, and GetDungeonIdsByIndex sends an
        // empty id list for it.
        selectDungeonData.Index = 100;
        selectDungeonData.DungeonId = 100;
        AddMenu(selectDungeonData, "全部活动");

        // The dungeon group appears only if the player meets the level and inner level of the
        // table's first row. Each row is then checked on its own.
        if (PlayerManager.me.lv >= _teamBossData.data[0].minLevel && PlayerManager.me.inner_lv >= _teamBossData.data[0].innerLevel)
        {
            //组队副本菜单
            selectDungeonData = new SelectDungeonData();
            // Type 1 with ParentId 1 is the group header. The sub-entries below share ParentId 1,
            // so request building and highlighting can find them.
            selectDungeonData.MenuType = 1;
            selectDungeonData.ParentId = 1;
            selectDungeonData.Index = 101;
            selectDungeonData.DungeonId = 101;
            AddMenu(selectDungeonData, "组队副本");

            for (int i = 0; i < _teamBossData.data.Count; ++i)
            {
                TeamBossCfg teamBossCfg = _teamBossData.data[i];

                if (PlayerManager.me.lv >= teamBossCfg.minLevel && PlayerManager.me.inner_lv >= teamBossCfg.innerLevel)
                {
                    selectDungeonData = new SelectDungeonData();
                    selectDungeonData.MenuType = 2;
                    selectDungeonData.ParentId = 1;
                    selectDungeonData.DungeonName = teamBossCfg.name;
                    // Index and DungeonId both take the config id, and the lookups in
                    // SetOpenIndex, _OnClickMenu and GetDungeonIdsByIndex rely on that.
                    selectDungeonData.Index = teamBossCfg.id;
                    selectDungeonData.DungeonId = teamBossCfg.id;
                    selectDungeonData.RecommendLevel = teamBossCfg.minLevel;
                    selectDungeonData.RecommendInnerLevel = teamBossCfg.innerLevel;
                    selectDungeonData.RewardId = teamBossCfg.goodsShow;
                    // Sub-entries attach to _curSortBt, which AddMenu set to the group header just
                    // above.
                    AddMenu(selectDungeonData, teamBossCfg.name, true);
                }
            }
        }
    }

    private GameObject AddMenu(SelectDungeonData data,string title = "",bool isSub = false)
    {
        GameObject bt = null;
        if (isSub)
        {
            // Sub-buttons go under the current header with 60 as the last argument. Only top-level
            // buttons are given _OnClickMenu here.
            bt = _curSortBt.AddSubBt(title, data, 60);
        }
        else
        {
            bt = MenuRoot.CreateSortSubBT(title, data, _OnClickMenu).gameObject;
            _curSortBt = bt.GetComponent<SortSubBT>();
        }

        // GetComponent may return null, and _FocusOnMenu skips null entries.
        TeamDungeonObject reward = bt.GetComponent<TeamDungeonObject>();
        _menuToggles.Add(new KeyValuePair<SelectDungeonData, TeamDungeonObject>(data, reward));

        return bt;
    }

    public void _OnClickMenu(object data)
    {
        _currentSelectDungeonData = (SelectDungeonData)data;
        // Reselecting the current entry sends nothing. Only a changed index triggers a request and
        // an immediate redraw from cached teams.
        if (_currentSelectDungeonIndex != _currentSelectDungeonData.Index)
        {
            DungeonTeamInfoReq req = new DungeonTeamInfoReq();
            req.index = (short)_currentSelectDungeonData.Index;
            req.dungeons = GetDungeonIdsByIndex(req.index);

            ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_TEAM_INFO_REQ, req);

            // The cache is read here by DungeonId, while UpdateInfoItem reads it by index. Both
            // are equal for entries from CreateMenu.
            TeamInfoUpdate(ManagerTemplate<PartyManager>.instance.GetDungeonTeamInfosByDungeonIndex(_currentSelectDungeonData.DungeonId));
        }
        _currentSelectDungeonIndex = _currentSelectDungeonData.Index;

        _FocusOnMenu(_currentSelectDungeonData);
    }

    public int[] GetDungeonIdsByIndex(int index)
    {
        // An unknown index finds the default pair, whose Key is null, and gives an empty array.
        KeyValuePair<SelectDungeonData, TeamDungeonObject> selDungeon = _menuToggles.Find(e => { return e.Key.Index == index; });
        if (selDungeon.Key == null)
        {
            return new int[0];
        }

        List<KeyValuePair<SelectDungeonData, TeamDungeonObject>> tmpSelData = new List<KeyValuePair<SelectDungeonData, TeamDungeonObject>>();
        int[] res;
        switch (index)
        {
            case 100:
                //全部
                res = new int[0];
                break;
            case 101:
                //组队副本
                tmpSelData.AddRange(_menuToggles.FindAll(e => { return e.Key.MenuType != 1 && e.Key.ParentId == selDungeon.Key.ParentId; }));
                res = new int[tmpSelData.Count];
                break;
            default:
                //具体某一个副本
                tmpSelData.Add(selDungeon);
                res = new int[tmpSelData.Count];
                break;
        }

        for (int i = 0; i < res.Length; ++i)
        {
            res[i] = tmpSelData[i].Key.DungeonId;
        }

        return res;
    }

    private void _FocusOnMenu(SelectDungeonData data)
    {
        // Highlights the entry with the same DungeonId plus any header sharing its ParentId, and
        // clears all others. Picking a dungeon also lights its group header, while the
        // all-activities entry (ParentId 0) lights only itself.
        _menuToggles.ForEach(e =>
        {
            SelectDungeonData temp = e.Key;
            if (data.DungeonId == temp.DungeonId || (temp.MenuType == 1 && temp.ParentId == data.ParentId))
            {
                _FocusOnMenu(e.Value);
            }
            else
            {
                _FocusOnMenu(e.Value, false);
            }
        });
    }

    private void _FocusOnMenu(TeamDungeonObject bt, bool isFocus = true)
    {
        if (null == bt)
        {
            return;
        }

        bt.Activate(isFocus);
    }
}
