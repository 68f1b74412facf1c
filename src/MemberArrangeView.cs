/*
 * Confirmation dialog for appointing a member to a position. SetData stores the member and edit
 * type and fills the name, level, career and tip labels. OK sends an APPOINT_PLAYER notification
 * that carries the edit type as its type byte and the member's id, then returns the dialog to the
 * pool; Cancel only returns it to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;

public class MemberArrangeView : UIViewBase {
	public UIButton BtnClose;
	public UIButton BtnOK;
	public UIButton BtnCancel;
	public UILabel txtName;
	public UILabel txtLV;
	public UILabel txtCareer;
	public UILabel txtTip;
	public UILabel txtLeaderTip;
	/// <summary>
	/// Set by SetData; OnClickOK reads its id, so SetData must run before OK is pressed.
	/// </summary>
	public NetProtocol.MemberInfo lastInfo;
	MemberEditObj.editType toType;
	public ClonePrefab nClone;

	void Awake() {
		Pool.GetComponent<UIEventListener>(BtnCancel).onClick = OnClickCancel;
		Pool.GetComponent<UIEventListener>(BtnOK).onClick = OnClickOK;
	}

	public void SetData(NetProtocol.MemberInfo info, MemberEditObj.editType type) {
		//get a MemberInfo and set data
		toType = type;
		lastInfo = info;
		var position = GetPositionType(type);
		txtName.text = info.name;
		txtLV.text = info.level.ToString();
		txtCareer.text = OTManager.Get("career" + info.career);
		// The extra leader tip shows only for appointLeader.
		txtLeaderTip.active = type == MemberEditObj.editType.appointLeader;
		txtTip.text = OTManager.Get("guild_appoint_tip",OTManager.Get("guild_member_position" + position));
	}

	/// <summary>
	/// Maps an edit type to its GUILDPOSITION value for the tip text; any other type yields 0.
	/// </summary>
	private int GetPositionType(MemberEditObj.editType type){
		var position = 0;
		if(type == MemberEditObj.editType.appointLeader){
			position = (int)GUILDPOSITION.LEADER;
		}else if(type == MemberEditObj.editType.appointViceLeader){
			position = (int)GUILDPOSITION.VICELEADER;
		}else if(type == MemberEditObj.editType.appointTeamLeader){
			position = (int)GUILDPOSITION.TEAM_LEADER;
		}
		return position;
	}

	private void OnClickClose() {
		Pool.Recycle(this.gameObject, false);
	}

	private void OnClickOK(GameObject go) {
		var memberEditObj = new MemberEditObj();
		List<long> idList = new List<long>();
		idList.Add(lastInfo.id);
		// The edit type's enum value is cast straight to the request's type byte.
		memberEditObj.type = (byte)toType;
		memberEditObj.ids = idList;
		Facade.Instance.SendNotification(GuildCommand.NAME, memberEditObj, "APPOINT_PLAYER");
		OnClickClose();
	}

	private void OnClickCancel(GameObject go) {
		OnClickClose();
	}
}
