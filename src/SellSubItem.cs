/*
 * Sub-category button: SetData stores its config and writes the subtype name into both labels, and
 * a click sends GET_AUCTION_INFO_BY_SUB_BTN with the button itself as the body.
 */
using UnityEngine;
using PureMVC.Patterns;

public class SellSubItem : MonoBehaviour {

	public UILabel txtButtonName;
	public UILabel txtButtonName1;
	
	void Start() 
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick= OnClickedButton;
	}

	private void OnClickedButton(GameObject go)
	{
		Facade.Instance.SendNotification("GET_AUCTION_INFO_BY_SUB_BTN", this);
	}
	
	public Config.CfgAuction curCfgData;

	public void SetData(Config.CfgAuction data)
	{
		this.curCfgData = data;
		this.txtButtonName.text = data.subTypeName;
		this.txtButtonName1.text = data.subTypeName;
	}
}
