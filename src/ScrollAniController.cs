/*
 * Gathers every ScrollAniHelper below this object at Start and keeps at most one focused:
 * FocusOnHelper resets every helper except the one passed in. FocusFirstOne waits until the end of
 * the frame and then activates the first helper, so the list must not be empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class ScrollAniController : MonoBehaviour {
	private List<ScrollAniHelper> scrollAniHelperList = new List<ScrollAniHelper>();
	// Use this for initialization
	void Start () {
		scrollAniHelperList = new List<ScrollAniHelper>(base.gameObject.GetComponentsInChildren<ScrollAniHelper>());
	}
		
	private IEnumerator FocusFirstOne()
	{
		yield return new WaitForEndOfFrame();
		scrollAniHelperList[0].ActiveAniHelper();
	}
	
	public void FocusOnHelper(ScrollAniHelper anihelper)
	{
		foreach (ScrollAniHelper ani in scrollAniHelperList)
		{
			if(ani != anihelper)
			{
				ani.ResetScrollAni();
			}
		}
	}
}
