/*
 * Shows one strengthen-suit row: the suit level sprite, how many of ten parts are equipped, the
 * suit attribute text, and a button that opens a preview panel for that level. SetInfo colors
 * everything white when the count reaches ten and gray otherwise. The click handler is added in
 * OnEnable and removed in OnDisable, so it is attached once per enable.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleStrengthItem : MonoBehaviour
{
	/// <summary>
	/// Number of equipped parts needed to show the suit as active.
	/// </summary>
	private const int partsCount = 10;
	public UISprite nChuizisp;
	public UISprite nLevelsp;
	public UILabel nTitleNumbertxt;
	public UILabel nNumbertxt;
	public UILabel nTitlePropertytxt;
	public UILabel nPropertytxt;
	public UIButton gotoBtn;
	public List<UIWidget> bgs = new List<UIWidget> ();
	private Config.DataStrenSuit _cfg;
	void OnEnable ()
	{
		Pool.GetComponent<UIEventListener> (gotoBtn).onClick += _OnClickGotoBtn;
	}

	void OnDisable ()
	{
		Pool.GetComponent<UIEventListener> (gotoBtn).onClick -= _OnClickGotoBtn;
	}

	void _OnClickGotoBtn (GameObject go)
	{
		// Passes the suit's strengthen level as text; this needs an earlier SetInfo call with a
		// non-null cfg.
		ManagerTemplate<UIManager>.instance.ShowUIPanel ("UI/Prefab/Role/strengthenEffectReviewPanel", false, _cfg.stren.ToString ());
	}

	/// <summary>
	/// 设置属性
	/// </summary>
	/// <param name="count">激活数量</param>
	/// <param name="cfg">套装配置.</param>
	public void SetInfo (int count, Config.DataStrenSuit cfg)
	{
		_cfg = cfg;
		if (cfg != null) {
			// The sprite is named after the level, so stren 5 gives "+5".
			nLevelsp.spriteName = "+" + cfg.stren.ToString ();
			nLevelsp.MakePixelPerfect ();
			// Example: count 7 gives the gray style, the text "7/10" and a visible button naming
			// the halo; count 10 or more hides the button.
			if (count >= partsCount) {
				gotoBtn.gameObject.SetActive (false);
				nChuizisp.color = Color.white; 
				nLevelsp.color = Color.white;
				nTitleNumbertxt.text = "[a3bed1]装备数量:";
				nTitlePropertytxt.text = "[a3bed1]激活属性:";
				nNumbertxt.text = "[44fd6c]" + count + "/" + partsCount + "[-]";
				nPropertytxt.text = "[44fd6c]" + cfg.attr + "[-]";
				foreach (var bg in bgs) {
					bg.color = Color.white;
				}
			} else {
				nChuizisp.color = Color.gray; 
				nLevelsp.color = Color.gray;
				nTitleNumbertxt.text = "[808080]装备数量:";
				gotoBtn.gameObject.SetActive (true);
				gotoBtn.SetButtonLabel ("[808080]激活可获[u][44fd6c]" + cfg.halosName + "[-][/u]", true);
				nNumbertxt.text = "[808080]" + count + "/" + partsCount + "[-]";
				nTitlePropertytxt.text = "[808080]激活属性:";
				nPropertytxt.text = "[808080]" + cfg.attr + "[-]";
				
				foreach (var bg in bgs) {
					bg.color = Color.gray;
				}
			}
		}
	}
}
