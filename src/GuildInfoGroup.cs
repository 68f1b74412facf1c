/*
 * Fills the guild info page from GuildManager's cached guild, tree and member data, and handles
 * the page's buttons. The owner must call ShowInfo to populate the labels. ShowInfo also records
 * the notice as lastNotice, which every notice handler compares against so that unchanged text is
 * never sent. Edits go out as EDIT_GUILD_NOTICE through GuildCommand, and the log button opens a
 * child panel whose close parameter returns to GuildPanel. The member list is sorted in place and
 * shown either in full or as online members only, depending on the check box.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class GuildInfoGroup : MonoBehaviour
{
    public UILabel TxtName;
    public UILabel TxtMyPosition;

    public UILabel TxtLvUpDonate;
    public UILabel txtDeacon;
    public UILabel txtNumber;
    public UILabel txtRanking;
    public UILabel treeValue;
    public UILabel levelValue;
    public UIInput txtContent;
    public UIButton btnModifyNotice;
    public UIButton btnShowLog;
    public UIButton BtnLevelUp;
    public ClonePrefab nLevePlane;
    public GameObject InfoView;
    public PhalanxBox guildMemberBriefs;
    public UIToggle checkBox;
    public UILabel onlineNum;
    public UIScrollView scrollView;

    /// <summary>
    /// Holds the notice as last shown or sent. Submit, select and button events can fire together,
    /// and this value keeps the same text from being resent.
    /// </summary>
    private string lastNotice;

    void Start()
    {
        // 公告编辑框内折返
        txtContent.label.overflowMethod = UILabel.Overflow.ResizeHeight;
        // The label grows in height as text is added but is capped at three lines.
        txtContent.label.maxLineCount = 3;
        // Submit is hooked both here and through UIEventListener below; whichever call runs second
        // finds the text equal to lastNotice and does nothing.
        EventDelegate.Add(txtContent.onSubmit, OnSubmitNotice);
        Pool.GetComponent<UIEventListener>(BtnLevelUp).onClick = OnClickLevelUp;
        Pool.GetComponent<UIEventListener>(btnShowLog).onClick = OnClickShowLog;
        Pool.GetComponent<UIEventListener>(btnModifyNotice).onClick = OnModifyNotice;
        Pool.GetComponent<UIEventListener>(txtContent).onSubmit = OnModifyNoticeSubmit;
        Pool.GetComponent<UIEventListener>(txtContent).onSelect = OnModifyNoticeSelect;
        // Replaces any handlers set in the inspector, so toggling only rebuilds the list and
        // scrolls back to the top.
        checkBox.onChange = new List<EventDelegate>() { new EventDelegate(() => this._OnCheckBoxChanged()) };
    }

    public void _OnCheckBoxChanged()
    {
        _UpdateGuildMemberBriefs();
        scrollView.ResetPosition();
    }

    void OnClickBtnGuildShop(GameObject go)
    {
        CloseParam par = new CloseParam();
        par.name = "UI/Prefab/Guild/GuildPanel";
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Npc/ShopComPanel", true, "13", 0, par, 100, false);
    }

    void OnClickManagerMember(GameObject go)
    {
        CloseParam par = new CloseParam();
        par.name = "UI/Prefab/Guild/GuildPanel";
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/Page/Member/MemberView", true, string.Empty, 0, par, 100, false);
    }

    void OnClickShowLog(GameObject go)
    {
        CloseParam par = new CloseParam();
        par.name = "UI/Prefab/Guild/GuildPanel";
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/Page/Log/GuildLogPanel", true, string.Empty, 0, par, 100, false);
    }

    void OnModifyNoticeSelect(GameObject go, bool state)
    {
        // The input is enabled only for members who may edit the notice, so focus changes save
        // only for them.
        if (txtContent.enabled == true)
            OnClickConfirmNotice(null);
    }
    void OnModifyNoticeSubmit(GameObject go)
    {
        if (txtContent.enabled == true)
            OnClickConfirmNotice(null);
    }

    void OnModifyNotice(GameObject go)
    {
        txtContent.isSelected = txtContent.value == lastNotice;// 为当前值时，选中修改文本框
        OnClickConfirmNotice(null);
    }

    void OnSubmitNotice()
    {
        OnClickConfirmNotice(null);
    }

    void OnClickConfirmNotice(GameObject go)
    {
        if (txtContent.value == lastNotice)// 与原公告相同时不会修改公告
            return;
        lastNotice = txtContent.value;
        TipsManager.ShowTip(2016);// 已保存
        Facade.Instance.SendNotification(GuildCommand.NAME, txtContent.value, "EDIT_GUILD_NOTICE");
    }

    void OnClickLevelUp(GameObject go)
    {
        GuildDetailInfo info = ManagerTemplate<GuildManager>.instance.guildInfo;
        // When no level-up config exists for the next level, tip 2541 is shown and the level-up
        // panel is left untouched.
        if (ManagerTemplate<GuildManager>.instance.GetGuildUpConfig(info.level + 1) == null)
        {
            TipsManager.ShowTip(2541);
            return;
        }
        // The level-up sub panel opens only when the manager allows the upgrade; otherwise it is
        // hidden and tip 2017 is shown.
        if (ManagerTemplate<GuildManager>.instance.CanLevelUpGuild())
            nLevePlane.SetActive(true);
        else
        {
            nLevePlane.SetActive(false);
            TipsManager.ShowTip(2017);
        }
    }

    void OnClickDonate(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/Page/Donate/DonatePanel", false, string.Empty, 0, null, 100, false);
    }

    public void ShowInfo()
    {
        GuildDetailInfo guildInfo = ManagerTemplate<GuildManager>.instance.guildInfo;
        GuildTreeInfoResp treeInfo = ManagerTemplate<GuildManager>.instance.guildTreeInfo;
        // Nothing is drawn until guild info has arrived.
        if (guildInfo == null)
        {
            return;
        }
        // An empty notice puts a default welcome text in the input.
        if (ManagerTemplate<GuildManager>.instance.guildInfo.notice == string.Empty)
            txtContent.value = "欢迎加入公会，快和小伙伴一起打公会BOSS、挑战公会灵界！";
        else
            txtContent.value = ManagerTemplate<GuildManager>.instance.guildInfo.notice;
        // lastNotice keeps the server value, not the default text shown above.
        lastNotice = ManagerTemplate<GuildManager>.instance.guildInfo.notice;
        TxtName.text = guildInfo.name;
        levelValue.text = ManagerTemplate<GuildManager>.instance.guildInfo.level.ToString();
        if (ManagerTemplate<GuildManager>.instance.memberInfo != null)
        {
            // The position text comes from the localisation key guild_member_position with the
            // numeric position appended.
            TxtMyPosition.text = "您的职位：" + OTManager.instance.GetOT("guild_member_position" + ManagerTemplate<GuildManager>.instance.memberInfo.position);
        }
        if (treeInfo != null && treeInfo.info != null)
        {
            // The stored height is divided by 100 and shown with two decimals, so 1234 displays as
            // 12.34m.
            treeValue.text = Math.Round(treeInfo.info.height /100.0, 2).ToString("0.00") + "m";
        }
        else
        {
            treeValue.text = string.Empty;
        }
        // Only the leader sees the level-up button, and only while a config for the next level
        // exists.
        BtnLevelUp.gameObject.SetActive(ManagerTemplate<GuildManager>.instance.memberInfo != null && ManagerTemplate<GuildManager>.instance.memberInfo.position == (int)Config.GuildPosition.Leader && ManagerTemplate<GuildManager>.instance.GetGuildUpConfig(guildInfo.level + 1) != null);
        btnModifyNotice.gameObject.SetActive(ManagerTemplate<GuildManager>.instance.CanEditNotice());
        // activeInHierarchy also depends on the button's parents being active, so the input stays
        // disabled while any parent is hidden.
        txtContent.enabled = btnModifyNotice.gameObject.activeInHierarchy;
        txtDeacon.text = guildInfo.master_name;
        txtNumber.text = guildInfo.num_cur + "/" + guildInfo.num_max;// 人数
        Config.GuildUplv upCof = ManagerTemplate<GuildManager>.instance.GetGuildUpConfig();
        // If the default lookup returns null, the config for the guild's current level is used;
        // upvlCost[0] gives the fund target shown after the current fund.
        if (upCof == null) upCof = ManagerTemplate<GuildManager>.instance.GetGuildUpConfig(ManagerTemplate<GuildManager>.instance.guildInfo.level);
        TxtLvUpDonate.text = ManagerTemplate<GuildManager>.instance.guildInfo.cur_fund_value + "/" + upCof.upvlCost[0].value.ToString();
        // A rank of 0 means the guild is not on the list.
        if (guildInfo.guild_rank != 0)// 工会排名
            txtRanking.text = guildInfo.guild_rank.ToString();
        else
            txtRanking.text = "未上榜";

        _UpdateGuildMemberBriefs();
    }

    void _AdjustButtonsPosition()
    {
        if (btnModifyNotice.gameObject.activeSelf)
            btnShowLog.transform.localPosition = new Vector3(666, -174, 0);
        else
            btnShowLog.transform.localPosition = new Vector3(760, -174, 0);
    }

    void _UpdateGuildMemberBriefs()
    {
        // Sorting changes GuildManager's own list, so other readers of MemberInfoList see the new
        // order.
        _SortMemberList(ManagerTemplate<GuildManager>.instance.MemberInfoList);
        // Only onlineList is assigned here; showList is chosen by the check box below.
        List<NetProtocol.MemberInfo> showList, onlineList = _TripMemberList(ManagerTemplate<GuildManager>.instance.MemberInfoList);
        // Checked shows every member, and unchecked shows online members only; the online count
        // always uses the filtered list.
        if (checkBox.value == true)
            showList = ManagerTemplate<GuildManager>.instance.MemberInfoList;
        else
            showList = onlineList;

        // The grid is reset to showList.Count items, and the loop fills each item from the member
        // at the same index.
        guildMemberBriefs.Reset(showList.Count, 1, showList.Count);
        for (int i = 0; i < guildMemberBriefs.items.Count; ++i)
            guildMemberBriefs.items[i].GetComponent<GuildMemberBrief>().UpdateContent(showList[i]);
        onlineNum.text = onlineList.Count.ToString();
    }

    void _SortMemberList(List<NetProtocol.MemberInfo> members)
    {
        // Order is higher status first, then higher contribution, then lower position value, then
        // higher combat; for example, with status, contribution and position equal, combat 900
        // sorts before 500.
        members.Sort((a, b) => a.status == b.status ? (a.contribute == b.contribute ? (a.position == b.position ? -a.combat.CompareTo(b.combat) : a.position.CompareTo(b.position)) : -a.contribute.CompareTo(b.contribute)) : -a.status.CompareTo(b.status));
    }

    List<NetProtocol.MemberInfo> _TripMemberList(List<NetProtocol.MemberInfo> members)
    {
        List<NetProtocol.MemberInfo> result = new List<NetProtocol.MemberInfo>();
        for (int i = 0; i < members.Count; ++i)
            if (members[i].status != 0)
                result.Add(members[i]);
        return result;
    }

    public void UpdateGuildTreeInfo(GuildTreeInfoResp guildTreeInfo)
    {
        if (guildTreeInfo != null && guildTreeInfo.info != null)
        {
            // Uses the same two-decimal metre formatting as ShowInfo, for updates that change only
            // the tree.
            treeValue.text = Math.Round(guildTreeInfo.info.height / 100.0, 2).ToString("0.00") + "m";
        }
        else
        {
            treeValue.text = string.Empty;
        }
    }

    void OnEnable()
    {
        // Runs every time the page becomes active, not only on the first show.
        ManagerTemplate<GuildManager>.instance.UpdateShineMemberRecruit();
    }
}
