/*
 * Action popup for one guild member that appoints, demotes or removes them. SetData stores the
 * member and enables buttons by comparing the viewer's position number with the target's.
 * Appointment buttons pass CheckModifled and then hand the member and edit type to a cloned
 * MemberArrangeView for confirmation. Cancel sends its request straight away, and Quit opens a
 * cloned QuitMemberConfirmPanel. Every handler that gets past its checks closes this popup
 * afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;

public class ArrangePositionView : MonoBehaviour {
	public UIButton BtnLeader;
	public UIButton BtnViceLeader;
	public UIButton BtnTeamLeader;
	public UIButton BtnCancel;
	public UIButton BtnQuit;
	public UIButton BtnClose;
	public ClonePrefab Clone_Quit;
	public ClonePrefab Clone;
	/// <summary>
	/// Member the popup acts on; SetData must set it before any button handler reads it.
	/// </summary>
	NetProtocol.MemberInfo showedInfo;

	/// <summary>
	/// Tip ids passed to TipsManager.ShowTip when a vice leader or team leader appointment is
	/// refused.
	/// </summary>
	int tipsSetViceLeader = 2094;
	int tipsSetGroupLeader = 2095;

	void Awake() {
		Pool.GetComponent<UIEventListener>(BtnQuit).onClick = OnClickQuit;
		Pool.GetComponent<UIEventListener>(BtnClose).onClick = OnClickClose;
		Pool.GetComponent<UIEventListener>(BtnLeader).onClick = OnClickLeader;
		Pool.GetComponent<UIEventListener>(BtnViceLeader).onClick = OnClickVideLeader;
		Pool.GetComponent<UIEventListener>(BtnTeamLeader).onClick = OnClickTeamLeader;
		Pool.GetComponent<UIEventListener>(BtnCancel).onClick = OnClickCancel;
	}

	private void OnClickCancel(GameObject go) {
		// Checked against position 0, so this fails with a same-position tip when the target's
		// position is already 0; otherwise it sends type 6 directly, without a confirmation view.
		if (CheckModifled(0) == false) { return;}
		var memberEditObj = new MemberEditObj();
		List<long> idList = new List<long>();
		idList.Add(showedInfo.id);
		memberEditObj.type = 6;
		memberEditObj.ids = idList;
		Facade.Instance.SendNotification(GuildCommand.NAME, memberEditObj, "APPOINT_PLAYER");

		OnClickClose(null);
	}

	/// <summary>
	/// Returns false and shows a tip at the first failing rule. The viewer's position number must
	/// be lower than the target's. The requested position must differ from the target's current
	/// one. No vice leader may already be counted when a vice leader is requested, and no more than
	/// three team leaders may be counted when a team leader is requested.
	/// </summary>
	bool CheckModifled(int position) {
		if (ManagerTemplate<GuildManager>.instance.memberInfo.position >= showedInfo.position) {
			TipsManager.ShowOTTip("guild_limit_position");
			return false;
		}
		if (position == showedInfo.position) {
			// The tip names the repeated position through the "guild_member_position" text key,
			// with the position number appended.
			TipsManager.ShowOTTip("guild_same_position", new string[]{OTManager.Get(("guild_member_position" + position))});
			return false;
		}
		if (ManagerTemplate<GuildManager>.instance.viceLeaderCount > 0 && position == (int)GUILDPOSITION.VICELEADER) {
			TipsManager.ShowTip(tipsSetViceLeader);
			return false;
		}
		if (ManagerTemplate<GuildManager>.instance.goupLeaderCount > 3 && position == (int)GUILDPOSITION.TEAM_LEADER) {
			TipsManager.ShowTip(tipsSetGroupLeader);
			return false;
		}
		return true;
	}

	private void OnClickClose(GameObject go) {
		gameObject.SetActive(false);
	}
	
	public void SetData(NetProtocol.MemberInfo info) {
		showedInfo = info;
		BtnLeader.isEnabled = ManagerTemplate<GuildManager>.instance.IsGuildLeader();
		BtnViceLeader.isEnabled = ManagerTemplate<GuildManager>.instance.memberInfo.position < (int)GUILDPOSITION.VICELEADER;
		BtnTeamLeader.isEnabled = ManagerTemplate<GuildManager>.instance.memberInfo.position < (int)GUILDPOSITION.TEAM_LEADER;
		// Removal is enabled only when the target's position number is greater than the viewer's.
		BtnQuit.isEnabled = info.position > ManagerTemplate<GuildManager>.instance.memberInfo.position;
		BtnCancel.isEnabled = !(info.position == 4);
	}

	private void OnClickTeamLeader(GameObject go) {
		if (CheckModifled((int)GUILDPOSITION.TEAM_LEADER) == false) { return;}
		OnClickComfirm(MemberEditObj.editType.appointTeamLeader);
	}

	private void OnClickVideLeader(GameObject go) {
		if (CheckModifled((int)GUILDPOSITION.VICELEADER) == false) { return;}
		OnClickComfirm(MemberEditObj.editType.appointViceLeader);
	}

	private void OnClickLeader(GameObject go) {
		if (CheckModifled((int)GUILDPOSITION.LEADER) == false) { return;}
		OnClickComfirm(MemberEditObj.editType.appointLeader);
	}

	private void OnClickQuit(GameObject go) {
		if (ManagerTemplate<GuildManager>.instance.CanQuitMember() == false) {
			TipsManager.ShowOTTip("guild_limit_position");
			return;
		}
		// Refuses when no member is stored or when the stored member is the local player; the
		// popup still closes in both cases.
		if (showedInfo != null && showedInfo.id != PlayerManager.me.id) {
			Clone_Quit.SetActive(true);
			Clone_Quit.instance.GetComponent<QuitMemberConfirmPanel>().SetData(showedInfo);
		} else {
			TipsManager.ShowOTTip("no_member_selected");
		}

		OnClickClose(null);
	}

	private void OnClickComfirm(MemberEditObj.editType type) {
		Clone.SetActive(true);
		// Passes the chosen edit type so that MemberArrangeView can build and send the request
		// after confirmation.
		Clone.instance.GetComponent<MemberArrangeView>().SetData(showedInfo, type);

		OnClickClose(null);
	}

}
