/*
 * Moves a player object along a waypoint path by fixed per-frame steps. SteerAlongPath stores the
 * path and the current map id. Update then walks the waypoints in order, with UpdateVelociity
 * aiming each segment and setting a frame budget in StepCount. Arrival, StopSteering and a map
 * change each drop the path. For the local player, moves are synced to the player manager and
 * path-guide events are raised.
 */
using UnityEngine;
using PrireLin.Managers;
using SimpleAI.Navigation;
using SimpleAI.Steering;

public class SteeringAgentComponent : MonoBehaviour
{
	/// <summary>
	/// Used only as the radius of the waypoint spheres drawn in OnDrawGizmos.
	/// </summary>
	public float m_arrivalDistance;
	public float m_gravitationalAccelerationRate;
	public bool m_debugShowVelocity;
	public float m_maxSpeed = 3.0f;
	public float m_lookAheadDistance = 0.5f;
	public float m_slowingDistance = 1.0f;
	public float m_accelerationRate = 25.0f;
	public Color m_debugPathColor = Color.yellow;
	public Color m_debugGoalColor = Color.red;
	public bool m_debugShowPath = true;
	PolylinePathway m_path;
	bool m_bArrived;
	IPathTerrain m_pathTerrain;
	
	PlayerAnimationContoller playerAniContoller;
	/// <summary>
	/// Index of the waypoint being sought; 0 is the path's own start point.
	/// </summary>
	int curPathNodeIndex;
	PlayerVO PlayerData;
	
	/// <summary>
	/// Frames of movement left on the current segment, counted in whole steps of the speed value.
	/// </summary>
	int StepCount;
	
	Vector3 seekPos;
	
	Vector3 newVelocity;
	
	/// <summary>
	/// Captured only when a segment is aimed, so the per-frame sync reports the segment's start
	/// node rather than the live position.
	/// </summary>
	Vector3 currentFloorPosition;
	
	void Awake ()
	{
		m_path = null;
		m_bArrived = false;
		m_pathTerrain = null;
		playerAniContoller = GetComponent<PlayerAnimationContoller> ();	
		this.PlayerData = this.GetComponent<PlayerVO> ();
	}
	
	void Update ()
	{
		// Dead or attacking agents keep their path and simply don't move, so walking resumes once
		// these checks pass.
		if (this.PlayerData.isDead ()) {
			return;
		}
		
		if (playerAniContoller.isAttackAction) {
			return;
		}
		
		// lastSceneID is set by SteerAlongPath, so a path started on another map is dropped here
		// without going through OnArrived.
		if (lastSceneID != MapSceneManager.curMapID) {
			//map scene 发生了变化应该重置StepCount，可能会出现上一个地图的StepCount，直接导致地图变化以后需要等待StepCount == 0 的标记位才能开始逻辑
			StepCount = 0;
			m_bArrived = false;
			m_path = null;
			return;	
		}
		
		if (m_path != null) {
			
			// Index 0 is re-aimed every frame. If the agent already stands on the start point, the
			// zero offset normalizes to zero velocity and StepCount 0, so it advances at once.
			if (curPathNodeIndex == 0) {
				UpdateVelociity ();
			}
			
			if (ManagerTemplate<PlayerManager>.instance.isMe (this.PlayerData)) {
				Vector2 temp = m_pathTerrain.GetNode (currentFloorPosition);
				ManagerTemplate<PlayerManager>.instance.SynPlayerMove (temp, false);	
			}
			
			// Final segment takes exactly StepCount moves before arriving. For example, distance
			// 1.0 at speed 0.3 gives floor(3.33)=3 moves. With under one step of distance left,
			// the agent arrives without moving.
			if (curPathNodeIndex == m_path.PointCount - 1) {
				if (StepCount == 0) {
					StepCount = Mathf.FloorToInt (Vector3.Distance (seekPos, currentFloorPosition) / PlayerManager.PlayerVO.Speed);
				} else {
					StepCount--;
					this.transform.position += newVelocity;
				}
				
				if (StepCount <= 0) {
					StepCount = 0;
					playerAniContoller.changeDirectionStatus (newVelocity.x, newVelocity.y);
					playerAniContoller.changeActionStatus (PlayerAniConifg.actionStatus.IDEL);
					
					OnArrived ();	
				}
			} else {
				// With over two waypoints left and a short average frame time, the step is scaled
				// by frame time times 30; for example, 0.02 s moves 0.6 of a step. The last two
				// segments use whole steps.
				if (m_path.PointCount - curPathNodeIndex > 2 && ManagerTemplate<TimeManager>.instance.AVG_DELT_TIME < 0.04) {
					this.transform.position += newVelocity * ManagerTemplate<TimeManager>.instance.AVG_DELT_TIME * 30.0f;
				} else {
					this.transform.position += newVelocity;	
				}
				
				float distance = Vector3.Distance (seekPos, this.transform.position);
				// Reaching the waypoint or using up the budget both advance, so the budget caps a
				// segment's frames even when scaled steps fall short.
				if (distance < 0.02f || StepCount == 0) {
					curPathNodeIndex++;
					UpdateVelociity ();
				} else {
					StepCount--;
				}	
			}
		}
	}
	
