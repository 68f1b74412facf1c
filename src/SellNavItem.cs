/*
 * Category button in the sell hall navigation. A click collapses and unticks the previously
 * clicked category, resets this category's sub buttons and sends GET_AUCTION_INFO_BY_NAV_BTN with
 * its config. A static field remembers the last clicked button across all instances. SetData adds
 * a sub button for a config with a nonzero type and auto-clicks a type-0 config.
 */
using UnityEngine;
using PureMVC.Patterns;
using Config;
using PrireLin.Managers;

public class SellNavItem : MonoBehaviour {

	public UIPlayTween tweenParent;
	public TweenScale tweenChild;
	public UILabel txtName;
	public GameObject childTemplate;
	public UIGrid subButtonList;
	
	public CfgAuction curCfgData;
	
	void Start() 
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick = OnClickedNavButton;	
	}

	void OnDestroy()
	{
		SellNavItem.lastClickedNavBtn = null;
	}

	/// <summary>
	/// Shared by all category buttons; cleared whenever any one of them is destroyed.
	/// </summary>
	public static SellNavItem lastClickedNavBtn;
	
	public void OnClickedNavButton(GameObject go)
	{
		if (SellNavItem.lastClickedNavBtn != null && SellNavItem.lastClickedNavBtn != this)
		{
			// The previous category's tween is reversed only if its child list is showing.
			if (SellNavItem.lastClickedNavBtn.tweenChild.gameObject.activeInHierarchy)
			{
				SellNavItem.lastClickedNavBtn.tweenParent.Play(false);
			}
			
			SellNavItem.lastClickedNavBtn.GetComponent<UIToggle>().value = false;
		}
		
		SellNavItem.lastClickedNavBtn = this;
		
		this._SetFocus();
		
		Facade.Instance.SendNotification("GET_AUCTION_INFO_BY_NAV_BTN", curCfgData);
	}
	
	private void _SetFocus()
	{
		{
			for(int i =0; i < subButtonList.transform.childCount; i++)
			{
				GameObject parentChild = subButtonList.transform.GetChild(i).gameObject;
				// For each visible sub button the activate objects are hidden and the deactivate
				// objects shown, reversing what its toggle turns on.
				if (parentChild.activeSelf)
				{
					foreach(GameObject child in parentChild.GetComponent<UIToggledObjects>().activate)
					{
						child.gameObject.SetActive(false);
					}
			
					foreach(GameObject child in parentChild.GetComponent<UIToggledObjects>().deactivate)
					{		
						child.gameObject.SetActive(true);
					}
				}
			}
		}
	}
	
	public void SetData(CfgAuction data)
	{
		curCfgData = data;
		
		this.tweenParent.tweenGroup = data.typeNo;
		this.tweenChild.tweenGroup = data.typeNo;
		
		this.txtName.text = data.typeName;
		this.childTemplate.SetActive(false);
		
		// A type-0 config selects this category at once through a call with a null GameObject,
		// which sends its query during setup.
		if (data.type != 0)
		{
			this.UpdateSubButton(data);
		}
		else
		{
			gameObject.GetComponent<UIToggle>().value = true;
			this.OnClickedNavButton(null);
		}
	}
	
	public CfgAuction GetData()
	{
		return this.curCfgData;
	}
	
	public void UpdateSubButton(CfgAuction data)
	{
		// Each call clones one more sub button beside the template, so a category fed several
		// configs gets one per config.
		GameObject child = NGUITools.AddChild(this.childTemplate.gameObject.transform.parent.gameObject, this.childTemplate);
		child.GetComponent<SellSubItem>().SetData(data);
		child.SetActive(true);
		
		this.subButtonList.Reposition();
	}
}
