/*
 * Dialog that confirms removing one member. SetData fills its labels and stores the member, and OK
 * sends an APPOINT_PLAYER notification with type 1 and that member's id. Both buttons then destroy
 * the dialog object.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;

public class QuitMemberConfirmPanel : UIViewBase{
	public UILabel txtTip;
	public UILabel txtPosition;
	public UILabel txtLevel;
	public UIButton BtnOK;
	public UIButton BtnCancel;
	/// <summary>
	/// Public so that MemberView can check which member an open dialog refers to.
	/// </summary>
	public NetProtocol.MemberInfo info;

	void Awake()
	{
		Pool.GetComponent<UIEventListener>(BtnOK).onClick = OnClickOK;
		Pool.GetComponent<UIEventListener>(BtnCancel).onClick = OnClickCancel;
	}
	
	public void SetData(NetProtocol.MemberInfo data) {
		info = data;
		txtTip.text = OTManager.Get("guild_quit_member", info.name);
		// The level label appends a literal suffix to the number.
		txtLevel.text = info.level.ToString() + "级";
		txtPosition.text = OTManager.Get("guild_member_position" + info.position);
	}

	private void OnClickCancel(GameObject go) {
		// Destroys the object rather than returning it to the pool, whereas MemberView recycles
		// these dialogs through Pool.
		Destroy(this.gameObject);
	}

	private void OnClickOK(GameObject go) {
		var memberEditObj = new MemberEditObj();
        memberEditObj.type = 1;
		System.Collections.Generic.List<long> idList = new System.Collections.Generic.List<long>();
		// Sends a list containing only the stored member's id; SetData must have run first.
		idList.Add(info.id);
		memberEditObj.ids = idList;
		Facade.Instance.SendNotification(GuildCommand.NAME, memberEditObj, "APPOINT_PLAYER");

		OnClickCancel(null);
	}

}
