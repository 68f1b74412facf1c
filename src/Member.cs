/*
 * Drives one slot of the party panel. UpdateInfo fills the name, level, career, scene mark and
 * online tint from PlayerTeamMemberInfo. UpdateMemberInfo then fills power, guild and the
 * equipment outlook from PlayerGetOtherPlayerInfoResp. It must come after UpdateInfo, because
 * UpdateOutLook reads memberInfo for career, sex and id. A slot whose memberInfo is null lets the
 * leader open the invite panel, and one click handler covers both kicking and quitting. Every
 * clearing path pairs ClearDataInfo with UpdateOutLook(null), so labels, marks, outlook and the
 * quit button reset together.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;

public class Member : MonoBehaviour
{
    /// <summary>
    /// The values line up with the server's team position integers: MemberList compares them with
    /// member.position, and UpdateFunction casts resp.team_pos to this enum.
    /// </summary>
    public enum MemberPlace
    {
        None,
        Leader,
        Member
    }

    /// <summary>
    /// Only UpdateInfo reads this field, to decide whether the slot shows the leader mark.
    /// </summary>
    public MemberPlace pos;             //队长位置

    public GameObject Info;             //成员信息头
    public GameObject Function;         //队长按钮

    public UIImageButton btnKickMember;
    public PlayerTeamMemberInfo memberInfo; //队伍成员信息
    public RollNumController memberPower;   //战力控制器
    public RoleEquipView roleOutLook;   //队伍成员的装备外观
    public GameObject PlaceMark;        //不在同一场景标记
    public GameObject LeaderMark;       //队长标记

    public UILabel memberTittle;        //显示队长和队员的头衔（队长 / 队员） + 名称 + 等级
    public UILabel memberJob;           //职业
    public GameObject GuildInfo;        //公会信息
    public UILabel txtGuildName;        //公会名称
    public UILabel txtPower;            //战力

    public GameObject powerPlace;       //战力位置

    public UISprite powerTitle;         //战力标识
    public UISprite outlineStatus;      //离线状态

    public UIButton btnSelect;          //队伍成员点击查看信息
    public UIButton QuitPartyButton;    //队伍解散/退出

    public bool isAway;                 //离线状态

    private List<OutlookPopertyList> _lastOutlooklist;

    /// <summary>
    /// The select and quit buttons are always wired. The kick button is optional in the prefab, so
    /// its listener is attached only when the field is assigned. Quit and kick share one handler,
    /// which chooses between kicking and quitting.
    /// </summary>
    private void Start()
    {
        Pool.GetComponent<UIEventListener>(btnSelect).onClick = OnClickbtnSelect;
        Pool.GetComponent<UIEventListener>(QuitPartyButton).onClick = OnClickbtnKickMember;
        if (btnKickMember == null)
        {
            return;
        }
        Pool.GetComponent<UIEventListener>(btnKickMember).onClick = OnClickbtnKickMember;
    }

    #region  Behavior

    /// <summary>
    /// 查看成员信息
    /// </summary>
    /// <param name="go"></param>
    private void OnClickbtnSelect(GameObject go)
    {
        // A slot without member data works as the invite entry. Only the leader may open the
        // invite panel; everyone else gets a tip instead.
        if (memberInfo == null)//邀请加入
        {//判断队长，然后邀请
            if (!ManagerTemplate<PartyManager>.instance.IsMeLeader())
            {
                TipsManager.ShowTip("只有队长可以进行邀请");
                return;
            }
            GameObject partyInvitepanel = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyInvitePanel");
            return;
        }

        // Clicking your own slot only sends a notification. Clicking another member also requests
        // that player's full info by id.
        if (memberInfo.id == PlayerManager.me.id)
        {
            Facade.Instance.SendNotification(PartyMediator.PARTY_SELECT_SELF);
            return;
        }

        Facade.Instance.SendNotification(PartyMediator.PARTY_SELECT_MEMBER, memberInfo);
        ManagerTemplate<PlayerManager>.instance.ReqOtherPlayerInfo(memberInfo.id);
    }

    /// <summary>
    /// 离开队伍or踢出队伍
    /// </summary>
    /// <param name="go"></param>
    private void OnClickbtnKickMember(GameObject go)
    {
        if (memberInfo == null)
        {
            return;
        }

        // When the leader clicks another member's slot, a confirmation dialog opens and the kick
        // request is built only on confirm. Any other case, a non-leader or the leader on their
        // own slot, sends a quit request at once with no dialog.
        if (ManagerTemplate<PartyManager>.instance.IsMeLeader() && memberInfo.id != PlayerManager.me.id)
        {
            var panel = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Common/SimpleHintpanel");
            if (panel == null)
            {
                return;
            }
            var panelComp = panel.GetComponent<SimpleHintPanel>();
            if (panelComp == null)
            {
                return;
            }
            // memberInfo is read when the player confirms, not when the dialog opens.
            panelComp.SetInfo("是否将此队员踢出队伍?", () =>
                                                                {
                                                                    PlayerKickTeamReq req = new PlayerKickTeamReq();
                                                                    req.player_id = memberInfo.id;
                                                                    Facade.Instance.SendNotification(PartyCommand.NAME, req, PartyNotes.PARTY_KICK_MEMBER);
                                                                });
        }
        else
        {
            PrireLin.Managers.ProtocolManager.instance.SendMessage((int)CSProtoID.ID_PlayerQuitTeamReq, new PlayerQuitTeamReq());
        }
    }


    /// <summary>
    /// 更新成员信息
    /// </summary>
    /// <param name="memberInfo"></param>
    public void UpdateInfo(PlayerTeamMemberInfo memberInfo)
    {
        // Null empties the whole slot, including the outlook and the quit button.
        if (memberInfo == null)
        {
            this.ClearDataInfo();
            this.UpdateOutLook(null);
            return;
        }

        // Only the identical object is skipped. A new object with the same id is redrawn in full.
        if (this.memberInfo == memberInfo)
        {
            return;
        }

        this.memberInfo = memberInfo;

        //显示队长信息
        if (pos == MemberPlace.Leader && LeaderMark != null)//目前服务器不区分队长 显示本身队长
        {
            LeaderMark.SetActive(true);
        }


        // Example: name "A" at level 12 gives "A  LV12", with two spaces before LV.
        memberTittle.text = memberInfo.name + "  LV" + memberInfo.level.ToString();

        UpdateCareerDisplay();
        UpdateDistanceState();
        UpdateOnLineState();
        UpdateFunction();
    }
    /// <summary>
    /// A career outside the three listed values leaves the label as it was, so it keeps earlier
    /// text unless the slot was cleared first.
    /// </summary>
    private void UpdateCareerDisplay()
    {
        //显示职业
        switch (memberInfo.career)
        {
            case (int)NetProtocol.ePlayerCareer.Warrior:
                this.memberJob.text = "战士";
                break;
            case (int)NetProtocol.ePlayerCareer.Wizard:
                this.memberJob.text = "法师";
                break;
            case (int)NetProtocol.ePlayerCareer.Priest:
                this.memberJob.text = "圣职";
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 更新按钮功能（队长显示邀请，剔除按钮，队员显示头图）
    /// </summary>
    private void UpdateFunction()
    {
        // The leader check uses the local player's team_pos from the cached team response, not
        // this slot's member. As a result, every slot shows its function block only while the
        // local player leads.
        PlayerTeamInfoResp resp = ManagerTemplate<PartyManager>.instance.GetTeamInfoResp();
        if (resp == null || Function == null)
        {
            return;
        }
        MemberPlace place = (MemberPlace)resp.team_pos;
        Function.SetActive(place == MemberPlace.Leader);
    }

    /// <summary>
    /// 更新队员状态（与队长不在同一场景）
    /// </summary>
    private void UpdateDistanceState()
    {
        if (PlaceMark == null)
        {
            return;
        }
        // The mark shows when the member's scene id differs from the scene id of the map the local
        // player is on.
        PlaceMark.SetActive(memberInfo.scene_id != ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId);
    }

    /// <summary>
    /// 更新队员在线/离线状态
    /// </summary>
    private void UpdateOnLineState()
    {
        // An offline member gets black body, wing and weapon tints and the offline badge. An
        // online member is reset to white with the badge hidden.
        if (memberInfo.state == (int)NetProtocol.TeamMemberState.Online)
        {
            roleOutLook.body.color = Color.white;
            roleOutLook.wing.color = Color.white;
            roleOutLook.weapon.color = Color.white;
            outlineStatus.gameObject.SetActive(false);
        }
        else
        {
            roleOutLook.body.color = Color.black;
            roleOutLook.wing.color = Color.black;
            roleOutLook.weapon.color = Color.black;
            outlineStatus.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 设置成员信息(外观,战力,是否有公会,公会名称)
    /// </summary>
    /// <param name="info"></param>
    public void UpdateMemberInfo(PlayerGetOtherPlayerInfoResp info)
    {
        if (info == null)
        {
            this.ClearDataInfo();
            this.UpdateOutLook(null);
            return;
        }
        // The outlook property array is copied into a new list before the view uses it.
        this.UpdateOutLook(new List<OutlookPopertyList>(info.player_info.outlook_property));

        //战力
        txtPower.text = info.player_info.power.ToString();
        powerPlace.SetActive(true);
        powerTitle.gameObject.SetActive(true);//显示战力
        // This centres icon plus number around x=0. Example: a 40-wide title at scale 1 and an
        // 80-wide label put the title at -(40+80)/2 = -60 and the label at -60+40 = -20.
        float titleWidth = powerTitle.width * powerTitle.gameObject.transform.localScale.x;

        powerTitle.gameObject.transform.localPosition = new Vector3(-(titleWidth + txtPower.width) / 2, powerTitle.gameObject.transform.localPosition.y, powerTitle.gameObject.transform.localPosition.z);
        txtPower.gameObject.transform.localPosition = new Vector3(powerTitle.gameObject.transform.localPosition.x + titleWidth, txtPower.gameObject.transform.localPosition.y, txtPower.gameObject.transform.localPosition.z);

        // A guild_id of 0 is treated as having no guild.
        if (info.player_info.guild_id != 0)
        {
            GuildInfo.SetActive(true);
            txtGuildName.text = info.player_info.guild_name;
        }
        else
        {
            GuildInfo.SetActive(false);
        }

    }

    /// <summary>
    /// 更新外形
    /// </summary>
    /// <param name="outlooklist"></param>
    public void UpdateOutLook(List<OutlookPopertyList> outlooklist)
    {
        // Null clears the equipment view and hides the quit button. That is why every clearing
        // path calls this method.
        if (outlooklist == null)
        {
            roleOutLook.ClearRoleView();
            QuitPartyButton.gameObject.SetActive(false);
            _lastOutlooklist = null;
            return;
        }
        roleOutLook.UpdateRoleView(outlooklist, memberInfo.career, memberInfo.sex);

        // A non-leader sees the quit button only on their own slot. The leader sees it on every
        // filled slot, where it kicks others and quits for self.
        if (!ManagerTemplate<PartyManager>.instance.IsMeLeader())
        {
            QuitPartyButton.gameObject.SetActive(memberInfo.id == PlayerManager.me.id);
        }
        else
        {
            QuitPartyButton.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// 清除内存
    /// </summary>
    public void DepthClear()
    {
        // Labels and data are reset first, then the outlook and quit button.
        ClearDataInfo();
        UpdateOutLook(null);

    }
    public void ClearDataInfo()
    {
        this.memberInfo = null;
        ClearDescInfo();
    }

    /// <summary>
    /// Only the visible widgets are reset here; memberInfo is left alone. ClearDataInfo calls this
    /// after setting memberInfo to null.
    /// </summary>
    public void ClearDescInfo()
    {
        if (LeaderMark != null)
        {
            LeaderMark.SetActive(false);
        }

        memberTittle.text = string.Empty;
        memberJob.text = string.Empty;
        PlaceMark.SetActive(false);
        outlineStatus.gameObject.SetActive(false);
        if (Function != null)
        {
            Function.SetActive(false);
        }
        powerPlace.SetActive(false);
        txtPower.text = string.Empty;
        powerTitle.gameObject.SetActive(false);

        this.GuildInfo.SetActive(false);
    }

    #endregion
}