	void UpdateVelociity ()
	{
		seekPos = m_path.Points [curPathNodeIndex];
		seekPos = new Vector3 (seekPos.x, seekPos.y, 0);
		currentFloorPosition = new Vector3 (this.transform.position.x, this.transform.position.y, 0);
		newVelocity = Vector3.Normalize (seekPos - currentFloorPosition) * PlayerManager.PlayerVO.Speed;
		newVelocity = new Vector3 (newVelocity.x, newVelocity.y, 0);
		
		StepCount = Mathf.FloorToInt (Vector3.Distance (seekPos, currentFloorPosition) / PlayerManager.PlayerVO.Speed);
		
		playerAniContoller.changeDirectionStatus (newVelocity.x, newVelocity.y);
		playerAniContoller.changeActionStatus (PlayerAniConifg.actionStatus.WALK);
	}
	
	void OnDrawGizmos ()
	{
		if (m_debugShowPath && m_path != null) {
			Gizmos.color = m_debugPathColor;
			for (int i = 1; i < m_path.PointCount; i++) {
				var start = m_path.Points [i - 1];
				var end = m_path.Points [i];
				Gizmos.DrawLine (start, end);
				Gizmos.DrawWireSphere (end, m_arrivalDistance);
			}
			Gizmos.color = m_debugGoalColor;
			var pathGoal = m_path.Points [m_path.PointCount - 1];
			Gizmos.DrawWireSphere (pathGoal, m_arrivalDistance);
		}
	}
	private long lastSceneID;
	
	public void SteerAlongPath (Vector3[] path, IPathTerrain pathTerrain)
	{
		// Fewer than two points, or a repeated first point, counts as immediate arrival at the
		// current position.
		if (path != null && path.Length >= 2 && path [0] != path [1]) {
			StepCount = 0;
			curPathNodeIndex = 0;
			lastSceneID = MapSceneManager.curMapID;
			lastNearestDistance = float.MaxValue;
			m_pathTerrain = pathTerrain;
			m_bArrived = false;
			m_path = new PolylinePathway (path.Length, path);
			// Kept for OnArrived, which converts it to a grid node after m_path is cleared.
			toPos = m_path.Points [m_path.PointCount - 1];
			if (ManagerTemplate<PlayerManager>.instance.isMe (this.PlayerData.playerID, this.PlayerData.type)) {
				EventManager.instance.DispatchEvent (ManagerTemplate<PathGuideManager>.instance, GameEvent.START_PATH_GUIDE, m_path);	
			}
		} else {
			// Must be set before OnArrived, which reads it to convert toPos.
			m_pathTerrain = pathTerrain;
			toPos = this.transform.position;
			OnArrived ();
		}
	}
	
	public bool isArrived ()
	{
		return m_bArrived;
	}
	
	public void StopSteering ()
	{
		if (m_path != null) {
			if (!playerAniContoller.isAttackAction) {
				playerAniContoller.changeActionStatus (PlayerAniConifg.actionStatus.IDEL);	
			}
			
			StepCount = 0;
			// Stopping is not arrival, so isArrived stays false.
			m_bArrived = false;
			m_path = null;
			
			if (ManagerTemplate<PlayerManager>.instance.isMe (this.PlayerData)) {
				ManagerTemplate<PlayerManager>.instance.SynPlayerMove (PlayerManager.heroVO.curGridPos, true);
				EventManager.instance.DispatchEvent (ManagerTemplate<PathGuideManager>.instance, GameEvent.STOP_PATH_GUIDE);
			}
		} else {
			if (ManagerTemplate<PlayerManager>.instance.isMe (this.PlayerData)) {
				EventManager.instance.DispatchEvent (ManagerTemplate<PathGuideManager>.instance, GameEvent.STOP_PATH_GUIDE);
			}
		}
	}
	
	/// <summary>
	/// Ends a successful move: it clears the path, marks arrival and syncs the final node and guide
	/// events for the local player. It then messages this object and its parents;
	/// DontRequireReceiver keeps it silent when none of them handles the message.
	/// </summary>
	void OnArrived ()
	{
		curPathNodeIndex = 0;
		m_path = null;
		m_bArrived = true;
		
		if (ManagerTemplate<PlayerManager>.instance.isMe (this.PlayerData)) {
			Vector2 temp = m_pathTerrain.GetNode (toPos);
			ManagerTemplate<PlayerManager>.instance.SynPlayerMove (temp, true);	
			EventManager.instance.DispatchEvent (EventManager.instance, "ARRIVED_POSITION", this.PlayerData.playerID);
			EventManager.instance.DispatchEvent (ManagerTemplate<PathGuideManager>.instance, GameEvent.STOP_PATH_GUIDE);
		}
		SendMessageUpwards ("OnSteeringRequestSucceeded", SendMessageOptions.DontRequireReceiver);
	}
	
	//UNUSE
	Vector3 ComputeArrivalVelocity (Vector3 seekPos, Vector3 position, Vector3 currentVelocity)
	{
		// Compute the acceleration vector for going directly towards the target
		Vector3 acceleration = seekPos - position;
		acceleration.z = 0;
		acceleration.Normalize ();
		Vector3 accelVec = m_accelerationRate * acceleration;
		Vector3 newVelocity = currentVelocity + accelVec * Time.deltaTime;
		newVelocity.Normalize ();
		newVelocity *= m_maxSpeed;
		return newVelocity;
	}
	float lastNearestDistance = float.MaxValue;
	/// <summary>
	/// Final waypoint, or the agent's own position when SteerAlongPath rejects a path.
	/// </summary>
	Vector3 toPos;
}
