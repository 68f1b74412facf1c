/*
 * Moves a grid-based player toward a target cell and picks a strategy by the target's distance in
 * cells. A distance of 0 idles the player, and an adjacent cell gets a direct two-point steer.
 * Targets under 12 cells away first try a hand-built diagonal-then-straight path, and farther
 * targets, or a blocked short path, go to an incremental A* plan. Start must run before any move,
 * because it caches sibling components and the scene's path grid and initializes the planner. A
 * pending request lives in curPlanParams, which Update polls until the planner reports success
 * (the path is converted, smoothed and handed to steering) or failure.
 */
using System;
using System.Collections.Generic;
using SimpleAI.Navigation;
using SimpleAI.Planning;
using UnityEngine;

/// <summary>
/// A component for making "Entities" have navigation capabilities.
/// 
/// This component depends on the <see cref="SteeringAgentComponent"/> component, which will be automatically added to the
/// Entity when this component is added.
/// </summary>
[RequireComponent(typeof(SteeringAgentComponent))]
public class NavigationAgentComponent : MonoBehaviour
{
    
    /// <summary>
    /// Set in Start from getPathGrid, and PathTerrain reads through it, so every terrain call
    /// depends on the scene object having been found.
    /// </summary>
    private PathTerrainComponent pathGrid;
    private SteeringAgentComponent m_steeringAgent;
    private SimpleAI.Navigation.PathPlanner planner;
    /// <summary>
    /// Non-null only while an A* request is pending; Update polls the planner only then, and both
    /// success and failure reset it to null.
    /// </summary>
    private SimpleAI.Navigation.PathPlanParams curPlanParams;
    private PlayerView playerView;
    private PlayerVO playerVO;

    /// <summary>
    /// Decides whether a solved A* path goes through PathSmoother before steering.
    /// </summary>
    public bool m_usePathSmoothing = true;

    public SteeringAgentComponent steeringAgent { get { return m_steeringAgent; } }
    
    public SimpleAI.Navigation.IPathTerrain PathTerrain { get { return pathGrid.PathTerrain; } }

    private void Start()
    {
        // Order matters: planner.Start needs PathTerrain, which needs pathGrid, so the grid lookup
        // must come first.
        m_steeringAgent = GetComponent<SteeringAgentComponent>();
        pathGrid = getPathGrid();
        playerView = GetComponent<PlayerView>();
        playerVO = GetComponent<PlayerVO>();
        planner = new SimpleAI.Navigation.PathPlanner();
        planner.Start(PathTerrain);

        // When map data exists, the planner is sized by row times column, e.g. a 50 by 40 map
        // passes 2000.
        Config.MapMaskBase data = MapSceneManager.MapData;
        if(data != null)
        {
            int maxIndex = data.row * data.column;
            planner.Awake(maxIndex);
        }
    }

    /// <summary>
    /// Looks up the scene object named PathGrid; returns null when pathGrid is already set or no
    /// such object exists.
    /// </summary>
    private PathGridComponent getPathGrid()
    {
        PathGridComponent ret = null;
        if(null == pathGrid)
        {
            GameObject obj = GameObject.Find("PathGrid");
            if(null != obj)
            {
                ret = obj.GetComponent<PathGridComponent>();
            }
        }

        return ret;
    }

    private void Update()
    {
        if (curPlanParams != null)
        {
            // Passes a budget of 200 on each frame, so a long search is spread across several
            // frames instead of running in one call.
            int iterations = planner.Update(200);

            // Success clears curPlanParams inside OnPathRequestSucceeded; failure logs the goal
            // and drops the request without touching steering.
            if (planner.HasPlanSucceeded())
            {
                OnPathRequestSucceeded();
            }
            else if (planner.HasPlanFailed())
            {
                JZLog.Log("----------HasPlanFailed--------------" + curPlanParams.GoalPos);
                curPlanParams = null;
            }
        }
    }

    #region simple path node

    #region move

