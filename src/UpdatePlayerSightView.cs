/*
 * Refreshes visibility of chests, items with flags, and other players through their map managers,
 * each method doing nothing while a scene change is in progress.
 */
using UnityEngine;

public class UpdatePlayerSightView : MonoBehaviour {

	void Start () {

	}

	void UpdateChestSight() {
		if (MapSceneManager.IsChangingScene) {
			return;
		}
		ManagerTemplate<MapChestManager>.instance.UpdateChestSight ();
	}

	void UpdateBuffSight()
	{
		if (MapSceneManager.IsChangingScene)
		{
			return;
		}

	}

	void UpdateItemSight() {
		if (MapSceneManager.IsChangingScene)
		{
			return;
		}
		ManagerTemplate<MapItemManager>.instance.UpdateItemSight();

		ManagerTemplate<MapFlagManager>.instance.UpdateFlagSight ();
	}
   
	void UpdatePlayerSight() {
		if (MapSceneManager.IsChangingScene)
		{
			return;
		}
		ManagerTemplate<MapAvatarManager>.instance.UpdatePlayerSight(false);
	}
}
