/*
 * Search popup. Clicking search collects the name field and one value per colour toggle, sends
 * them as a string list with GET_AUCTION_INFO_BY_SEARCH, and then closes the popup; cancel only
 * closes it.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class SellSearchPanel : Panel {
	public UIInput inputItemName;
	public UIButton btnSearch;
	public UIButton btnCancel;

	public List<UIToggle> togColorList;

	protected override void _Start()
	{
		Pool.GetComponent<UIEventListener>(btnSearch).onClick = OnClickedSearch;
		Pool.GetComponent<UIEventListener>(btnCancel).onClick = OnClickedCancel;
	}
		
	private void OnClickedCancel(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel(ResConfig.SELL_BUY_SEARCH_PANEL, true);
	}

	private void OnClickedSearch(GameObject go)
	{
		List<string> searchParams = new List<string>();
		searchParams.Add(this.inputItemName.value);
		for(int i = 0; i < this.togColorList.Count; i++)
		{
			// A checked toggle contributes the part of its GameObject name after the first
			// underscore, so toggle names need one; an unchecked toggle adds "-1", keeping list
			// positions aligned with the toggles.
			searchParams.Add(this.togColorList[i].value ? this.togColorList[i].name.Split('_')[1] : "-1");
		}
		
		if (searchParams.Count == 0 && inputItemName.value.Trim().Length == 0)return;
		
		Facade.Instance.SendNotification("GET_AUCTION_INFO_BY_SEARCH", searchParams);
		
		this.OnClickedCancel(null);
	}
}