    /// <param name="node">目标</param>
    public void MoveToNode(Vector2 node, float replanInterval = float.MaxValue)
    {
        // The request is ignored when there is no PlayerVO, the target cell is blocked, or the
        // player has a disabling buff; node holds grid coordinates and is truncated to int.
        if(playerVO == null)
        {
            return;
        }
        if (PathTerrain.IsNodeBlocked(PathTerrain.GetIndex((int)node.x, (int)node.y)))
        {
            return;
        }
        if (playerVO.HasDisableBuff())
        {
            return;
        }
        Vector3[] path = null;
        // Clearing the pending request first keeps Update from delivering an older A* result after
        // this new move.
        curPlanParams = null;
        // Chebyshev distance in cells, so a diagonal step counts as one: from (3,4) to (6,5) it is
        // max(3,1) = 3.
        int diffGridCount = (int)Mathf.Max(Mathf.Abs(node.x - playerVO.curGridPos.x), Mathf.Abs(node.y - playerVO.curGridPos.y));
        // For the local player only, arrival and a stop of path guidance are broadcast in addition
        // to going idle.
        if (diffGridCount == 0)     //点击自己
        {
            playerView.ChangeAction(PlayerAniConifg.actionStatus.IDEL);
            if (PlayerManager.instance.isMe(playerVO))
            {
                PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, "ARRIVED_POSITION", playerVO.playerID);
            }
            if(PlayerManager.instance.isMe(playerVO))
            {
                PrireLin.Managers.EventManager.instance.DispatchEvent(PathGuideManager.instance, GameEvent.STOP_PATH_GUIDE);
            }
        }
        else if (diffGridCount == 1)    //点击相邻
        {
            Vector3 nowPosi = transform.position;
            Vector3 targetPosi = PathTerrain.GetCellCenter(PathTerrain.GetIndex((int)node.x, (int)node.y));

            path = new Vector3[2];
            if (playerVO.curGridPos != node)
            {
                // The first point sits 1% of the way toward the target, e.g. 0.01 when moving from
                // x=0 to x=1.
                path[0] = nowPosi + (targetPosi - nowPosi) * 0.01f;
                path[1] = targetPosi;
            }
            else
            {
                path[0] = nowPosi;
                path[1] = nowPosi;
            }
            
            m_steeringAgent.SteerAlongPath(path, PathTerrain);
            
            return;
        }
        else if (diffGridCount >= 2)
        {
            path = null;
            // Only targets fewer than 12 cells away try the hand-built path; a null result means a
            // blocked cell and falls through to A*.
            if (diffGridCount < 12)
            {
                path = GetSimplePath(node);
            }
            if (path != null)
            {
                m_steeringAgent.SteerAlongPath(path, PathTerrain);

            }
            else
            {
                // The goal is snapped to its cell centre, while the start comes from
                // GetStartFindPosition rather than the current cell.
                int goalIndex = PathTerrain.GetIndex((int)node.x, (int)node.y);
                Vector3 goalPos = PathTerrain.GetCellCenter(goalIndex);
                NavTargetPos goal = new SimpleAI.Navigation.NavTargetPos(goalPos, PathTerrain);
                SimpleAI.Navigation.PathPlanParams planParams = new SimpleAI.Navigation.PathPlanParams(
                    GetStartFindPosition(goalPos), goal, replanInterval);

                StartFindingPath(planParams);
                return;
            }


        }
    }

    /// <summary>
    /// Builds an L-shaped cell path that excludes the start cell: diagonal steps up to the smaller
    /// axis difference, then straight steps along the remaining axis. From (2,2) to (7,4) it takes
    /// diagonals to (3,3) and (4,4), then (5,4), (6,4) and (7,4), giving five cell centres.
    /// </summary>
    private Vector3[] GetSimplePath(Vector2 node)
    {
        if(playerVO == null)
        {
            // Returns an empty array rather than null, so a caller's null check would not route
            // this case to A*.
            return new Vector3[] { };
        }
        Vector2 diff = node - playerVO.curGridPos;  //差值
        float absGridNumber = Mathf.Min(Mathf.Abs(diff.x), Mathf.Abs(diff.y));  //差值最小数

        float signX = diff.x == 0f ? 0f : diff.x / Mathf.Abs(diff.x);   //符号
        float signY = diff.y == 0f ? 0f : diff.y / Mathf.Abs(diff.y);   //符号
        //斜向路径
        Vector2 turnPointPosi = playerVO.curGridPos + new Vector2(signX * absGridNumber, signY * absGridNumber);


        List<Vector2> gridPathList = new List<Vector2>();
        if (absGridNumber > 0)
        {
            for (int i = 1; i <= absGridNumber; i++)
            {
                gridPathList.Add(playerVO.curGridPos + new Vector2(signX * i, signY * i));
            }

        }
        // After the diagonal run at most one axis still differs, so the else-if covers the other
        // axis; if neither differs the path ends at the turn point.
        if (turnPointPosi.x != node.x)
        {
            float absDiff = Mathf.Abs(turnPointPosi.x - node.x);
            for (int i = 1; i <= absDiff; i++)
            {
                gridPathList.Add(turnPointPosi + new Vector2(signX * i, 0));
            }
        }
        else if (turnPointPosi.y != node.y)
        {
            float absDiff = Mathf.Abs(turnPointPosi.y - node.y);
            for (int i = 1; i <= absDiff; i++)
            {
                gridPathList.Add(turnPointPosi + new Vector2(0, signY * i));
            }
        }

        Vector3[] path = new Vector3[gridPathList.Count];
        for (int i = 0; i < gridPathList.Count; i++)
        {
            // A single blocked cell discards the whole path, which makes MoveToNode fall back to
            // A*.
            if (PathTerrain.IsNodeBlocked(PathTerrain.GetIndex((int)gridPathList[i].x, (int)gridPathList[i].y)))
            {
                path = null;
                return path;
            }
            path[i] = PathTerrain.GetCellCenter(PathTerrain.GetIndex((int)gridPathList[i].x, (int)gridPathList[i].y));
        }
        return path;
    }

    /// <summary>
    /// Chooses where A* starts from the motion state. While walking, it uses the centre of the
    /// neighbouring cell in the facing direction, or a 0.1-unit step toward that cell if it is
    /// blocked. Otherwise it uses a 0.1-unit step toward the target, or the current position if
    /// that point is blocked.
    /// </summary>
    private Vector3 GetStartFindPosition(Vector3 targetPosition)
    {
        Vector3 targetFindPos = Vector3.zero;
        Vector3 nowPosi = this.transform.position;
        Vector2 nowGridPos = PathTerrain.GetNode(this.transform.position);
        Vector2 nextGridPos = PathTerrain.GetNeighbor(nowGridPos, playerView.GetDirectionState());
        Vector3 posNextGridPos = PathTerrain.GetCellCenter((int)nextGridPos.x, (int)nextGridPos.y);

        Vector3 diffBaseWalk = posNextGridPos - nowPosi;
        Vector3 offsetWalk = diffBaseWalk.normalized / 10f;

        Vector3 offsetRun = (targetPosition - nowPosi).normalized / 10f;

        if (playerView.IsWalking(true))
        {
            if (PathTerrain.IsNodeBlocked(PathTerrain.GetIndex((int)nextGridPos.x, (int)nextGridPos.y)))
            {
                targetFindPos = nowPosi + offsetWalk;
            }
            else
            {
                targetFindPos = posNextGridPos;
            }
        }
        else
        {
            targetFindPos = nowPosi + offsetRun;
            if (PathTerrain.IsNodeBlocked(targetFindPos))
            {
                targetFindPos = nowPosi;
            }
        }

        return targetFindPos;
    }
    #endregion

    #endregion

    /// <summary>
    /// Refuses the request for a missing or dead player; otherwise it records the request so Update
    /// polls it, and converts the start and goal world positions to planner node indices.
    /// </summary>
    private void StartFindingPath(SimpleAI.Navigation.PathPlanParams planParams)
    {
        if(playerVO == null)
        {
            return;
        }
        if (playerVO.isDead())
        {
            return;
        }
        curPlanParams = planParams;

        int startPlanningNode = pathGrid.PathTerrain.GetPathNodeIndex(planParams.StartPos);

        int endPlanningNode = pathGrid.PathTerrain.GetPathNodeIndex(planParams.GoalPos);
        
        planner.StartANewPlan(startPlanningNode, endPlanningNode);
    }

    /// <summary>
    /// The stop-path-guide event is sent only when there is no steering agent, and the local
    /// player's active guide is cancelled separately.
    /// </summary>
    public void CancelActiveRequest()
    {
        if (playerVO == null)
        {
            return;
        }
        if (planner != null)
            planner.Stop();
        
        if (null != m_steeringAgent)
        {
            m_steeringAgent.StopSteering();
        }
        else
        {
            PrireLin.Managers.EventManager.instance.DispatchEvent(PathGuideManager.instance, GameEvent.STOP_PATH_GUIDE);
        }
        if (PlayerManager.instance.isMe(playerVO) && PathGuideManager.instance.IsGuiding())
        {
            PathGuideManager.instance.CancelPathGuide();
        }
    }

    /// <summary>
    /// Routes that are short (under 2 cells), straight or exactly diagonal, e.g. (0,0) to (3,3),
    /// first try SimpleSmooth with PlayerManager.PlayerVO's speed. A null result from it falls back
    /// to ConerSmooth, and the last point is then forced onto the exact goal.
    /// </summary>
    private void OnPathRequestSucceeded()
    {
        Vector3[] path = GetSolutionPath(PathTerrain, planner);
        Vector3[] newPath = null;

        if (m_usePathSmoothing)
        {
            Vector3[] left, right;
            PathTerrain.ComputePortalsForPathSmoothing(path, out left, out right);

            Vector2 start = PathTerrain.GetNode(curPlanParams.StartPos);
            Vector2 end = PathTerrain.GetNode(curPlanParams.GoalPos);

            if ((start - end).magnitude < 2f || start.x == end.x || start.y == end.y || Mathf.Abs(start.y - end.y) == Mathf.Abs(start.x - end.x))
            {
                newPath = PathSmoother.SimpleSmooth(path, curPlanParams.StartPos, curPlanParams.GoalPos, PlayerManager.PlayerVO.Speed);
            }

            if (newPath == null)
                newPath = PathSmoother.ConerSmooth(path, curPlanParams.StartPos, curPlanParams.GoalPos, PathTerrain);

            newPath[newPath.Length - 1] = curPlanParams.GoalPos;
        }

        m_steeringAgent.SteerAlongPath(newPath, PathTerrain);
        
        curPlanParams = null;
    }

    /// <summary>
    /// Maps the planner's solution nodes to cell centres and returns null when there are none. The
    /// first point becomes the request's exact start; after the loop i equals Count, so the clamp
    /// selects the last index, which gets the exact goal. curPlanParams must be set when this is
    /// called.
    /// </summary>
    public Vector3[] GetSolutionPath(IPathTerrain terrain, AStarPlanner planner)
    {
        LinkedList<Node> nodes = planner.Solution;

        if (nodes == null || nodes.Count == 0)
        {
            return null;
        }

        Vector3[] pathPoints = new Vector3[nodes.Count];

        int i = 0;
        foreach (Node node in nodes)
        {
            Vector3 position = terrain.GetCellCenter(node.Index);
            pathPoints[i] = position;
            i++;
        }

        pathPoints[0] = curPlanParams.StartPos;
        int index = Mathf.Clamp(i, 0, nodes.Count - 1);
        pathPoints[index] = curPlanParams.GoalPos;
        return pathPoints;
    }

    /// <summary>
    /// Stops steering and notifies components up the hierarchy; no receiver is required.
    /// </summary>
    private void OnPathRequestFailed()
    {
        m_steeringAgent.StopSteering();
        SendMessageUpwards("OnNavigationRequestFailed", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Forwards steering success upward as a navigation success, with no receiver required.
    /// </summary>
    private void OnSteeringRequestSucceeded()
    {
        SendMessageUpwards("OnNavigationRequestSucceeded", SendMessageOptions.DontRequireReceiver);
    }
}
