/*
 * Hosts the party window. Two toggles switch between the team-info tab and the recruit tab, and
 * both share one dungeon selector sub-panel. _FirstInit wires the close button and toggles and
 * initializes the children with a back-reference. _Init then refreshes the info tab and picks the
 * tab based on membership. Dungeon choices come back through SetSelectDungeon, which either sends
 * a create-team request directly or forwards the choice to the info tab. _FunPanel lets callers
 * open a given tab with a command string.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;

public class PartyPanel : Panel
{
    private PartyPanel _UI { get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Party/PartyPanel") as PartyPanel; } }
    public PartyRecruitPanel RecruitPanel;
    public PartyMenberInfoPanel PartyInfoPanel;
	public PartySelectDungeonPanel SelectDungeonPanel;

    public UIToggle btnTeamMsgToggle;
    public UIToggle btnRecruitToggle;
    public UIButton btnClosePanel;
    public UILabel LineAndPosition;

    private List<Party_NearPlayerInfoBT> nearPlayerInfoBTList = new List<Party_NearPlayerInfoBT>();

    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(btnClosePanel).onClick = OnClickClosePanel;
        EventDelegate.Add(btnTeamMsgToggle.onChange, OnClickbtnTeamMsgToggle);
        EventDelegate.Add(btnRecruitToggle.onChange, OnClickbtnRecruitToggle);

        PartyInfoPanel.FirstInit(this);
        RecruitPanel.FirstInit(this);
		SelectDungeonPanel.Init(this);
    }

    /// <summary>
    /// Hides the selector each time the panel initializes. Setting a toggle's value fires its
    /// onChange handler, which shows the matching tab.
    /// </summary>
    protected override void _Init()
    {
        PartyInfoPanel.Init();
		SelectDungeonPanel.gameObject.SetActive(false);

        if (ManagerTemplate<PartyManager>.instance.IsInParty())
        {
            btnTeamMsgToggle.value = true;
        }
        else
        {
            btnRecruitToggle.value = true;
        }
    }

    public override void _RefreshPanel()
    {
        Facade.Instance.SendNotification("PARTY_REF_PANEL_INFO");
    }
    /// <summary>
    /// onChange fires when the toggle turns on and when it turns off, so the off case returns and
    /// only the newly selected tab acts.
    /// </summary>
    public void OnClickbtnTeamMsgToggle()
    {
        if (!btnTeamMsgToggle.value)
        {
            return;
        }

        if (_UI != null)
        {
            _UI.UpdatePanel(ManagerTemplate<PartyManager>.instance.IsInParty(), ManagerTemplate<PartyManager>.instance.GetListMember());
        }

        PartyInfoPanel.gameObject.SetActive(true);
        RecruitPanel.gameObject.SetActive(false);

        GetSencePositionReq(PlayerManager.me.id);
    }

    public void OnClickbtnRecruitToggle()
    {
        if (!btnRecruitToggle.value)
        {
            return;
        }

        PartyInfoPanel.gameObject.SetActive(false);
        RecruitPanel.gameObject.SetActive(true);
    }

    public void SkipToMenberInfoPanel()
    {
        btnRecruitToggle.value = false;
        btnTeamMsgToggle.value = true;
    }

    public void SkipToRecruitPanel()
    {
        btnTeamMsgToggle.value = false;
        btnRecruitToggle.value = true;
    }

    public void GetSencePositionReq(long playerId)
    {
        PlayerScenePositionReq req = new PlayerScenePositionReq();
        req.player_id = playerId;
        Facade.Instance.SendNotification(PartyCommand.NAME, req, "PARTY_NEAR_PLAYER_SENCE_POSITION");
    }

    private void OnClickClosePanel(GameObject go)
    {
        // Closing is not done here; a delayed call later sends PARTY_SHOW_PANEL.
        DelayCallManager.Instance().AddDelay(
                (msgArg) => { PureMVC.Patterns.Facade.Instance.SendNotification("PARTY_SHOW_PANEL"); },
                go,
                1,
                true,
                false,
                true
            );
    }

    public void UpdatePanel(bool isInParty, List<PlayerTeamMemberInfo> _memberInfo)
    {
        PartyInfoPanel.UpdatePanel(isInParty, _memberInfo);
    }

    private void clear()
    {
        for (int i = 0; i < nearPlayerInfoBTList.Count; i++)
        {
            Destroy(nearPlayerInfoBTList[i].gameObject);
        }
        nearPlayerInfoBTList.Clear();
    }

    public void RefreshNearPlayerSencePosition()
    {
        var resp_near_player_sence_position = ManagerTemplate<PartyManager>.instance.GetPlayerScenePositionResp();
        if (resp_near_player_sence_position == null)
        {
            return;
        }
        // For example, scene_line 3, x 120 and y 45 give "3      X:120  Y:45".
        LineAndPosition.text = resp_near_player_sence_position.position_info.scene_line + "      " + ("X:") + resp_near_player_sence_position.position_info.x + "  " + ("Y:") + resp_near_player_sence_position.position_info.y;
    }

    // 显示选择队伍挑战副本面板  (dungeonId = -1,,说明不是设置当前副本，不打开详情)
    public void ShowSelectDungeonPanel(int dungeonId = -1)
    {
        // Clearing _createParty makes the next SetSelectDungeon forward the choice to the info tab
        // instead of creating a team here.
        _createParty = false;
        SelectDungeonPanel.gameObject.SetActive(true);
        if (dungeonId == -1)
        {
            return;
        }
        SelectDungeonPanel.SetFocusById(dungeonId);
    }

    bool _createParty = false;

    /// <summary>
    /// With the flag set, the next selection sends the create request directly from
    /// SetSelectDungeon.
    /// </summary>
    public void ShowSelectDungeonPanelForCreateParty(int dungeonId)
    {
        _createParty = true;
        SelectDungeonPanel.gameObject.SetActive(true);
        SelectDungeonPanel.SetFocusById(dungeonId);
    }

    public void SetSelectDungeon(string dungeonName, int dungeonId)
    {
        // In the create path the choice is never forwarded, so the info tab's _targetDungeonId and
        // label are not updated here. The flag is cleared whether or not the request was sent.
        if (_createParty)
        {
            if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(30))
            {
                PlayerCreateTeamReq info = new PlayerCreateTeamReq();
                info.dungeon = dungeonId;
                ProtocolManager.instance.SendMessage(CommandCode.PLAYER_CREATE_TEAM_REQ, info);
            }
            else
            {
                var funcCfg = ManagerTemplate<UIManager>.instance.GetFuncCfgWithOpenIndex(30);
                if (funcCfg != null)
                {
                    TipsManager.ShowTip(funcCfg.openHint);
                }
            }
            _createParty = false;
            return;
        }

        PartyInfoPanel.SetSelectDungeon(dungeonName, dungeonId);
    }



    /// <summary>
    /// Commands longer than one character are split on '#', and only type "2" is acted on:
    /// "2#9101#1" sets recruit open index 9101 and selects the recruit tab. int.Parse throws if the
    /// second field is not an integer. Other types return without changing tabs.
    /// </summary>
    public override void _FunPanel(string funType)
    {
        //3#  2#9101#1
        if (funType.Length > 1)
        {
            string[] str = funType.Split('#');
            if (str.Length < 2)
            {
                return;
            }
            string str0 = str[0];//类型
            string str1 = str[1];//查询的文本
            if (str0 == "2")
            {

                RecruitPanel.SetOpenIndex(int.Parse(str1));
                btnRecruitToggle.value = true;
            }
            return;
        }
        // For single-character commands, "0" picks the tab based on membership, "1" selects the
        // team tab and "2" selects the recruit tab; other values do nothing.
        if (funType == "0")
        {
            if (ManagerTemplate<PartyManager>.instance.IsInParty())
            {
                btnTeamMsgToggle.value = true;
            }
            else
            {
                btnRecruitToggle.value = true;
            }
        }
        if (funType == "1")
        {
            btnTeamMsgToggle.value = true;
        }
        if (funType == "2")
        {
            btnRecruitToggle.value = true;
        }
    }
}
