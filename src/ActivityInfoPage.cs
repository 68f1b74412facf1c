/*
 * Base for tabbed activity pages: Start hooks each title button to one click handler, then calls
 * the overridable InitInfoPage; subclasses react to clicks through OnAtivityTitleChange.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
public class ActivityInfoPage : MonoBehaviour {
	public UIToggle togFirstButton;
	public List<UIButton> btnActivityTitleList = new List<UIButton>();

	void Start()
	{
		btnActivityTitleList.ForEach(btn => {
			Pool.GetComponent<UIEventListener>(btn).onClick += OnClickbtnActivityTitle;
		});
		InitInfoPage();
	}

	protected virtual void InitInfoPage()
	{
		
	}

	protected virtual void OnAtivityTitleChange(int index)
	{
		
	}

	void OnClickbtnActivityTitle(GameObject go)
	{
		// The index is 1-based: the first button gives 1, and an object not in the list gives 0.
		int index = btnActivityTitleList.FindIndex(btn => btn.gameObject == go) + 1;
		OnAtivityTitleChange(index);
	}
}
