/*
 * Asks whether to refresh a daily escort again; _FunPanel sets the prompt for the common ("1") or
 * info ("2") escort. Yes either sends a refresh notification for the opened common escort or opens
 * a three-second collecting panel for the info escort. No runs the escort guide and clears the
 * try-again flag, and both buttons close the panel.
 */
using UnityEngine;
using PrireLin.Managers;


public class RefreshDailyEscortPanel:Panel {
	PureMVC.Patterns.Facade facade { get { return PureMVC.Patterns.Facade.Instance; } }
	public UIButton btnNo;

	public UIButton btnYes;

	public UILabel tips1;

	public UILabel tips2;

	bool isEscortCommon = true;

	public override void _FunPanel(string funType)
	{
		// Text and mode are set only while the panel is active. isEscortCommon is reset on each
		// call, and any type other than 1 or 2 keeps common mode and leaves tips1 unchanged.
		if (gameObject.activeInHierarchy) {
			isEscortCommon = true;
			int type = int.Parse(funType);
			if (type == 1) {
				tips1.text = OTManager.Get("dailyEscortCommonNotMaxQuality");
			} else if (type == 2) {
				tips1.text = OTManager.Get("dailyEscortInfoNotMaxQuality", ItemManager.instance.GetColorDesc(EscortManager.instance.CurDailyEscortInfoQualiyt));
				isEscortCommon = false; 
			}

			tips2.text = OTManager.Get("isTryAgain");
		}
	}

	void Start()
	{
		btnNo.GetComponent<UIEventListener>().onClick = ClickNo;
		btnYes.GetComponent<UIEventListener>().onClick = ClickYes;
	}

	private void ClickNo(GameObject go)
	{
		EscortManager.instance.DailyEscortGuide(isEscortCommon);
		UIManager.instance.CloseUIPanel("UI/Prefab/DailyActivity/DailyEscort/RefreshDailyEscortPanel", true);

		EscortManager.instance.shouldShowTryAgainPanel = false; 
	}

	private void ClickYes(GameObject go)
	{
		if (isEscortCommon) {
			if (EscortManager.instance.OpendDailyEscort_common != null) {
				facade.SendNotification (EscortCommand.NAME, EscortManager.instance.OpendDailyEscort_common.id, "REFRESH_ESCORT");
			}
		} else {
			short id = 0;
			if (EscortManager.instance.OpendDailyEscort_info != null) {
				id = EscortManager.instance.OpendDailyEscort_info.id;
			}
			GameObject go1 = UIManager.instance.ShowUIPanel("UI/Prefab/Dungeons/CrossChestPanel", true);
			// The collecting panel is moved under the player view's parent, at the player's local
			// position.
			go1.gameObject.transform.parent = PlayerManager.instance.playerView.transform.parent;
			go1.gameObject.transform.localPosition = PlayerManager.instance.playerView.transform.localPosition;
			go1.GetComponent<CollectingStateView>().StartCountTime2(TimeManager.instance.CurServerTimeSec () + 3, OTManager.Get("dailyEscortInfoingIndex0"), id);
		}
		UIManager.instance.CloseUIPanel("UI/Prefab/DailyActivity/DailyEscort/RefreshDailyEscortPanel", true);
	}
}
