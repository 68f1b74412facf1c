/*
 * Tracks a player's facing among eight directions and its current action, turning x/y input into a
 * facing and requested actions into stored statuses. Init must run first, because the other
 * methods read the PlayerVO and PlayerView components it fetches. When the local player's facing
 * or action changes, an event is sent through EventManager, and action changes also start or stop
 * the walking sounds. While attacking, direction input is ignored and most action requests are
 * refused.
 */
using UnityEngine;
using System;
using SimpleAI;
using PrireLin.Managers;
public class PlayerAnimationContoller:MonoBehaviour
{
	const string walkMusicName="walk";

	PlayerAniConifg.directionStatus _directionStatus;
	PlayerAniConifg.actionStatus _actionStatus;
	PlayerAniConifg.actionStatus _lastActionStatus;
	public PlayerAniConifg.directionStatus directionStatus {
		get {
			return this._directionStatus;
		}
	}

	public PlayerAniConifg.actionStatus actionStatus {
		get {
			return this._actionStatus;
		}
	}

	public float senser; //灵敏度

	public long currentSkillId;  //当前技能id
	PlayerVO playerVo;
	PlayerView playerView;

	PlayerAniConifg.directionStatus lastSpecialDisection;
	public PlayerAniConifg.directionStatus LastSpecialDisection
	{
		get
		{
			return lastSpecialDisection;
		}
		set
		{
			lastSpecialDisection = value;
		}
	}
	
	/// <summary>
	/// Caches the sibling components and resets to idle; the starting facing comes from InitDIR and
	/// passes through the range check below.
	/// </summary>
	public void Init()
	{
		playerVo = this.gameObject.GetComponent<PlayerVO>();
		playerView = this.gameObject.GetComponent<PlayerView>();
		
		_actionStatus=PlayerAniConifg.actionStatus.IDEL;
		changeDirectionStatus(playerVo.InitDIR);
		
	}
	
	/// <summary>
	/// Values outside 1..8, including 0 and negatives, fall back to 5 before the cast.
	/// </summary>
	public void changeDirectionStatus(int direction)
	{
		if(direction <= 0 || direction > 8) {
			direction=5;
		}
		_directionStatus=(PlayerAniConifg.directionStatus)direction;
	}

	/// <summary>
	/// Tangents of 22.5 and 67.5 degrees split each 90-degree quadrant into three sectors.
	/// </summary>
	float Tan22 = 0.4142f;
	float Tan67 = 2.4142f;
	float Tan30 = Mathf.Sqrt(3)/3;
	float Tan60 = Mathf.Sqrt(3);
	/// <summary>
	/// Picks the quadrant and passes its base direction to calcDirection. For NORTH and SOUTH the
	/// arguments are swapped, so the ratio is measured from the vertical axis. An input of (0,0)
	/// matches no branch and leaves the facing unchanged.
	/// </summary>
	public void changeDirectionStatus(float x, float y)
	{
		if(playerVo.buffVO.HasDisableSkillBuff()) {
			return;	
		}
		if(isAttackAction) {
			return;
		}

		if(y > 0 && x >= 0) {
			calcDirection(y, x, PlayerAniConifg.directionStatus.NORTH);
		} else if(y <= 0 && x > 0) {
			calcDirection(x, y, PlayerAniConifg.directionStatus.EAST);
		} else if(y < 0 && x <= 0) {
			calcDirection(y, x, PlayerAniConifg.directionStatus.SOUTH);
		} else if(y >= 0 && x < 0) {
			calcDirection(x, y, PlayerAniConifg.directionStatus.WEST);
		}
	}

	/// <summary>
	/// Adds 0, 1 or 2 to the base direction according to how far the input leans away from it. For
	/// example, input (1,1) gives tan 1, which lies between the thresholds, so the result is
	/// NORTH+1.
	/// </summary>
	private void calcDirection(float x, float y, PlayerAniConifg.directionStatus directionStatus) 
	{
		PlayerAniConifg.directionStatus result = directionStatus;
		if(x == 0 || y == 0) {
			result = directionStatus;	
		} else {
			float tan = (float)(System.Math.Abs(y / x));
			if(tan < this.Tan22) {  //Tan22=0.4142	
				result = directionStatus;
			} else if( tan > this.Tan22 && tan < this.Tan67) { 
				result = directionStatus + 1;
			} else if( tan > this.Tan67) {
				result = directionStatus + 2;
			}
		}
		// Results above 8 wrap back into 1..8, so 9 becomes 1 and 10 becomes 2, while 8 itself
		// stays 8.
		int t = 0;
		if((int)result > 8) {
			t = ((int)result) % 8;
		} else  {
			t = (int)result;
		}
		// The previous facing is kept so the event fires only on a real change, and only for the
		// local player.
		PlayerAniConifg.directionStatus lastDircetionStatus = this._directionStatus;
		this._directionStatus=(PlayerAniConifg.directionStatus)t;
		if(playerVo != null && this._directionStatus != lastDircetionStatus && ManagerTemplate<PlayerManager>.instance.isMe(playerVo)) {
			EventManager.instance.DispatchEvent(EventManager.instance, "HERO_DIRECTION_CHANGE", new object[]{_actionStatus});
		}
	}

