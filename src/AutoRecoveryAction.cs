/*
 * Every 72nd Update, runs the local player's auto-recovery while the player exists and is alive,
 * then checks for item pickup at the hero's grid cell if the player view is idle.
 */
using PrireLin.Interfaces;

public class AutoRecoveryAction : ITickObject
{
	private int index;

	public void Update()
	{
		// The counter resets to 0 on reaching 72, so the body runs on calls 72, 144, 216 and so
		// on.
		if (++index >= 72)
		{
			index = 0;
			if (!(PlayerManager.PlayerVO == null) && !PlayerManager.PlayerVO.isDead())
			{
				ManagerTemplate<PlayerManager>.instance.UpdateAutoRecovery();
				if (PlayerManager.PlayerView.IsIdel(true))
				{
					ManagerTemplate<MapItemManager>.instance.CheckPickItem(PlayerManager.heroVO.curGridPos);
				}
			}
		}
	}
}
