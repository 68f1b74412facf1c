/*
 * Holds the action and facing state that the TurnBasedAniFollow parts read every frame; callers
 * change it only through changeDirectionStatus and changeActionStatus.
 */
using UnityEngine;

public class TurnBasedAniController : MonoBehaviour {

    public PlayerAniConifg.directionStatus StartDirection;
    public PlayerAniConifg.actionStatus PlayerAction;

    private PlayerAniConifg.directionStatus _directionStatus;
	private PlayerAniConifg.actionStatus _actionStatus;
	private PlayerAniConifg.actionStatus _lastActionStatus;

    void OnEnable()
    {
        // Re-enabling writes IDEL straight to the field, bypassing changeActionStatus, so it also
        // clears a DIE state.
        _actionStatus = PlayerAniConifg.actionStatus.IDEL;
        changeDirectionStatus((int)StartDirection);
    }

    public void changeDirectionStatus(int direction)
    {
        // A zero or negative direction falls back to enum value 5; larger values are cast without
        // a range check.
        if (direction <= 0)
        {
            direction = 5;
        }
        _directionStatus = (PlayerAniConifg.directionStatus)direction;
    }

	/// <summary>
	/// DIE can never be left, and ATTACK can only end in IDEL or DIE; TurnBasedAniFollow asks for
	/// IDEL when the BODY part's attack clip ends.
	/// </summary>
	public void changeActionStatus(PlayerAniConifg.actionStatus action)
	{
        if (actionStatus == PlayerAniConifg.actionStatus.DIE) return;//死亡状态不能改变
        if(isAttackAction && action != PlayerAniConifg.actionStatus.IDEL && action != PlayerAniConifg.actionStatus.DIE) return;//攻击时不能改成其他状态除了空闲和死亡

		if (actionStatus != action)
		{
			_actionStatus = action;
		}
	}

	public PlayerAniConifg.actionStatus actionStatus
	{
		get { return _actionStatus; }
	}

    public PlayerAniConifg.directionStatus directionStatus
    {
        get { return _directionStatus; }
    }

    public bool isAttackAction { get { return _actionStatus == PlayerAniConifg.actionStatus.ATTACK; } }

    public bool IsIdel()
    {
        return actionStatus == PlayerAniConifg.actionStatus.IDEL;
    }

	public bool IsWalking()
	{
		return actionStatus == PlayerAniConifg.actionStatus.WALK;
	}
}
