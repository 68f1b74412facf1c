/*
 * Mediator that listens only for BILLBOARD_REFRESH; on it, it looks up the billboard panel by
 * prefab path through the UI manager and calls its UpdatePaiHan. The constructor does not use its
 * data argument.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;
public class BillboardMediator : Mediator {
	
	
	public static new string NAME = "BillboardMediator";
	
	private BillboardScene _scene;
	private BillboardView _UI;
	
	public BillboardMediator( object data )
		: base( NAME )
	{
	}
	
	override public IList<string> ListNotificationInterests( )
	{
		IList<string> list = new List<string>();
		list.Add(BillboardNotes.BILLBOARD_REFRESH);
		return list;
	}
	
	override public void HandleNotification( INotification notification )
	{
		switch (notification.Name)
		{
		case BillboardNotes.BILLBOARD_REFRESH:
			RefreshPanel();
			break;
		}
	}
	
	private void RefreshPanel()
	{
		BillboardPanel panel = (BillboardPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Billboard/BillboardPanel");
		// The Unity bool test is false for a missing or destroyed panel, so the refresh is then
		// skipped.
		if (panel)
		{
			panel.UpdatePaiHan();
		}
	}
	
	override public void OnRegister()
	{
	}
	
	override public void OnRemove()
	{
		
	}
}
