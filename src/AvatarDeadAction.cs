/*
 * Handles a map avatar's death once the base delay has elapsed. The first DelayUpdate unregisters
 * the object, may nudge a dead monster along the hit direction, plays the death animation and
 * sound, and then clears every reference to the avatar as a target: the fight target, the selected
 * target and the pet's target. If the avatar data or its view is gone, it only logs an error.
 */
using System;
using PrireLin;
using UnityEngine;

public class AvatarDeadAction : DelayTickOBJ
{
	private MapAvatarData MapAvatar;

	private bool IsPlaySound;

	private Vector2 flyDirection;

	private bool IsPlayATKSound;

	private int index = 40;

	public AvatarDeadAction(float delayTime, MapAvatarData data, bool PlaySound, Vector2 direction, bool needPlayATKSound)
		: base(delayTime)
	{
		MapAvatar = data;
		IsPlaySound = PlaySound;
		IsPlayATKSound = needPlayATKSound;
		flyDirection = direction;
	}

	public override void DelayUpdate()
	{
		// Unregistering first makes the handling run once, because DelayTickOBJ calls DelayUpdate
		// on every tick after the delay.
		ZALMERIOBaseEngine.RemoveTickObject(this);
		if (MapAvatar != null && MapAvatar.AvatarView != null)
		{
			if (MapAvatar.PlayerVO.type == PlayerData.PlayerType.Monster && flyDirection != Vector2.zero)
			{
				// The push is 0.2 of the direction, so direction (1, 0) moves the view 0.2 units
				// along x.
				Vector3 vector = MapAvatar.AvatarView.transform.position + new Vector3(flyDirection.x, flyDirection.y, 0f) * 0.2f;
				// Range(0, 100) returns 0 to 99, so only 81 to 99 pass, about a 19% chance, and
				// only when the target node is not blocked.
				if (UnityEngine.Random.Range(0, 100) > 80 && !MapSceneManager.PathGrid.IsNodeBlocked(MapSceneManager.PathGrid.GetPathNodeIndex(vector)))
				{
					if (IsPlayATKSound)
					{
						PlayATKSound();
					}
					MapAvatar.AvatarView.MoveTo(vector, 0.3f, 0f);
				}
			}
			MapAvatar.PlayerView.PlayerDead();
			if (IsPlaySound)
			{
				PlayDeadSound();
			}
			// For the local player, auto tasks and movement are cleared instead of a target.
			if (!ManagerTemplate<PlayerManager>.instance.isMe(MapAvatar.PlayerVO))
			{
				ManagerTemplate<FightManager>.instance.cleanCurTarget(MapAvatar.AvatarView);
			}
			else
			{
				FightManager.CleanAutoTaskAndMove();
			}
			// Targets are matched by playerID, so a target object other than MapAvatar.PlayerVO
			// with the same ID is still cleared.
			long playerID = MapAvatar.PlayerVO.playerID;
			PlayerVO playerVO = ManagerTemplate<FightManager>.instance.selectedTargetVO;
			if (playerVO != null && playerVO.playerID == playerID)
			{
				ManagerTemplate<FightManager>.instance.cleanCurTarget();
			}
			PlayerVO playerVO2 = ManagerTemplate<PetManager>.instance.getMyPetTargetVo();
			if (playerVO2 != null && playerVO2.playerID == playerID)
			{
				ManagerTemplate<PetManager>.instance.cleanMyPetTarget();
			}
		}
		else
		{
			JZLog.LogError("AvatarDeadAction skip!!!!!!!!!!!!!!!!!!!!!!!!");
		}
	}

	private void PlayATKSound()
	{
	}

	private void PlayDeadSound()
	{
		if (MapAvatar.PlayerVO.type == PlayerData.PlayerType.Player && MapAvatar.PlayerVO.curHP <= 0)
		{
			MusicManager.instance.playerDieMusic(MapAvatar.PlayerVO.career);
		}
	}
}
