/*
 * Confirmation panel for leaving the guild. It shows the guild name when enabled and, on OK, sends
 * EXIT_GUILD unless the player leads a guild with more than one member, in which case it shows tip
 * 2102 instead. Both buttons close the panel through UIManager.
 */
using UnityEngine;

using PrireLin.Managers;
using PureMVC.Patterns;

public class QuitGuildView : Panel {
	public UIButton BtnClose;
	public UIButton BtnOK;
	public UILabel txtInfo;

	protected override void _Awake() {
		base._Awake();
		// Handlers are added with += here and removed with -= in _OnDestroy, so each panel
		// instance attaches them once.
		Pool.GetComponent<UIEventListener>(BtnClose).onClick += OnClickClose;
		Pool.GetComponent<UIEventListener>(BtnOK).onClick += OnClickComfirm;
	}

	protected override void _OnDestroy() {
		base._OnDestroy();
		Pool.GetComponent<UIEventListener>(BtnClose).onClick -= OnClickClose;
		Pool.GetComponent<UIEventListener>(BtnOK).onClick -= OnClickComfirm;
	}

	protected override void _OnEnable() {
		base._OnEnable();
		// Reads guildInfo.name, so the panel expects guildInfo to be set whenever it is enabled.
		txtInfo.text = OTManager.Get("quit_guild_tip", ManagerTemplate<GuildManager>.instance.guildInfo.name);
	}

	private void OnClickComfirm(GameObject go) {
		// A leader may leave only when num_cur is 1 or less; for example, num_cur 3 shows the tip
		// and sends nothing.
		if (ManagerTemplate<GuildManager>.instance.IsGuildLeader() && ManagerTemplate<GuildManager>.instance.guildInfo.num_cur > 1) {
			TipsManager.ShowTip(2102);
			return;
		}
		Facade.Instance.SendNotification(GuildCommand.NAME, null, "EXIT_GUILD");
		OnClickClose(null);
	}

	private void OnClickClose(GameObject go) {
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Guild/Page/Member/QuitGuildPanel", true);
	}
}
