/*
 * Shows the guild's pending applicants in fixed pages of pooled rows and lets members who may
 * arrange members switch the join-check setting. Enabling the panel, or a
 * "GET_APPLIED_PLAYER_LIST_COMP" event, copies the applicant dictionary into a list and resets the
 * page count. Rows are filled only by ShowMemberList, which runs from the page-change callback.
 * Row selection is tracked in one field so that only one highlight shows at a time. The quit
 * button only runs a callback that the opener registers through addCloseCallBack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class ApplyMemberView : Panel{
    /// <summary>
    /// Row components built once from infoItemTemplate; its Count is the page size used for paging.
    /// </summary>
    private List<ApplyManagerItem> MemberList;

    public PageGroupView PageView;
    public UIButton BtnQuit;
    public GameObject infoItemTemplate;
    public UIGrid ItemsGrid;
    public UIToggle nApplyToggle;
	
	/// <summary>
	/// Snapshot of the applicant dictionary's values; ShowMemberList pages through it and
	/// SetMemberList replaces it.
	/// </summary>
	private List<InvoterInfo> ApplyMemberInfoList;

    private ApplyManagerItem lastSelectedItem;

    private Action QuitCallBack;

    protected override void _OnEnable() {
        base._OnEnable();
        SetMemberList();
		// The toggle is only shown to members for whom CanArrangeMember is true; with no guildInfo
		// its visibility is left unchanged.
		if(ManagerTemplate<GuildManager>.instance.guildInfo != null){
			if(ManagerTemplate<GuildManager>.instance.CanArrangeMember()){
				nApplyToggle.gameObject.SetActive(true);
				// An is_open_check of 0 shows the toggle as on, and any other value shows it as
				// off; OnClickToggle applies the reverse mapping.
				if(ManagerTemplate<GuildManager>.instance.guildInfo.is_open_check == 0){
					nApplyToggle.value = true;
				}else{
					nApplyToggle.value = false;
				}
			}else{
				nApplyToggle.gameObject.SetActive(false);
			}
		}
    }

    protected override void _Awake() {
        base._Awake();
        PageView.AddChangeCallback(OnPageChange);
        Pool.GetComponent<UIEventListener>(BtnQuit).onClick = OnClickQuitGuild;
		EventDelegate.Add(nApplyToggle.onChange, OnClickToggle);
		// Registered in _Awake and removed in _OnDestroy, so the listener lives as long as the
		// panel object.
		EventManager.instance.AddEventListener(EventManager.instance, "GET_APPLIED_PLAYER_LIST_COMP", _OnGetMemberApplyList, false, false);
    }

    protected override void _OnDestroy() {
        base._OnDestroy();
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_APPLIED_PLAYER_LIST_COMP", _OnGetMemberApplyList);
    }

    private void _OnGetMemberApplyList(params object[] args) {
        SetMemberList();
    }

	private void OnClickToggle(){
		if(ManagerTemplate<GuildManager>.instance.CanArrangeMember()){
			NetProtocol.OpenCheckReq req = new OpenCheckReq();
			// A toggle that is on sends status 0 and one that is off sends status 1, matching the
			// is_open_check reading in _OnEnable.
			if(nApplyToggle.value){
				req.status = 0;
			}else{
				req.status = 1;
			}
			Facade.Instance.SendNotification(GuildCommand.NAME, req, "GUILD_AUTO_APPLY");
		}
	}

    private void OnPageChange() {
        ShowMemberList();
    }

    private void OnClickQuitGuild(GameObject go) {
        if (QuitCallBack != null) {
            QuitCallBack();
        }
    }

    public void SetMemberList() {
        // Rows are built only on the first call; later calls reuse the same eight rows and just
        // refresh the data and page count.
        if (this.MemberList == null) {
            MemberList = new List<ApplyManagerItem>();
            for (int i = 0; i < 8; i++) {
                var item = NGUITools.AddChild(ItemsGrid.gameObject, infoItemTemplate, true).GetComponent<ApplyManagerItem>();
                item.OnItemSelected = this.OnApplyItemSelected;
                MemberList.Add(item);
            }
            ItemsGrid.Reposition();
        }

		ApplyMemberInfoList = new List<InvoterInfo>(ManagerTemplate<GuildManager>.instance.appliedPlayerDict.Values);
		// Page count rounds up; for example, 17 applicants over 8 rows gives ceil(2.125) = 3
		// pages, and no applicants gives 0.
		var pageCount = Mathf.Ceil(ApplyMemberInfoList.Count * 1f / MemberList.Count * 1f);
		PageView.SetMaxPage((int)pageCount);

		EventManager.instance.DispatchEvent(EventManager.instance, "GUILD_MEMBER_SHINE");
	}

    /// <summary>
    /// Clicking the row that is already selected does nothing; passing null clears the highlight
    /// without selecting a new row.
    /// </summary>
    private void OnApplyItemSelected(ApplyManagerItem curSelectedItem = null) {
        if (lastSelectedItem != null && lastSelectedItem == curSelectedItem) return;
        if (lastSelectedItem != null) {
            lastSelectedItem.spSelect.gameObject.SetActive(false);
        }
        if (curSelectedItem != null) {
            curSelectedItem.spSelect.gameObject.SetActive(true);
        }
        lastSelectedItem = curSelectedItem;
    }

    private void ShowMemberList() {
        // Clears any selection first, because rows are reused and would otherwise keep a highlight
        // for a different applicant.
        OnApplyItemSelected(null);
        var infoList = ApplyMemberInfoList;
        for (int i = 0; i < MemberList.Count; i++) {
            var item = MemberList[i];
            // Maps a row to a list position; on page 2, row 3 reads index (2 - 1) * 8 + 3 = 11.
            // Rows past the end of the list are hidden.
            int index = (PageView.CurPage - 1) * MemberList.Count + i;
            if (index < infoList.Count) {
                item.SetData(infoList[index]);
                item.gameObject.SetActive(true);
            } else {
                item.gameObject.SetActive(false);
            }
        }
        ItemsGrid.Reposition();
    }

    public void addCloseCallBack(Action callBack) {
        this.QuitCallBack = callBack;
    }
}
