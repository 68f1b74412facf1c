/*
 * Arena panel that sends SHOWN_ARENA_PANEL each time it is enabled and ARENA_REF_PANEL on refresh,
 * and closes through UIManager. It hides the rank page during a PVP fight.
 */
using UnityEngine;

using PureMVC.Patterns;

public class ArenaView : Panel {
	
	public ArenaPageRank pageRank;
	
	public UIButton btnClose;
	//---内部方法
	protected override void _FirstInit ()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
	}

	protected override void _OnEnable() {
		// The base call runs Panel's own enable handling before the notification is sent.
		base._OnEnable ();
		Facade.Instance.SendNotification("SHOWN_ARENA_PANEL");
	}

	public override void _RefreshPanel()
	{
		Facade.Instance.SendNotification("ARENA_REF_PANEL");
	}

	void OnClickbtnClose(GameObject go){
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Arena/ArenaPanel", true);
	}

	public void StartPVP()
	{
		// The rank page gives way to the fight; SkipPVP brings it back.
		pageRank.gameObject.SetActive (false);
	}

	public void SkipPVP()
	{
		pageRank.gameObject.SetActive (true);
	}
}
