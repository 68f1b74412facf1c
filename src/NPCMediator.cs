using UnityEngine;
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;

public class NPCMediator : Mediator {

	public static string NAME = "NPCMediator";
	private NPCScene _scene;
	public NPCMediator(object data)
		: base(NPCMediator.NAME)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> notes = new List<string>();
		
		notes.Add("NPC_PUSH_BT");

		return notes;
	}
	
	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		case "NPC_PUSH_BT":
			// The body must be a boxed int event id, or the cast throws.
			OnPushBT((int)notification.Body);
			break;
		default:
			break;
		}
	}
	
	public override void OnRegister()
	{
	}
	
	public override void OnRemove()
	{
	}

	#region 嘔諒ち簡

	/// <summary>
	/// Does nothing when the NPC panel is not loaded. The NPC's function of that id (none for a
	/// quest button) goes along, so the panel it opens gets the function's extra data.
	/// </summary>
	private void OnPushBT(int eventID)
	{
		NpcPanel panel = (NpcPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Npc/NpcPanel");
		if (panel != null)
		{
			panel.PushBT(eventID, NpcManager.instance.getNpcTemplate().npcFunction.Find(e => e.functionId == eventID));
		}
	}
	#endregion

}
