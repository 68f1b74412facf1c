/*
 * Fades the player to half transparency inside cover triggers and requests a teleport when the
 * local player touches a transfer point. Entries and exits are counted separately, so overlapping
 * covers keep the fade until the last one is left.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class PlayerInCoverChecker : MonoBehaviour {
	private PlayerView playerView;
	private int inCoverCount;
	private int outCoverCount;
	private bool hasTransfered;
	private long playerId;
	private GameObject pathGridWithObstacles;

	// Use this for initialization
	void Start () {
		playerView = gameObject.GetComponent<PlayerView>();
		playerId = gameObject.GetComponent<PlayerVO>().playerID;
		playerView.setAlpha(1f);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// After a transfer has been requested, every later entry is ignored, but exits are still
	/// counted.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (hasTransfered)
			return;
		if (other.CompareTag("Cover")){//掩体
			inCoverCount ++;
			if (inCoverCount > outCoverCount){
				playerView.setAlpha(0.5f);
			}
		}
		if (other.CompareTag("TransformPosition") && playerId == PlayerManager.me.id){//传送门
			hasTransfered = true;
			// The grid object is found by name once and cached; the node at the portal's position
			// is sent as the transfer target.
			if(pathGridWithObstacles == null)
				pathGridWithObstacles = GameObject.Find("PathGridWithObstacles");
			PathGridComponent p = pathGridWithObstacles.GetComponent<PathGridComponent>();
			Vector2 location = p.PathGrid.GetNode(other.transform.position);
			Facade.Instance.SendNotification(TownCommand.NAME, location, "POINT_TRANSFER_REQ");
		}
	}

	void OnTriggerExit(Collider other){
		if (other.CompareTag("Cover")){
			outCoverCount ++;
			if (inCoverCount == outCoverCount){
				playerView.setAlpha(1f);
			}
		}
	}
}
