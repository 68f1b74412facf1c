/*
 * Handles one entry of a scrolling character list. Clicking or activating it asks the shared
 * ScrollAniController to reset every other entry, which drops their CharImage depth to 4. It then
 * raises this entry's depth to 8 so it draws above them.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class ScrollAniHelper : MonoBehaviour {
	public ScrollAniController controller;	
	public UIPlayTween playtween;
	public UIButton btnScrollAni;
	public GameObject CheckMark;
	public UICenterOnClick centerOnClick;

	private CreateCharUnit creatuint;
	private CharUnit charunit;
	void Awake()
	{
		creatuint = gameObject.GetComponent<CreateCharUnit>();
		charunit = gameObject.GetComponent<CharUnit>();
	}

	public void OnClickbtnScrollAni()
	{
		controller.FocusOnHelper(this);
		if(creatuint != null)
		{
			creatuint.CharImage.depth = 8;
		}
		if (charunit != null)
		{
		}
	}
	
	public void ResetScrollAni()
	{
		if(creatuint !=null)
		{
			creatuint.CharImage.depth = 4;
		}
		
		if (charunit != null)
		{
		}
	}

	public void ActiveAniHelper()
	{
		// The scroll view is centred on this entry only when it holds a CreateCharUnit or a
		// CharUnit with roledata; the focus and depth change happen either way.
		if ((charunit != null && charunit.roledata != null)||creatuint != null)
		{
			centerOnClick.TriggerOnClick();
		}
		controller.FocusOnHelper(this);
		if (creatuint != null)
		{
			creatuint.CharImage.depth = 8;
		}
		if (charunit != null)
		{
		}
	}
}
