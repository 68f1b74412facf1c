/*
 * Command under NewbieGuideCommand.NAME that retrieves the NewbieGuideProxy and switches on
 * notification Type, with every case ending in break.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

public class NewbieGuideCommand : SimpleCommand
{
	public static new string NAME = "NewbieGuideCommand";

	public override void Execute(INotification notification)
	{
		NewbieGuideProxy proxy = Facade.RetrieveProxy(NewbieGuideProxy.NAME) as NewbieGuideProxy;
		
		switch (notification.Type)
		{
			case "":
				break;
			default:
				break;
		}
	}
}
