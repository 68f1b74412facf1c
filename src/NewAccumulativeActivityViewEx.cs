/*
 * On each refresh, forwards its configured _nType to the NewAccumulativeActivityView held by
 * nNewActivity, so one view can serve several activity types.
 */
using UnityEngine;
class NewAccumulativeActivityViewEx : NewActivityChild
{
	public int _nType=0;
	public  ClonePrefab nNewActivity;
	override protected void OnUpdatePanel()
	{
		((NewAccumulativeActivityView)(object)nNewActivity.instance).UpdateView(_nType);

	}
}
