/*
 * Shows the guild member list eight rows per page, sorted, and opens the applicant, quit and
 * position-arrangement views. A MEMBER_LIST_RESP protocol message re-runs _Init, which resets the
 * page count, sets the apply button's hint and redraws the page. The same message closes any open
 * arrangement, removal-confirmation or appointment dialog, depending on the members in the
 * response. Rows are created lazily and reused across pages and refreshes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class MemberView : Panel
{
    public GameObject itemTemplate;
    public PageGroupView PageView;
    public UIButton BtnQuitGuild;
    public UIButton BtnApplyMember;
    public GameObject OpreateView;
    public UIGrid gridGroup;
    public ArrangePositionView arrangeView;

    /// <summary>
    /// Member whose arrangement popup was opened last; OnMemberChange uses it to decide whether to
    /// hide that popup.
    /// </summary>
    NetProtocol.MemberInfo _operatingMemberInfo;
    int _numPerPage = 8;
    /// <summary>
    /// Reused row components; entries may become null in Unity terms after their objects are
    /// destroyed, so ShowMemberList prunes them first.
    /// </summary>
    List<MemberInfoItem> items = new List<MemberInfoItem>();

    void OnMemberChange(params object[] args) {
        _Init();
        // The handler expects args[1] to hold the MemberListResp.
        NetProtocol.MemberListResp resp = args[1] as NetProtocol.MemberListResp;

        // Hides the arrangement popup when no member was being arranged or when that member's id
        // appears in the new list.
        if (_operatingMemberInfo == null || Array.Exists(resp.list, (e) => { return e.id == _operatingMemberInfo.id; })) {
            arrangeView.gameObject.SetActive(false);
        }
        //如果此时存在退出菜单
        QuitMemberConfirmPanel panel = base.gameObject.GetComponentInChildren<QuitMemberConfirmPanel>();
        if (panel != null) {
            // Recycles an open removal dialog under the same rule, matching on the dialog's stored
            // member.
            if (panel.info == null || Array.Exists(resp.list, (e) => { return e.id == panel.info.id; })) {
                Pool.Recycle(panel.gameObject, false);
            }
        }
        //决定职位的时候屏蔽其他操作
        MemberArrangeView memberArrangeView = base.gameObject.GetComponentInChildren<MemberArrangeView>();
        if (memberArrangeView != null) {
            // Any open appointment dialog is always recycled, whatever the response contains.
            Pool.Recycle(memberArrangeView.gameObject, false);
        }
    }

	protected override void _Init() {
        base._Init();
		SetMemberList();
		OpreateView.SetActive(true);
		BtnApplyMember.hint.status = ManagerTemplate<GuildManager>.instance.MemberRecruitStatus();
		ShowMemberList();
    }

    protected override void _Awake() {
		base._Awake();
		PageView.AddChangeCallback(OnPageChange);
		Pool.GetComponent<UIEventListener>(BtnQuitGuild).onClick = OnClickQuitGuild;
		Pool.GetComponent<UIEventListener>(BtnApplyMember).onClick = OnClickApplyMember;
		ProtocolManager.instance.AddProtocolListent(CommandCode.MEMBER_LIST_RESP, OnMemberChange);
    }

    protected override void _OnDestroy() {
        base._OnDestroy();
        Pool.GetComponent<UIEventListener>(BtnQuitGuild).onClick -= OnClickQuitGuild;
		Pool.GetComponent<UIEventListener>(BtnApplyMember).onClick -= OnClickApplyMember;
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MEMBER_LIST_RESP, OnMemberChange);
    }

    private void OnPageChange() {
        ShowMemberList();
    }

    private void OnClickApplyMember(GameObject go) {
		OpreateView.SetActive(false);
		var closeParam = new CloseParam();
        // The close parameters name the guild panel with funEx "2"; the callback closes the
        // applicant view through UIManager.
        closeParam.name = "UI/Prefab/Guild/GuildPanel";
		closeParam.funEx = "2";
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/Page/Member/ApplyMemberView", true,string.Empty,0,closeParam)
            .GetComponent<ApplyMemberView>().addCloseCallBack(() => ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Guild/Page/Member/ApplyMemberView"));
    }

    private void OnClickQuitGuild(GameObject go) {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/Page/Member/QuitGuildPanel",false);
    }

    public void SetMemberList() {
        List<NetProtocol.MemberInfo> infoList = ManagerTemplate<GuildManager>.instance.MemberInfoList;
        // Page count rounds up; for example, 20 members at 8 per page gives ceil(2.5) = 3 pages.
        int pageCount = (int)Mathf.Ceil(infoList.Count * 1f / _numPerPage * 1f);
        PageView.SetMaxPage(pageCount);
    }

    /// <summary>
    /// Members with offine_time 0 sort before those with a positive value. Ties go by ascending
    /// position, then descending donate, level and combat. For example, two members with
    /// offine_time 0 at positions 2 and 3 compare as -1, so position 2 comes first.
    /// </summary>
    int CompareMemberInfo(NetProtocol.MemberInfo a, NetProtocol.MemberInfo b)
    {
        if (a.offine_time > 0 && b.offine_time == 0) return 1;
        if (a.offine_time == 0 && b.offine_time > 0) return -1;
        
        if (a.position != b.position) return a.position - b.position;
        if (a.donate != b.donate) return b.donate - a.donate;
        if (a.level != b.level) return b.level - a.level;
        if (a.combat != b.combat) return b.combat - a.combat;

        return 0;
    }

    private void ShowMemberList() {
        items.RemoveAll((e) => { return e == null; });
        foreach (var item in items) {
            item.gameObject.SetActive(false);
        }
        List<NetProtocol.MemberInfo> list = ManagerTemplate<GuildManager>.instance.MemberInfoList;
        // Sorts GuildManager's shared list in place, so other readers of MemberInfoList also see
        // the sorted order.
        list.Sort(this.CompareMemberInfo);
        for (int i = 0; i < _numPerPage; i++) {
            MemberInfoItem nItem = null;
            //扩展列表
            if (items.Count <= i) {
                GameObject nClone = UnityEngine.Object.Instantiate(itemTemplate);
                nItem = nClone.GetComponent<MemberInfoItem>();
                NGUITools.AddChild(itemTemplate.transform.parent.gameObject, nClone, false);
                items.Add(nItem);
            } else {
                nItem = items[i];
            }
            nItem.gameObject.SetActive(true);
            // Row i on page p shows list index (p - 1) * 8 + i; rows past the end of the list stay
            // hidden.
            int index = (PageView.CurPage - 1) * _numPerPage + i;
            if (index < list.Count) {
                nItem.SetData(list[index], index,PageView.CurPage);
                nItem.gameObject.SetActive(true);
            } else {
                nItem.gameObject.SetActive(false);
            }
        }

        gridGroup.Reposition();
		// The apply button is shown only when CanEditAppliednew is true.
		if(ManagerTemplate<GuildManager>.instance.CanEditAppliednew()){
			BtnApplyMember.gameObject.SetActive(true);
		}else{
			BtnApplyMember.gameObject.SetActive(false);
		}
    }

    public void ArrangeMemberPosition(NetProtocol.MemberInfo info) {
        _operatingMemberInfo = info;
        arrangeView.gameObject.SetActive(true);
        arrangeView.SetData(info);
    }


}
