/*
 * Reports the local player's grid movement to the server. When the transform enters a new grid
 * node it updates curGridPos, rechecks cover and sends a walk message, and when the animation
 * leaves WALK it sends a stop.
 */
using UnityEngine;
using NetProtocol;

public class UpdatePlayerPosition : MonoBehaviour {
	private PlayerVO playerData;
	private PlayerAnimationContoller playerAniContoller;
	private Vector2 _lastUpdateVector;

	NavigationAgentComponent naviAgent;

	void Start () {
		playerAniContoller = GetComponent<PlayerAnimationContoller>();
		
		_lastUpdateVector = Vector2.zero;

		naviAgent = gameObject.GetComponent<NavigationAgentComponent>();
		
		playerData = GetComponent<PlayerVO>();
	}
	
	Vector3 _lastUpdatePosition;
	PlayerAniConifg.actionStatus _lastUpdateAniAction;
	void Update () {
		// _lastUpdatePosition is saved only on a node change, so small moves within one node
		// repeat GetNode every frame.
		if (_lastUpdatePosition != transform.position)
		{
			Vector2 vec = MapSceneManager.PathGrid.GetNode(transform.position);

			if (_lastUpdateVector != vec)
			{
                GetComponent<PlayerView>().checkInCover();
				_lastUpdateVector = vec;
				playerData.curGridPos = vec;
				_lastUpdatePosition = transform.position;
				_lastUpdateAniAction = playerAniContoller.actionStatus;
				
				SynPlayerPos(false);
			}
		}
		

		if (_lastUpdateAniAction != playerAniContoller.actionStatus)
		{
			// Only a change away from WALK sends a stop; other animation changes are not recorded
			// here.
			if ( _lastUpdateAniAction == PlayerAniConifg.actionStatus.WALK ) {
			    _lastUpdateAniAction = playerAniContoller.actionStatus;
		        SynPlayerPos(true);
			}
		}
	}

	private void SynPlayerPos(bool isStop)
	{
		MapPetWalkReq req = new MapPetWalkReq();
		// Mode 0 is stop and 1 is moving; the position sent is the last grid node, not the current
		// transform.
		req.mode = (byte)(isStop?0:1);
		req.dir = (short)playerAniContoller.directionStatus;
		req.pos_x = (short)_lastUpdateVector.x;
		req.pos_y = (short)_lastUpdateVector.y;

		PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.MAP_PET_WALK_REQ,req);

	}
}
