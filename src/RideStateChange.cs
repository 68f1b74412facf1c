/*
 * On the first Update, removes itself and, if the hero is neither fighting nor in auto attack, may
 * ask to ride. With no mount info but a fashion-ride response whose status is 0, it sends a
 * fashion ride request with status 1. With mount info, when not riding and auto riding is allowed,
 * it sends a mount-up request with status 1 through the PureMVC facade.
 */
using PrireLin;
using PrireLin.Interfaces;
using PrireLin.Managers;
using NetProtocol;

public class RideStateChange : ITickObject
{
	public void Update()
	{
		ZALMERIOBaseEngine.RemoveTickObject(this);
		if (!ManagerTemplate<FightManager>.instance.IsFightingState && !FightManager.ENABLE_AUTO_ATK)
		{
			// The two checks are separate ifs. The first needs MountInfo to be null, while the
			// second needs it to be set.
			if (ManagerTemplate<MountManager>.instance.MountInfo == null && ManagerTemplate<MountManager>.instance.nMountFashionRideResp != null && ManagerTemplate<MountManager>.instance.nMountFashionRideResp.status == 0)
			{
				NetProtocol.OneArmBanditMountFashionRideReq fashionRideReq = new NetProtocol.OneArmBanditMountFashionRideReq
				{
					status = 1
				};
				ProtocolManager.Send(CommandCode.ONE_ARM_BANDIT_MOUNT_FASHION_RIDE_REQ, fashionRideReq);
			}
			if (ManagerTemplate<MountManager>.instance.MountInfo != null && !ManagerTemplate<MountManager>.instance.isRiding() && ManagerTemplate<MountManager>.instance.CanAutoRiding())
			{
				NetProtocol.MountUpDownRealReq mountUpReq = new NetProtocol.MountUpDownRealReq
				{
					status = 1
				};
				// This request goes as a notification through the facade rather than through
				// ProtocolManager.Send.
				PureMVC.Patterns.Facade.Instance.SendNotification(NewRideCommand.NAME, mountUpReq, "NEW_MOUNT_UP_DOWN_REAL");
			}
		}
	}
}
