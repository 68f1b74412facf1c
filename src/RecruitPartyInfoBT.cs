/*
 * One row in the party recruit list: it shows a team's captain, dungeon and member count and lets
 * the player apply to join. SetInfo resets the row, fills it and stores the panel reference. When
 * SetInfo is given a remaining cooldown, it disables the button and counts down through UpdateCd
 * once per second. Clicking the button sends an accept request for the team, starts a 30-second
 * cooldown, and refreshes the panel; a player already in a party sees the panel's change-party
 * hint instead.
 */
using UnityEngine;
using Config;

/// <summary>
/// 可申请加入的队伍信息
/// </summary>
public class RecruitPartyInfoBT : MonoBehaviour
{
    /// <summary>
    /// 每支队伍最大人数
    /// </summary>
	const int maxTeamMateCount = 3;

    private PartyRecruitPanel _recruitPanel;
    public UILabel         PartyName;            //队伍名字
    public UILabel         TargetDungeon;        //副本名字
    public UILabel         TeamMenberCount;      //队伍人数
    public UIButton        ApplyToPartyButton; //申请加入
    public UILabel         ApplyToPartyLabel;
    public UILabel         CurrentTeamHint;

    private NetProtocol.TeamInfo _myTeamInfo;   // 队伍信息
    private bool             _beenInvite;          //被邀请了
    private int              _cdCount=30;            // 申请cd时间

    /// <summary>
    /// 注册按钮监听事件
    /// </summary>
	void Start()
    {
        Pool.GetComponent<UIEventListener>(ApplyToPartyButton).onClick = OnClickApplyParty;
    }

    /// <summary>
    /// 申请加入
    /// </summary>
    /// <param name="go"></param>
    public void OnClickApplyParty(GameObject go)
    {
        // Players who have not unlocked the team function get its configured open hint instead,
        // when a config exists.
        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)OpenFunctionId.TEAM_INFO))
        {
            if (ManagerTemplate<PartyManager>.instance.IsInParty())
            {
                _recruitPanel.ShowChangePartyHint(_myTeamInfo.team_id);
            }
            else
            {
                NetProtocol.PlayerRespondInviteReq req = new NetProtocol.PlayerRespondInviteReq();
                req.agree_or_reject = 1;
                req.team_id = _myTeamInfo.team_id;
                PrireLin.Managers.ProtocolManager.Send((int)ProtocolName.NET_PLAYER_RESPOND_INVITE_REQ, req);

                ApplyToPartyButton.isEnabled = false;
                // UpdateCd repeats every second starting at once, and it cancels itself after the
                // count drops below zero.
                InvokeRepeating("UpdateCd", 0, 1);
                _cdCount = 30;
                // The same 30 seconds is also stored in PartyManager for this team id.
                ManagerTemplate<PartyManager>.instance.AddCd(_myTeamInfo.team_id, 30);

                _recruitPanel.RefreshTeamInfo();
            }
        }
        else
        {
            FuncCfg cfg = ManagerTemplate<UIManager>.instance.GetFuncCfgWithOpenIndex((int)OpenFunctionId.TEAM_INFO);
            if (cfg != null)
            {
                TipsManager.ShowTip(cfg.openHint);
            }
        }
        
    }

    /// <summary>
    /// 现实申请队伍视图
    /// </summary>
    /// <param name="recruitPanel"></param>
    /// <param name="info"></param>
    /// <param name="cd"></param>
	public void SetInfo(PartyRecruitPanel recruitPanel, NetProtocol.TeamInfo info, int cd)
    {
        Reset();

        _recruitPanel = recruitPanel;

        _myTeamInfo = info;        

        PartyName.text = info.captain_name;
        TargetDungeon.text = ManagerTemplate<DungeonsManager>.instance.GetTeamDungeonNameById(info.dungeon);
		TeamMenberCount.text = info.member_count+"/"+ maxTeamMateCount;
        // Names the row by member count: 0 or 1 gives "b", 2 gives "a", and 3 or more gives "c".
        gameObject.name = info.member_count >= 2 ? (info.member_count > 2 ? "c" : "a") : "b";
        ApplyToPartyButton.isEnabled = info.member_count < maxTeamMateCount;

        // The button is hidden only when the player is in a party and this row is that party's
        // team; CurrentTeamHint is shown in its place.
        ApplyToPartyButton.gameObject.SetActive(!ManagerTemplate<PartyManager>.instance.IsInParty() || info.team_id!=ManagerTemplate<PartyManager>.instance.GetTeamInfoResp().team_id);
        CurrentTeamHint.gameObject.SetActive(!ApplyToPartyButton.gameObject.activeSelf);

        // A nonzero cd resumes a running cooldown; for example, cd 12 shows 12 and counts down.
        // Zero leaves the button enabled with its default label.
        if (cd!=0)
        {
            _beenInvite = true;
            _cdCount = cd;
            ApplyToPartyButton.isEnabled = false;
            InvokeRepeating("UpdateCd", 0, 1);
        }
        else
        {
            _beenInvite = false;
            _cdCount = 30;
            ApplyToPartyButton.isEnabled = true;
            ApplyToPartyLabel.text = "申请";
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 重置信息
    /// </summary>
    public void  Reset()
    {
        _myTeamInfo = null;
        PartyName.text = string.Empty;
        TargetDungeon.text = string.Empty;
        TeamMenberCount.text = string.Empty;
        _beenInvite = false;
        _cdCount = 30;
        // Stops any countdown left over from the row's previous team before the row is reused.
        CancelInvoke("UpdateCd");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 申请按钮cd
    /// </summary>
	private void UpdateCd()
    {
        // The label is written before the count is decremented. Starting at 30, it shows 30 down
        // to 1. On the call where the count reaches -1, the "0" text is replaced by the apply
        // label and the button is enabled again.
        ApplyToPartyLabel.text = _cdCount + " 秒";
        _cdCount--;
        if (_cdCount<0)
        {
            ApplyToPartyLabel.text = "申请";
            ApplyToPartyButton.isEnabled = true;
            CancelInvoke("UpdateCd");
        }
    }
}
