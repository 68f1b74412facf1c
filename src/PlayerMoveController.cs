/*
 * Walks a character between path grid cells in fixed per-frame steps. MoveToGrid jumps straight to
 * far targets, starts a walk or queues the target. Update calls Move each frame while a target is
 * set and the character can move. Move computes a velocity and a step count once per target
 * through GetPlayerSpeed or GetMonsterSpeed, then steps until the count is used up.
 * SetFinalPositionState then snaps to the cell center, switches to idle, and takes the next queued
 * target or disables the component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMoveController : MonoBehaviour
{
    #region 属性

    /// <summary>
    /// Vector2.zero means there is no target, so grid cell (0, 0) cannot be walked to.
    /// </summary>
    private Vector2 CurToPositonGrid = Vector2.zero;

    /// <summary>
    /// Compared with CurToPositonGrid in Move to detect a new target.
    /// </summary>
    private Vector2 lastToGridPos = Vector2.zero;
    
    private Vector3 lastLocalPosition = Vector3.zero;
    private Vector3 lastPosition = Vector3.zero;

    private PlayerVO playerData = null;
    private PlayerView playerView = null;
    private Vector2 _lastUpdatePosition;
    PlayerAnimationContoller aniContorl = null;

    Transform playerTransform = null;

    /// <summary>
    /// Targets waiting behind the current one, taken in arrival order by SetFinalPositionState.
    /// </summary>
    private Queue<Vector2> toPositionQueue = new Queue<Vector2>();

    private static Dictionary<PlayerAniConifg.directionStatus, Vector3> SpeedDict = new Dictionary<PlayerAniConifg.directionStatus, Vector3>();

    #endregion

    #region 出场方法

    /// <summary>
    /// 当前帧移动一步
    /// </summary>
    private Vector3 nextPos = Vector3.zero;

    /// <summary>
    /// 速度方向和角色移动的固定速度
    /// </summary>
    private Vector3 curSpeed = Vector3.zero;

    /// <summary>
    /// 速度方向和角色移动的固定速度
    /// </summary>
    private float speedLen = 0;

    #endregion

    #region 生命周期

    void Start()
    {
        playerData = base.GetComponent<PlayerVO>();
        playerView = base.GetComponent<PlayerView>();

        playerTransform = base.GetComponent<Transform>();

        aniContorl = gameObject.GetComponent<PlayerAnimationContoller>();
    }

    void Update()
    {
        //接收到停止的move方法
        if (CurToPositonGrid == Vector2.zero)
        {
            return;
        }

        if (playerView == null)
        {
            return;
        }

        // An unavailable view drops the current target without snapping or clearing the queue.
        if (playerView.IsAvaliable() == false)
        {
            CurToPositonGrid = Vector2.zero;
            return;
        }

        // A dead character cancels its whole walk, including the queue.
        if (playerData.isDead())
        {
            CancelCurMove();
            return;
        }

        //接受到当前当前帧要执行的动作
        Move();

    }

    #region 按照格子像素点移动

    int lastIndex = 0;

    //步数
    int stepCount = 0;

    void Move()
    {
        if(lastToGridPos != CurToPositonGrid)
        {
            // For a new target, the speed is computed and the first step is taken in this same
            // frame.
            lastToGridPos = CurToPositonGrid;
            lastIndex = 0;

            if(playerData.type == PlayerData.PlayerType.Player)
            {
               GetPlayerSpeed();
            }
            else
            {
               GetMonsterSpeed();
            }
            if (curSpeed != Vector3.zero)
            {
                lastIndex++;
                playerTransform.position += curSpeed;

                //动画切换
                aniContorl.changeActionStatus(PlayerAniConifg.actionStatus.WALK);
                // The grid cell is refreshed from the world position only on this first step.
                playerData.curGridPos = MapSceneManager.PathGrid.GetNode(playerTransform.position);
            }

        }
        else
        {
            // With zero speed there is nothing to step, so the target is finalized.
            if (curSpeed == Vector3.zero)
            {
                lastIndex = 0;
                SetFinalPositionState();
                return;
            }
            // A total of stepCount + 1 steps are taken: 100 units at Speed 24 give a stepCount of
            // 4, then five steps of 24 (120 units), then the snap to the cell center.
            if (lastIndex > stepCount) //已到右终点，不再走了
            {
                lastIndex = 0;
                curSpeed = Vector3.zero;
                SetFinalPositionState();
            }
            else
            {
                lastIndex++;
                //动画切换
                aniContorl.changeActionStatus(PlayerAniConifg.actionStatus.WALK);
                // Steps are per frame and are not scaled by Time.deltaTime.
                playerTransform.position += curSpeed;
            }
        }
    }

    /// <summary>
    /// 差量速度
    /// </summary>
    int deltSpeed
    {
        get
        {
            if (playerData.type == PlayerData.PlayerType.Monster)
            {
                return 30;
            }
            else
            {
                return 24;
            }
        }
    }

    /// <summary>
    /// 怪物的速度
    /// </summary>
    void GetMonsterSpeed()
    {
        // The character has arrived when the grid positions match within 0.001.
        if ((playerData.curGridPos - CurToPositonGrid).magnitude < 0.001f) //已经到达终点
        {
            SetFinalPositionState();
        }
        else
        {
            Vector3 tempTar = MapSceneManager.PathGrid.GetCellCenter((int)CurToPositonGrid.x, (int)CurToPositonGrid.y);
            // z is flattened to 0 on both points, so depth does not affect the direction or the
            // step count.
            tempTar = new Vector3(tempTar.x, tempTar.y, 0);
            // 怪物与当前位置的距离
            Vector3 myPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, 0);
            Vector3 distanceVec = tempTar - myPosition;
            // This uses integer truncation; see the step example in Move.
            stepCount = (int)(distanceVec.magnitude / playerData.Speed);
            //设置当前怪物的方向
            aniContorl.changeDirectionStatus(distanceVec.x, distanceVec.y);
            aniContorl.changeActionStatus(PlayerAniConifg.actionStatus.WALK);
            curSpeed = distanceVec.normalized * playerData.Speed;
        }
    }

    /// <summary>
    /// 玩家的速度
    /// </summary>
    void GetPlayerSpeed()
    {
        // Performs the same calculation as GetMonsterSpeed, for player characters.
        Vector2 distance = playerData.curGridPos - CurToPositonGrid;
        float count = Mathf.Max(Mathf.Abs(distance.x), Mathf.Abs(distance.y));
        if ((distance).magnitude < 0.001f) //已经到达终点
        {
            SetFinalPositionState();
        }
        else
        {
            Vector3 tempTar = MapSceneManager.PathGrid.GetCellCenter((int)CurToPositonGrid.x, (int)CurToPositonGrid.y);
            tempTar = new Vector3(tempTar.x, tempTar.y, 0);
            // 玩家与当前位置的距离
            Vector3 myPosition = new Vector3(playerTransform.position.x, playerTransform.position.y, 0);
            Vector3 distanceVec = tempTar - myPosition;
            stepCount = (int)(distanceVec.magnitude / playerData.Speed);
            //设置当前玩家的方向
            aniContorl.changeDirectionStatus(distanceVec.x, distanceVec.y);
            aniContorl.changeActionStatus(PlayerAniConifg.actionStatus.WALK);
            curSpeed = distanceVec.normalized * playerData.Speed;
        }
    }

   

    #endregion

    /// <summary>
    /// 强制修正
    /// </summary>
    public void SetFinalPositionState()
    {
        // Clearing the speed here ends the walk even if the block below throws.
        stepCount = 0;
        curSpeed = Vector2.zero;

        //自己相关
        try
        {
            if (playerData != null)
            {
                playerData.curGridPos = CurToPositonGrid;

                Vector3 tempTar = Vector3.zero;
                // There is no snap when there is no target.
                if (MapSceneManager.PathGrid != null && CurToPositonGrid != Vector2.zero)
                {
                    // The character is snapped to the cell center here.
                    tempTar = MapSceneManager.PathGrid.GetCellCenter((int)CurToPositonGrid.x, (int)CurToPositonGrid.y);
                    playerTransform.position = new Vector3(tempTar.x, tempTar.y, playerTransform.position.z);
                }

                // Dead characters keep their current animation instead of switching to idle.
                if (aniContorl != null && playerData.isDead() == false)
                {
                    aniContorl.changeActionStatus(PlayerAniConifg.actionStatus.IDEL);
                }
                // Players then face their synced direction.
                if (playerData.type == PlayerData.PlayerType.Player && aniContorl != null)
                {
                    aniContorl.changeDirectionStatus(playerData.synDirection);
                }
            }
        }
        catch (System.Exception)
        {

        }
        // Exceptions above are swallowed, so the queue still advances here. With an empty queue,
        // the component switches off until MoveToGrid enables it again.
        if (toPositionQueue.Count == 0)
        {
            CurToPositonGrid = Vector2.zero;
            this.enabled = false;
        }
        else
        {
            CurToPositonGrid = toPositionQueue.Dequeue();
        }
    }

    #endregion

    #region 出场方法

    public void CancelCurMove()
    {
        if (aniContorl != null && aniContorl.actionStatus == PlayerAniConifg.actionStatus.WALK)
            aniContorl.changeActionStatus(PlayerAniConifg.actionStatus.IDEL);
        toPositionQueue.Clear();
        CurToPositonGrid = Vector2.zero;
        // Resetting this makes Move treat the next target as new, even if it is the same cell.
        lastToGridPos = Vector2.zero;

        curSpeed = Vector3.zero;
    }

    public void MoveToGrid(Vector2 toGridPos)
    {
        // Calls made before Start has found PlayerVO are ignored.
        if (this.playerData == null)
        {

            return;
        }

        if (enabled == false)
        {
            enabled = true;
        }
        // A jump of more than 4 cells on either axis skips walking. For example, going from (10,
        // 10) to (15, 10) snaps the character at once and clears the queue, and with nothing
        // queued the component disables itself.
        Vector2 curPos = playerData.curGridPos;
        //移动同步过程经历传送、跳跃时取消原来移动队列，并立即传送
        if (Mathf.Abs(curPos.x - toGridPos.x) > 4
            || Mathf.Abs(playerData.curGridPos.y - toGridPos.y) > 4)
        {
            CurToPositonGrid = toGridPos;
            toPositionQueue.Clear();
            SetFinalPositionState();
            return;
        }

        // When no walk is in progress, the new target becomes the current one; otherwise it is
        // queued behind the remaining path.
        if (toPositionQueue.Count == 0 && CurToPositonGrid == Vector2.zero)
        {
            CurToPositonGrid = toGridPos;
        }
        else
        {
            toPositionQueue.Enqueue(toGridPos);
        }
    }

    #endregion
}
