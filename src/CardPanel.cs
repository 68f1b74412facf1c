/*
 * A tabbed card screen in which each toggle in ToggleBtns pairs by index with a content panel in
 * TogglePanels. A click shows the panels whose toggles are on, then refreshes tab 0 (collection)
 * or tab 1 (activation). _FunPanel opens on the first tab. CardProxy is an empty PureMVC proxy
 * registered under its NAME.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardPanel : Panel
{
	public List<UIToggle> ToggleBtns = new List<UIToggle>();
	public List<ClonePrefab> TogglePanels = new List<ClonePrefab>();
	public GameObject mainPanel;

	protected override void _Init()
	{
		// Needs at least two toggles, each carrying a UIButton. The two keys bind red-point hints
		// to the collection and combine tabs.
		RedPointManager.instance.bindView("OS_CARD_COLLECTION", ToggleBtns[0].gameObject.GetComponent<UIButton>().hint);
		RedPointManager.instance.bindView("OS_CARD_COMBINE", ToggleBtns[1].gameObject.GetComponent<UIButton>().hint);
		base._Init();
	}

	public override void _FunPanel(string funType)
	{
		base._FunPanel(funType);
		OnClickToggleBtns(ToggleBtns[0].gameObject);
	}

	protected override void _Awake()
	{
		for (int i = 0; i < ToggleBtns.Count; i++)
		{
            Pool.GetComponent<UIEventListener>(ToggleBtns[i]).onClick = OnClickToggleBtns;         
		}
	}

	/// <summary>
	/// btn click event
	/// </summary>
	/// <param name="go"></param>
	void OnClickToggleBtns(GameObject go)
	{
		for (int i = 0; i < ToggleBtns.Count; i++)
		{
			// TogglePanels needs at least as many entries as ToggleBtns, and panel i is shown
			// exactly when toggle i is on.
			TogglePanels[i].SetActive(ToggleBtns[i].value);
		}

		// An index of -1 (a game object that is not one of these toggles) or above 1 refreshes
		// nothing.
		int btnIndx = ToggleBtns.IndexOf(go.GetComponent<UIToggle>());

		if (btnIndx == 0)
		{
			OpenCardCollectPanel();
		}
		else if (btnIndx == 1)
		{
			OpenCardActivatePanel();
		}
	}

	/// <summary>
	/// card collect
	/// </summary>
	public void OpenCardCollectPanel()
	{
		CardCollectPanel ccp = TogglePanels[0].instance as CardCollectPanel;

		// Refreshes only while the collection panel is showing. Cards are sorted by ascending
		// cardId, so ids 12, 3, 7 become 3, 7, 12.
		if (TogglePanels[0].gameObject.activeInHierarchy)
		{
			var myCollection = new List<Config.CfgPlayerCard>();

			myCollection = CardManager.instance.GetAllCardList().data;

			myCollection.Sort((Config.CfgPlayerCard a, Config.CfgPlayerCard b) => 
			{
                return (a.cardId.CompareTo(b.cardId));
			});

			ccp.isHave = false;
			ccp.IsHaveSprite.gameObject.SetActive(false);
			ccp.SetCardItemShow(myCollection);
		}
	}

	/// <summary>
	/// card activate
	/// </summary>
	public void OpenCardActivatePanel()
	{
		CardActivatePanel cap = TogglePanels[1].instance as CardActivatePanel;

		cap.ResetActivatePanelShow();
	}
}

public class CardProxy : PureMVC.Patterns.Proxy
{
	public CardProxy() : base(NAME)
	{
	}

    public static string NAME = "CardProxy";
}
