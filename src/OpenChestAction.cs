/*
 * Tracks the timed opening of one chest. The constructor shows the countdown panel at once, and
 * each Update compares the server time in seconds with FinishTime. Once the finish time has
 * passed, the action removes itself, tells MapChestManager to finish the chest, stops the panel's
 * countdown and recycles the panel.
 */
using PrireLin;
using PrireLin.Interfaces;
using UnityEngine;

public class OpenChestAction : ITickObject
{
	public OpenChestAction(long chestID, long finishTime)
	{
		this.FinishTime = finishTime;
		this.curOpenChestId = chestID;
		this.ShowOpenChestView();
	}

	public void Update()
	{
		// The comparison is strict, so with FinishTime 100 the chest finishes at server second
		// 101, not 100.
		if (ManagerTemplate<TimeManager>.instance.CurServerTimeSec() > this.FinishTime)
		{
			ZALMERIOBaseEngine.RemoveTickObject(this);
			ManagerTemplate<MapChestManager>.instance.FinishOpenChest(this.curOpenChestId);
			this.RemoveOpenChestView();
		}
	}

	private void ShowOpenChestView()
	{
		this.OpenChestView = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Activity/OpenChestPanel", true, string.Empty, 0, null, 100, false);
		this.OpenChestView.GetComponent<OpenChestStateView>().StartCountTime(this.FinishTime);
	}

	/// <summary>
	/// The countdown is stopped before the panel goes back to the pool.
	/// </summary>
	private void RemoveOpenChestView()
	{
		this.OpenChestView.GetComponent<OpenChestStateView>().StopCountTime();
		Pool.Recycle(this.OpenChestView, false);
	}

	private long FinishTime;
	private long curOpenChestId;
	private GameObject OpenChestView;
}
