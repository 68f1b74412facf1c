/*
 * Plays one side of a scripted turn-based fight. StartFightAction takes a ready-made action queue
 * and a time budget. Update then walks the character into place if its career needs it, waits for
 * the controller to be idle, and fires the queued actions one at a time, each after an equal share
 * of the budget. Firing an action sets the controller to ATTACK and queues two tick effects
 * against targetPlayerView, plus the skill sound. Reset stops the loop and empties the queue, so
 * StartFightAction must run again before anything plays.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin;
using Config;

/// <summary>
/// 回合战斗控制
/// </summary>
public class TurnBasedFightControl : MonoBehaviour {
    /// <summary>
    /// 移动类型
    /// </summary>
    public enum MoveType
    {
        none = 0,
        /// <summary>
        /// Each value is a signed step target for MoveToPosition. The sign gives the direction the
        /// step counter runs and the size gives the step count, so Left takes 65 steps and
        /// LeftToMiddle takes 30.
        /// </summary>
        Left = -65,
        Right = 65,
        LeftToMiddle = -30,
        RightToMiddle = 30
    };
    /// <summary>
    /// 职业动作控制器
    /// </summary>
    public TurnBasedAniController AniContrl;
    /// <summary>
    /// 职业视图控制器
    /// </summary>
    public TurnBasedPlayerView PlayerView;
    ///目标视图控制器
    public TurnBasedPlayerView targetPlayerView;
    /// <summary>
    /// 移动类型
    /// </summary>
    public MoveType MovePositionType;
    /// <summary>
    /// 战斗行为队列
    /// </summary>
    List<TurnBaseFightAction> FightActionList;
    /// <summary>
    /// 当前的行为
    /// </summary>
    TurnBaseFightAction CurFightAction;
    /// <summary>
    /// 是否已经到达了指定位置
    /// </summary>
    bool IsArrivePosition;
    /// <summary>
    /// 是否需要移动
    /// </summary>
    bool NeededMove;
    /// <summary>
    /// 是否已经开始战斗
    /// </summary>
    bool IsStarted;
    /// <summary>
    /// 单位帧步数
    /// </summary>
    int CurStepCount;
    /// <summary>
    /// 目标职业
    /// </summary>
    int FightTargetCareer;
    /// <summary>
    /// 每帧所消耗的时间
    /// </summary>
    float perFrameTime;

    /// <summary>
    /// Seconds allowed for each queued action: the time budget divided by the queue length.
    /// </summary>
    float actionPlayTime;
    /// <summary>
    /// 当前已经等待的时间
    /// </summary>
    public int curWaitTime;

    /// <summary>
    /// Counts idle frames; it goes back to 0 only when an action fires.
    /// </summary>
    public int curIdelTime;
    /// <summary>
    /// 新一轮动作开始的时间
    /// </summary>
    public long newWaitTime;

	// Use this for initialization
	void Start () {
        // Each walking frame moves 1/targetFrameRate units; at 30 fps, for example, a 65-step walk
        // covers about 2.17 units.
        perFrameTime = 1.0f / Application.targetFrameRate;
	}

    /// <summary>
    /// 开启一个战斗行为
    /// </summary>
    public void StartFightAction(List<TurnBaseFightAction> actionList, int targetCareer, float currentFightTime)
    {
        CurStepCount = 0;
        FightActionList = actionList;
        FightTargetCareer = targetCareer;
        InitMoveState();
        IsStarted = true;
        // Example: a 4-second budget with 8 actions gives 0.5 s, so actions fire at least 500 ms
        // of server time apart.
        actionPlayTime = currentFightTime / actionList.Count;
        // The first action's wait is measured from this moment.
        newWaitTime = ManagerTemplate<TimeManager>.instance.CurServerTime();
    }

    /// <summary>
    /// 初始化移动状态
    /// </summary>
    void InitMoveState()
    {
        if (PlayerView.playerInfo.career == ConfigGroup.CAREER_WARRIOR)
        {
            // Only warriors walk. A warrior facing a warrior meets it in the middle (30 steps);
            // otherwise it walks 65 steps toward the opponent. The local player, whose id matches
            // PlayerManager.me, moves right and the other side moves left.
            NeededMove = true;
            if (FightTargetCareer == ConfigGroup.CAREER_WARRIOR)
            {
                if (PlayerView.playerInfo.id == PlayerManager.me.id)
                {
                    MovePositionType = MoveType.LeftToMiddle;
                }
                else
                {
                    MovePositionType = MoveType.RightToMiddle;
                }
            }
            else
            {
                if (PlayerView.playerInfo.id == PlayerManager.me.id)
                {
                    MovePositionType = MoveType.Right;
                }
                else
                {
                    MovePositionType = MoveType.Left;
                }
            }
        }
        else if (PlayerView.playerInfo.career == ConfigGroup.CAREER_MAGE)
        {
            NeededMove = false;
            MovePositionType = MoveType.none;
        }
        else if (PlayerView.playerInfo.career == ConfigGroup.CAREER_TAOIST)
        {
            NeededMove = false;
            MovePositionType = MoveType.none;
        }
        else
        {
            NeededMove = false;
            MovePositionType = MoveType.none;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!IsStarted) return;//还没开始战斗
        if (FightActionList == null || FightActionList.Count == 0) return;//没有动作
        // Actions start only once no walk is needed or the walk has finished; until then each
        // frame moves the character one step.
        if ((NeededMove && IsArrivePosition) || NeededMove == false)
        {
            if (AniContrl.IsIdel() == true)
            {
                // Because of the post-increment, the test first passes on the fifth idle call
                // since the last action fired.
                if(curIdelTime++ > 3)
                {
                    // An action is first loaded into CurFightAction in the else branch. It fires
                    // on a later frame, once actionPlayTime × 1000 has passed on the server clock
                    // since newWaitTime, so loading and firing are always at least one frame
                    // apart.
                    if (CurFightAction != null && ManagerTemplate<TimeManager>.instance.CurServerTime() - newWaitTime >= actionPlayTime * 1000)
                    {
                        if (ZALMERIOBaseEngine.IS_DEBUG)
                        {
                            JZLog.Log("cur server time = " + ManagerTemplate<TimeManager>.instance.CurServerTime(), string.Empty);
                            JZLog.Log("pass time " + (ManagerTemplate<TimeManager>.instance.CurServerTime() - newWaitTime), string.Empty);
                            JZLog.Log("actionPlayTime time = " + (actionPlayTime) * 1000, string.Empty);
                            JZLog.Log("FightTargetCareer　＝　 " + FightTargetCareer, string.Empty);
                        }
                        newWaitTime = ManagerTemplate<TimeManager>.instance.CurServerTime();
                        curIdelTime = 0;
                        curWaitTime = 0;
                        // The head is removed before the effects run; CurFightAction still points
                        // to it until it is cleared after EffectFightAction.
                        FightActionList.RemoveAt(0);
                        EffectFightAction();
                        CurFightAction = null;
                    }
                    else
                    {
                        CurFightAction = FightActionList[0];
                    }
                }
            }
        }
        else
        {
            MoveToPosition();
        }
	}
    /// <summary>
    /// 执行战斗动作，包含物理部分
    /// </summary>
    void EffectFightAction()
    {
        AniContrl.changeActionStatus(PlayerAniConifg.actionStatus.ATTACK);
        // Both stages go on the engine's tick list with this object and the current action; the
        // second stage also gets the target view.
        ZALMERIOBaseEngine.AddTickObject(new TurnEffectStage1(gameObject, CurFightAction));
        ZALMERIOBaseEngine.AddTickObject(new TurnEffectStage2(gameObject, targetPlayerView.gameObject, CurFightAction));
        MusicManager.instance.useSkillMusic(CurFightAction.skillID);
    }

    /// <summary>
    /// 移动到指定位置
    /// </summary>
    void MoveToPosition()
    {
        if (MovePositionType == MoveType.Left)
        {
            // CurStepCount starts at 0 and counts toward the enum value. The counter's sign and
            // the screen direction are separate: LeftToMiddle, for example, counts down to -30
            // while moving right.
            if (CurStepCount > (int)MovePositionType)
            {
                AniContrl.changeActionStatus(PlayerAniConifg.actionStatus.WALK);
                CurStepCount--;
                transform.Translate(Vector3.left * perFrameTime);
            }
            else
            {
                AniContrl.changeActionStatus(PlayerAniConifg.actionStatus.IDEL);
                IsArrivePosition = true;
            }
        }
        else if (MovePositionType == MoveType.Right)
        {
            if (CurStepCount < (int)MovePositionType)
            {
                AniContrl.changeActionStatus(PlayerAniConifg.actionStatus.WALK);
                CurStepCount++;
                transform.Translate(Vector3.right * perFrameTime);
            }
            else
            {
                AniContrl.changeActionStatus(PlayerAniConifg.actionStatus.IDEL);
                IsArrivePosition = true;
            }
        }
        else if (MovePositionType == MoveType.LeftToMiddle)
        {
            if (CurStepCount > (int)MovePositionType)
            {
                AniContrl.changeActionStatus(PlayerAniConifg.actionStatus.WALK);
                CurStepCount--;
                transform.Translate(Vector3.right * perFrameTime);
            }
            else
            {
                AniContrl.changeActionStatus(PlayerAniConifg.actionStatus.IDEL);
                IsArrivePosition = true;
            }
        }
        else if (MovePositionType == MoveType.RightToMiddle)
        {
            if (CurStepCount < (int)MovePositionType)
            {
                AniContrl.changeActionStatus(PlayerAniConifg.actionStatus.WALK);
                CurStepCount++;
                transform.Translate(Vector3.left * perFrameTime);
            }
            else
            {
                AniContrl.changeActionStatus(PlayerAniConifg.actionStatus.IDEL);
                IsArrivePosition = true;
            }
        }
    }
    /// <summary>
    /// 重置战斗控制器
    /// </summary>
    public void Reset()
    {
        // NeededMove, CurFightAction, curIdelTime and newWaitTime are kept as they are;
        // StartFightAction recalculates the move state and the wait time.
        IsStarted = false;
        IsArrivePosition = false;
        CurStepCount = 0;
        // This is the list passed to StartFightAction, so the caller's list is emptied too.
        if(FightActionList != null)FightActionList.Clear();
        FightActionList = null;
        // Goes through changeActionStatus, so a controller in DIE stays in DIE.
        AniContrl.changeActionStatus(PlayerAniConifg.actionStatus.IDEL);
    }
}
