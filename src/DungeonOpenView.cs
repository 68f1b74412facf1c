/*
 * Lists every dungeon challenge as a toggle button and shows the selected one's details in
 * openDesc. Start builds the buttons, and each toggle change looks up the config of the active
 * button. OnEnable refreshes each button's level and count state.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;

public class DungeonOpenView : UIViewBase,IViewDataUpdate {
	public UIGrid btnParent;
	public DungeonOpenDesc openDesc;
	public GameObject openBtnTemplet;
	List<DungeonOpenBtn> btnsList = new List<DungeonOpenBtn>();
	// Use this for initialization
	void Start () {
		BuildDungeonButtons();
	}	

	private void BuildDungeonButtons()
	{
		List<Config.DungeonChallengecfg> mList = DungeonsManager.instance.GetDungeonChallengeList();

		int n = 0;
		UIToggle firstToggle = null;
		foreach (Config.DungeonChallengecfg cfg in mList)
		{
			GameObject obj = NGUITools.AddChild(btnParent.gameObject,openBtnTemplet);
			DungeonOpenBtn openBtn = obj.GetComponent<DungeonOpenBtn>();
			openBtn.name = n.ToString();
			openBtn.SetInfo(cfg);
			btnsList.Add(openBtn);

			UIToggle toggle = obj.GetComponent<UIToggle>();
			EventDelegate.Add(toggle.onChange, OnOpenToggleChange);
			if (n == 0)
			{
				firstToggle = toggle;
			}

			n += 1;
		}

        // Turning the first toggle on raises onChange, which fills the detail pane for the first
        // entry.
        firstToggle.value = true;

		// The template is hidden only after all clones are made, so the clones copy it in its
		// active state.
		openBtnTemplet.SetActive(false);
		btnParent.Reposition();
	}

	private void OnOpenToggleChange()
	{
		foreach (DungeonOpenBtn openBtn in btnsList)
		{
			if (openBtn.GetComponent<UIToggle>().value )
			{
				UpdateDescInfo(openBtn.getCfgData());
			}
		}
	}

	private void OnEnable()
	{
		foreach (DungeonOpenBtn openBtn in btnsList)
		{
			openBtn.updateInfo();
		}
	}

	private void UpdateDescInfo(Config.DungeonChallengecfg cfg)
	{
		openDesc.SetInfo(cfg);
	}

	#region IViewDataUpdate Members

	public bool UpdateData(params object[] args)
	{
		return true;
	}

	#endregion
}
