/*
 * Tabbed activity window in which toggle i, clone slot i and ActivityType value i are paired by
 * index, so the three lists must stay in the same order. _Init binds a red-point node to each
 * toggle and registers a handler for tab changes. The handler shows the clone for the checked
 * toggle, marks its red point read, records the current type and hides the previously checked
 * clone. UpdatePanel later refreshes only the tab currently shown, and CardShine toggles a
 * highlight from two manager flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;

public class NewActivityView : Panel
{
    public List<ActivityToggle> toggleList;
    public List<ClonePrefab> cloneList;
    public UIGrid grid;
    public GameObject nCardShine;
    Dictionary<string, GameObject> panelDict;

    protected override void _Init()
    {
        // Every tab's content starts hidden; only the toggle handler activates it.
        cloneList.ForEach(e => e.gameObject.SetActive(false));

        List<Tuple<NewActivityManager.ActivityType, bool, bool>> activityList = ManagerTemplate<NewActivityManager>.instance.GetActivityList(new List<NewActivityManager.ActivityType> 
        {
            NewActivityManager.ActivityType.GrowUp,
            NewActivityManager.ActivityType.FirstRecharge,
            NewActivityManager.ActivityType.Invent,
            NewActivityManager.ActivityType.Wing,
            NewActivityManager.ActivityType.Recharge,
            NewActivityManager.ActivityType.ContinueRecharge,
            NewActivityManager.ActivityType.AccumulativeRechargeAct ,
            NewActivityManager.ActivityType.AccumulativeConsumeAct,
        });

        for (int i = 0; i < toggleList.Count; i++)
        {
            ActivityToggle toggle = toggleList[i];
            RedPointNode node = ManagerTemplate<RedPointManager>.instance.bindView("NEW_ACTIVITY" + i, toggle.notice);
        }

        ToggleBase.Register(100, e =>
        {
            if (e.currentCheckedObject != null)
            {
                int index = toggleList.FindIndex(toggle => toggle == e.currentCheckedObject);
                RedPointNode node = ManagerTemplate<RedPointManager>.instance.getNode("NEW_ACTIVITY" + index);
                if (node != null)
                    node.OnRead();
                
                // The toggle's position is cast to ActivityType, which UpdatePanel later casts
                // back to find the clone.
                ManagerTemplate<NewActivityManager>.instance.currentActivityViewType = (NewActivityManager.ActivityType)index;
                ClonePrefab clone = cloneList[index];
                clone.nTypePath = toggleList[index].path;

                // A NewActivityChild refreshes in OnEnable, so activating the clone triggers the
                // refresh of the tab inside it.
                clone.gameObject.SetActive(true);

                NewActivityChild c = clone.GetObject<NewActivityChild>(false);
            }

            if (e.lastCheckedObject != null)
            {
                int index = toggleList.FindIndex(toggle => toggle == e.lastCheckedObject);
                ClonePrefab clone = cloneList[index];
                clone.gameObject.SetActive(false);
            }
        });

        // With no function type, the first tab is selected by default; otherwise no tab is
        // triggered here.
        if (this.GetFunType() == string.Empty)
        {
            toggleList[0].Trigger();
            UpdateToggle(activityList);
            CardShine();
        }
        else
        {
            UpdateToggle(activityList);
            CardShine();
        }
    }

    public override void _FunPanel(string funType)
    {
        // funType must be a decimal index within toggleList, because int.Parse throws on anything
        // else.
        int index = int.Parse(funType);
        toggleList[index].Trigger();
    }

    public void UpdatePanel(List<Tuple<NewActivityManager.ActivityType, bool, bool>> activityList)
    {
        UpdateToggle(activityList);
        // The child refresh is skipped when the current type is not in the given list, though the
        // toggles and grid have already been updated above.
        if (!activityList.Exists(e => e.Item1 == ManagerTemplate<NewActivityManager>.instance.currentActivityViewType)) return;

        int index = (int)ManagerTemplate<NewActivityManager>.instance.currentActivityViewType;
        NewActivityChild c = cloneList[index].GetObject<NewActivityChild>(false);
        c.UpdatePanel();

		CardShine();
    }

    void UpdateToggle(List<Tuple<NewActivityManager.ActivityType, bool, bool>> activityList)
    {
        activityList.ForEach(e => 
            {
                int index = (int)e.Item1;
                RedPointNode node = ManagerTemplate<RedPointManager>.instance.getNode("NEW_ACTIVITY" + index);
            });

        grid.Reposition();
    }

	private void CardShine()
	{
		// The highlight is on when the manager reports shine for either 1 or 2.
		if (ManagerTemplate<NewActivityManager>.instance.GetCardShine(1) || ManagerTemplate<NewActivityManager>.instance.GetCardShine(2))
		{
			nCardShine.SetActive(true);
		}
		else {
			nCardShine.SetActive(false);
		}
	}
}
