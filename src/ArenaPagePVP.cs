/*
 * Shows the arena PVP page's win and lose sub-pages, and keeps ArenaManager.isInFight true while
 * the page is enabled. Both sub-pages are hidden on each enable. Either reward button hides its
 * own sub-page and sends ARENA_GET_CHALLENGE_REWARD through the PureMVC facade.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ArenaPagePVP : UIViewBase {

	public UIButton btnSkip;

	public UISlider playerHPBar1;

	public UISlider playerHPBar2;
	//-------------
	// 胜利界面
	//-------------
	public GameObject SubPageWin;
	public UIButton btnGetWinReward;
	public ItemListView gridWin;
	public UILabel txtRankup;
	//-------------
	// 失败界面
	//-------------
	public GameObject SubPageLose;
	public UIButton  btnGetLoseReward;
	public ItemListView gridLose;

	/// <summary>
	/// 战斗视图控制器
	/// </summary>
	public TurnBasedFightView turnBaseCon;

	#region Unity 自带事件函数
	void Start()
	{
		// Plain assignment replaces any other onClick handler on these listeners, and it is done
		// once, in Start.
		Pool.GetComponent<UIEventListener> (btnGetWinReward).onClick 	= OnClickbtnGetWinReward;
		Pool.GetComponent<UIEventListener> (btnGetLoseReward).onClick 	= OnClickbtnGetLoseReward;
	}

	void OnEnable()
	{
		SubPageWin.SetActive (false);
		SubPageLose.SetActive (false);
		ManagerTemplate<ArenaManager>.instance.isInFight = true;
	}

	void OnDisable()
	{
		ManagerTemplate<ArenaManager>.instance.isInFight = false;
	}

	void OnDispose()
	{
		ManagerTemplate<ArenaManager>.instance.isInFight =false;
	}
	#endregion

	/// <summary>
	/// 胜利界面按钮事件函数
	/// </summary>
	/// <param name="go">Go.</param>
	void OnClickbtnGetWinReward(GameObject go)
	{
		
		SubPageWin.SetActive(false);

		// The notification carries no body, and the lose button sends the same one.
		Facade.Instance.SendNotification(ArenaNotes.ARENA_GET_CHALLENGE_REWARD);
	}

	/// <summary>
	/// 失败界面按钮事件函数
	/// </summary>
	/// <param name="go">Go.</param>
	void OnClickbtnGetLoseReward(GameObject go)
	{
		SubPageLose.SetActive (false);
		
		Facade.Instance.SendNotification(ArenaNotes.ARENA_GET_CHALLENGE_REWARD);
	}

}
