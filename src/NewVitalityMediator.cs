/*
 * Mediator for the vitality panel. It requests liveness data as soon as it is constructed, and
 * again on VITALITY_PANEL_REFRESH, each time by sending NewVitalityCommand.NAME with Type
 * VITALITY_PANEL and a null body. On VITALITY_SHOW_PANEL it sends SHOW_TASK_PANEL with body "1"
 * instead.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using PrireLin.Managers;
using System.Collections;

/// <summary>
/// 体力界面 mediator
/// </summary>
public class NewVitalityMediator : Mediator
{
	public static new string NAME = "NewVitalityMediator";

	public NewVitalityMediator(object DataManager)
		: base(NAME)
	{
		// This runs before the mediator itself is registered, so the command and the proxy must
		// already be registered at this point.
		this.SendNotification(NewVitalityCommand.NAME, null, NewVitalityNotes.VITALITY_PANEL);
	}

	// list of project notifications module
	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = new List<string>();

		list.Add(NewVitalityNotes.VITALITY_SHOW_PANEL);
		list.Add(NewVitalityNotes.VITALITY_PANEL_REFRESH);

		return list;
	}


	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case NewVitalityNotes.VITALITY_SHOW_PANEL:
				vitalityShowPanel();
				break;
			case NewVitalityNotes.VITALITY_PANEL_REFRESH:
				RefreshPanel();
				break;
			default:
				break;
		}
	}

	void RefreshPanel()
	{
		this.SendNotification(NewVitalityCommand.NAME, null, NewVitalityNotes.VITALITY_PANEL);
	}

	void vitalityShowPanel()
	{
		this.SendNotification("SHOW_TASK_PANEL", "1");
	}

}
