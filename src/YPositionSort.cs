/*
 * Every loopInterval seconds, collects the visible pet, players, buff items, flags and chests as
 * IMapDepth and drops entries with no object or transform. It sorts them by world y from highest
 * to lowest and hands each the same DepthData, so z steps down by 1e-6 from -1 in that order.
 * Example: items at y 5, 3, 1 get z -1.000001, -1.000002, -1.000003.
 */
using System.Collections.Generic;
using UnityEngine;

public class YPositionSort : MonoBehaviour {

	public float loopInterval = 0.5f;
	
	public DepthData DepthData;
	
	void Start () {
		DepthData = new DepthData();
	}
	void OnDestroy() {
		CancelInvoke();
	}
	private float time = 0;
	void Update() {
		time+= Time.deltaTime;
		if (time >= loopInterval) {
			// The timer resets to 0 rather than subtracting the interval, so any overshoot past
			// loopInterval is dropped.
			time =0;
			sortDepth();
		}
	}
	
	private List<IMapDepth> SortItems = new List<IMapDepth>();
	private IMapDepth[] PlayerItems;
	private IMapDepth[] BuffItems;
	private IMapDepth[] FlagItems;
	private IMapDepth[] ChestItems;
	
	private void sortDepth() {
		SortItems.Clear();
		if (MapSceneManager.IsSceneLoaded) {

			PlayerItems = MapAvatarManager.instance.VisiblePlayerData;

            if (PetManager.instance.petAvatarData !=null && PetManager.instance.petAvatarData.AvatarView !=null)
            {
                SortItems.Add(PetManager.instance.petAvatarData.PlayerView);
            }

			BuffItems = MapBuffItemManager.instance.VisibleBuffData;

			FlagItems = MapFlagManager.instance.VisibleFlagData;

			ChestItems = MapChestManager.instance.VisibleItemList;

			SortItems.AddRange(PlayerItems);
			
			if (BuffItems.Length > 0) {
				SortItems.AddRange(BuffItems);
			}
			if(FlagItems.Length >0){
				SortItems.AddRange(FlagItems);
			}
			if (ChestItems.Length > 0) {
				SortItems.AddRange(ChestItems);
			}
			// Iterating backwards keeps removals from shifting entries that are still unchecked.
			for (int i =SortItems.Count -1 ; i >=0; i--) {
				if (SortItems[i] == null || SortItems[i].getTransform() == null) {
					SortItems.Remove(SortItems[i]);
				}
			}
			if (SortItems.Count > 0) {
				// List.Sort is not stable, so items at equal y may swap order between passes.
				SortItems.Sort(delegate(IMapDepth sp1, IMapDepth sp2) {
					if (sp1.getTransform().position.y > sp2.getTransform().position.y) {
						return -1;
					}
					if (sp1.getTransform().position.y < sp2.getTransform().position.y) {
						return 1;
					}
					return 0;
				});
				
				DepthData.Reset();
				
				for (int i = 0; i < SortItems.Count; i++) {
					DepthData = SortItems[i].setDepth(DepthData);
				}
			}
		}
	}
	
}

public class DepthData {
	
	
	
	private float _curPosz= -1f;
	public int curDepth = 5;
	public float AddPosz() {
		
		_curPosz -=1.0E-06f;
		return _curPosz;
	}

	public void Reset () {
		_curPosz = -1;
	}
}
