/*
 * Preview panel for a strengthening effect. The funType string is parsed as a config id and
 * applied to a role view of the current player, and a click on the mask closes the panel by its
 * resource path. The click handler is added on enable and removed on disable, so it stays attached
 * only while the panel is shown.
 */
using UnityEngine;

public class StrengthenEffectReviewPanel : Panel
{	
	
	public RoleReview roleView;	
	public GameObject _maskGo;
	
	protected override void _OnEnable()
	{
		base._OnEnable();
		Pool.GetComponent<UIEventListener>(_maskGo).onClick += _OnClickCloseBtn;
	}
	protected override void _OnDisable()
	{
		base._OnDisable();
		Pool.GetComponent<UIEventListener>(_maskGo).onClick -= _OnClickCloseBtn;
	}
	
	public override void _FunPanel(string funType)
	{
		base._FunPanel(funType);
		
		// funType must be an integer string.
		int id = int.Parse(funType);
		
		roleView.Init(PlayerManager.PlayerVO);
		roleView.UpdateStrengthenEffect(new NetProtocol.OutlookPopertyList(){property_id=(int)Config.GoodsPropertyID.強化, cfg_id = id });
	}
	
	private void _OnClickCloseBtn(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Role/strengthenEffectReviewPanel", true);
	}
}