	/// <summary>
	/// The skill id is recorded even when the request is then rejected.
	/// </summary>
	public void changeActionStatus(  PlayerAniConifg.actionStatus action, long skillId)
	{
		currentSkillId = skillId;//当前技能
		// Once dead, any requested status is stored as it is, with no event and no sound.
		if(actionStatus == PlayerAniConifg.actionStatus.DIE) {
			this._actionStatus = action;
			return;
		}
		
		// An attack can only be ended by IDEL or DIE; other requests are dropped.
		if(isAttackAction && action != PlayerAniConifg.actionStatus.IDEL && action != PlayerAniConifg.actionStatus.DIE) {
			return ;
		}
		if(actionStatus != action)
		{
			this._actionStatus=action;
			if(playerVo != null && playerVo.type == PlayerData.PlayerType.Player) {
				// While riding, idle and walk are stored as their riding variants, so the event
				// reports RIDEIDEL or RIDEWALK.
				if(playerView != null && playerView.isRiding()) {
					if(action == PlayerAniConifg.actionStatus.IDEL) {
						_actionStatus = PlayerAniConifg.actionStatus.RIDEIDEL;
					} else if(action == PlayerAniConifg.actionStatus.WALK) {
						_actionStatus = PlayerAniConifg.actionStatus.RIDEWALK;
					}
				}
				
				if(ManagerTemplate<PlayerManager>.instance.isMe(playerVo)) {
					EventManager.instance.DispatchEvent(EventManager.instance, "HERO_ACTION_CHANGE", new object[]{_actionStatus});
					
					// The sound is chosen from the requested action rather than the stored status,
					// so a WALK stored as RIDEWALK still calls walkMusic.
					if(action == PlayerAniConifg.actionStatus.WALK) {
						MusicManager.instance.walkMusic();
					}  else if (action == PlayerAniConifg.actionStatus.RIDEWALK) {
						MusicManager.instance.rideWalkMusic();
					} else {
						MusicManager.instance.stopWalkMusic();
						MusicManager.instance.stopRideWalkMusic();
					}
				}
				
				
			}
		}
	}

	public void changeActionStatus(  PlayerAniConifg.actionStatus action)
	{
		changeActionStatus(action, 0);
	}

	public bool isAttackAction {
		get {
			return this._actionStatus==PlayerAniConifg.actionStatus.ATTACK;
		}
	}

	internal bool IsIdel(bool isIncludeRide)
	{
		return actionStatus == PlayerAniConifg.actionStatus.IDEL || (isIncludeRide && actionStatus == PlayerAniConifg.actionStatus.RIDEIDEL);
	}

	internal bool IsWalking(bool isIncludeRide)
	{
		return actionStatus == PlayerAniConifg.actionStatus.WALK || (isIncludeRide && actionStatus == PlayerAniConifg.actionStatus.RIDEWALK);
	}

	internal bool IsUpDirection()
	{
		return directionStatus == PlayerAniConifg.directionStatus.SOUTHEAST || 
			directionStatus == PlayerAniConifg.directionStatus.NORTHEAST;
	}

	internal bool isNorthDirection()
	{
		return directionStatus == PlayerAniConifg.directionStatus.NORTH || 
			directionStatus == PlayerAniConifg.directionStatus.NORTHWEST || 
				directionStatus == PlayerAniConifg.directionStatus.NORTHEAST;
	}

	internal bool IsRightDirection()
	{
		return directionStatus == PlayerAniConifg.directionStatus.SOUTHEAST || 
			directionStatus == PlayerAniConifg.directionStatus.EAST || 
				directionStatus == PlayerAniConifg.directionStatus.NORTHEAST;
	}

	public Vector3 GetDirection()
	{
		return DirectorUtil.GetVector3(directionStatus);
	}
}
