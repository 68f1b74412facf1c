/*
 * Handles notifications sent under NewVitalityCommand.NAME and chooses the action by notification
 * Type. VITALITY_PANEL sends a liveness data request and VITALITY_REWARD sends a reward request,
 * both through the registered NewVitalityProxy.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

public class NewVitalityCommand : SimpleCommand
{
	public static new string NAME = "NewVitalityCommand";

	public override void Execute(INotification notification)
	{
		NewVitalityProxy proxy = Facade.RetrieveProxy(NewVitalityProxy.NAME) as NewVitalityProxy;

		switch (notification.Type)
		{
			case NewVitalityNotes.VITALITY_PANEL:
				proxy.openvitality((PlayerLivenessDataReq)notification.Body);
				break;
			case NewVitalityNotes.VITALITY_REWARD:
				proxy.VitalityReward((PlayerLivenessRewardReq)notification.Body);
				break;
			default:
				break;
		}
	}
}
