/*
 * Shows a character's outward look by loading textures onto stacked body, weapon and wing widgets,
 * and sets the nickname label and the title or badge beside it. Both UpdateEquipView overloads
 * pass their outlook entries, career, sex and nickname to UpdateRoleView. That method hides every
 * layer first, then turns on and loads each layer named by an entry's property id. If no entry
 * turned the body on, it falls back to the career's empty-body resource. Each layer's
 * TextureAssetLoader is fetched through a property that adds the component to the widget when it
 * is missing. ClearRoleView and ResetHeroView return the view to the default body.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Config;
/// <summary>
/// 46 是武器
/// 47 是衣服
/// 50 是翅膀
/// 54 是称号或者徽章
/// 人物默认资源名字：D_people
/// </summary>
public class RoleEquipView : MonoBehaviour
{
	public const string BodyTextureName="D_people";
	public UITexture wing;
	public UITexture body;
	public UITexture weapon;
	public UITexture shadow;
	public UILabel nickname;
	public UISprite badgeIcon;
	public UILabel badgeLabel;
	public Vector3 spaceNameAndBadge;
	TextureAssetLoader wLoader;
	/// <summary>
	/// Calls GetComponent on every access and stores the result in wLoader, so the field only holds
	/// whatever loader was fetched last. The weapon and body properties below work the same way.
	/// </summary>
	private TextureAssetLoader WingAssetLoader{
		get{
			wLoader=wing.GetComponent<TextureAssetLoader>();
			if(null==wLoader)
			{
				wLoader=wing.gameObject.AddComponent<TextureAssetLoader>();
			}
			return wLoader;
		}
	}

	public void ResetHeroView(){
		// Only resets when the body already has a texture; with no texture, nothing is loaded.
		if(body.mainTexture != null)
		{
			BodyAssetLoader.autoResize=true;
			body.mainTexture.name = BodyTextureName;
			BodyAssetLoader.SetAsset(BodyTextureName,null);
		}
	}


	void OnEnable()
	{
	
	}
	TextureAssetLoader weaponLoader;
	private TextureAssetLoader WeaponAssetLoader{
		get{
			weaponLoader=weapon.GetComponent<TextureAssetLoader>();
			if(null==weaponLoader)
			{
				weaponLoader=weapon.gameObject.AddComponent<TextureAssetLoader>();
			}
			return weaponLoader;
		}
	}

	TextureAssetLoader bodyLoader;
	public TextureAssetLoader BodyAssetLoader {
		get {
			bodyLoader = body.GetComponent<TextureAssetLoader> ();
			if (null == bodyLoader) {
				bodyLoader = body.gameObject.AddComponent<TextureAssetLoader> ();
			}
			return bodyLoader;
		}
	}




	public void UpdateEquipView(PlayerVO playerVo)
	{
		Dictionary<byte,NetProtocol.OutlookPopertyList> OutLookDict=playerVo.OutLookDict;
		UpdateRoleView(OutLookDict.Values,playerVo.career,playerVo.sex,playerVo.nickName);
	}

	public void UpdateEquipView(NetProtocol.PlayerAllInfo playerAllInfo)
	{
		UpdateRoleView (playerAllInfo.outlook_property, playerAllInfo.career, playerAllInfo.sex, playerAllInfo.nick_name);
	}

	public void UpdateRoleView (IEnumerable<NetProtocol.OutlookPopertyList> outlooklist, int career,int sex, string thisNickname = "")
	{
		// Every layer starts hidden, so a layer stays visible only if an entry in this call turns
		// it back on.
		weapon.gameObject.SetActive(false);
		body.gameObject.SetActive(false);
		wing.gameObject.SetActive(false);
		if (null != badgeLabel && null != badgeIcon) {
			badgeLabel.gameObject.SetActive (false);
			badgeIcon.gameObject.SetActive (false);
		}

		// The nickname is only written while its label is active in the hierarchy.
		if (null != nickname && nickname.gameObject.activeInHierarchy) {
			nickname.text=thisNickname;
		}


		Texture thetexture = new Texture ();
		if (null != shadow) {
			// The shadow is shown by default and is hidden again by any branch that shows the
			// body.
			shadow.gameObject.SetActive (true);
		}

		foreach (NetProtocol.OutlookPopertyList outlook in outlooklist) {
			// A positive fashion id takes priority over the base config id: fashion_id 0 with
			// cfg_id 1201 gives 1201, and fashion_id 3005 gives 3005.
			var showid=(outlook.fashion_id<=0)?outlook.cfg_id:outlook.fashion_id;
			int refineLevel=0;
			// The first byte of extra_data counts as a refine level, so an entry whose ids are
			// both zero is still handled when that byte is nonzero.
			if(outlook.extra_data!=null&&outlook.extra_data.Length>0)
			{
				refineLevel=outlook.extra_data[0];
			}
			if (showid != 0||refineLevel!=0) {
				switch (outlook.property_id) {
				case 47://master_clothes_cfg表
					body.gameObject.SetActive(true);
					if (null != shadow) {
						shadow.gameObject.SetActive (false);
					}
					BodyAssetLoader.autoResize=true;
					// The goods config is checked for null here, as in the weapon branch.
					Config.Goodscfg clothesgoodscfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg (showid);
					if(clothesgoodscfg != null){
						BodyAssetLoader.SetAsset (clothesgoodscfg.panelResId,null);
					}
					break;
				case 46://武器
					weapon.gameObject.SetActive(true);
					Config.Goodscfg equipgoodscfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(showid);
					if(equipgoodscfg != null){
						WeaponAssetLoader.SetAsset(equipgoodscfg.panelResId,null);
					}
				       break;
				case 50://翅膀
					wing.gameObject.SetActive(true);
					// For wings, the fashion config id comes from fashion_id, or from the first
					// extra_data byte when fashion_id is 0. A positive result loads that wing
					// fashion's small resource. Otherwise the base wing config for showid supplies
					// the panel resource.
					long wingFashionConfigId=outlook.fashion_id;
					if(wingFashionConfigId==0&&outlook.extra_data!=null&&outlook.extra_data.Length>0)
					{
						wingFashionConfigId=outlook.extra_data[0];
					}
					if(wingFashionConfigId>0)
					{
						var wingFashionCfg = ManagerTemplate<WingManager>.instance.GetWingFashionCfg(wingFashionConfigId);
						if(wingFashionCfg != null){
							WingAssetLoader.SetAsset(wingFashionCfg.resourceSmall,null);
						}
					}
					else
					{
					    WingAssetLoader.SetAsset (ManagerTemplate<WingManager>.instance.GetWingcfg (showid).panelResourceId,null);
					}
					break;
				case 52:
					body.gameObject.SetActive(true);
					if (null != shadow) {
						shadow.gameObject.SetActive (false);
					}
					BodyAssetLoader.autoResize=true;
					// This body variant comes from the cross-server battle fashion table, and sex
					// picks the men's or women's panel resource.
					BodyAssetLoader.SetAsset ((sex==ConfigGroup.SEX_MAN)?ManagerTemplate<CrossServiceBattleManager>.instance.GetFashionDataById((int)showid).manPanelResId:ManagerTemplate<CrossServiceBattleManager>.instance.GetFashionDataById((int)showid).womanPanelResId,null);
					break;
				case 54://称号或者徽章
					// Titles look up cfg_id directly, ignoring any fashion id.
					ShowTitleOrBadge(outlook.cfg_id);
				       break;
				default:
					break;
				}
			}

		}

		// The body was hidden at the start of this call, so it is still inactive only when no
		// clothing (47) or 52 entry showed it.
		if (!body.gameObject.activeSelf) {
			body.gameObject.SetActive(true);
			if (null != shadow) {
				shadow.gameObject.SetActive (false);
			}
			BodyAssetLoader.autoResize=true;
			BodyAssetLoader.SetAsset (ManagerTemplate<PlayerManager>.instance.EmptyBodyPanelResourceId(career),null);
		}


	}

	public void ReviewTitleOrBadge(long id)
	{
		ShowTitleOrBadge (id);
	}

	public void ReviewTitleOrBadge(Config.Titlecfg cfg)
	{
		ShowTitleOrBadge (cfg);
	}

	void ShowTitleOrBadge(long id)
	{
		var thetitleCfg = ManagerTemplate<DesignManager>.instance.GetTitleCfg (id);
		ShowTitleOrBadge (thetitleCfg);
	}

	void ShowTitleOrBadge(Config.Titlecfg thetitle)
	{
		// Both badge widgets are required. If either is missing, the badge state is left
		// untouched.
		if (null == badgeIcon || null == badgeLabel)
			return;
		if (null == thetitle) {
			badgeIcon.gameObject.SetActive (false);
			badgeLabel.gameObject.SetActive (false);
			return;
		}
		// An isText value of 1 shows the title as text, prefixed with its color string. Any other
		// value shows the sprite named by titleSceneId.
		if (thetitle.isText == 1) {
			badgeLabel.gameObject.SetActive (true);
			badgeIcon.gameObject.SetActive (false);
			badgeLabel.text = thetitle.color + thetitle.name;
			// The position is the nickname's position shifted left by half its width, plus
			// spaceNameAndBadge. For example, a nickname at x 0 with width 120 and an offset of
			// (10,0,0) puts the label at x -50.
			badgeLabel.transform.localPosition=nickname.transform.localPosition-new Vector3(nickname.width/2,0,0)+spaceNameAndBadge;
		} else {
			badgeLabel.gameObject.SetActive (false);
			badgeIcon.gameObject.SetActive (true);
			badgeIcon.spriteName=thetitle.titleSceneId;
			badgeIcon.MakePixelPerfect();
			badgeIcon.transform.localPosition=nickname.transform.localPosition-new Vector3(nickname.width/2,0,0)+spaceNameAndBadge;
		}
	}

	public void ClearRoleView()
	{
		// Turning off the layers and turning on the shadow matches the empty state that
		// UpdateRoleView starts from. ResetHeroView then reloads the default body resource into
		// the texture.
		body.gameObject.SetActive(false);
		if (null != shadow)
		{
			shadow.gameObject.SetActive(true);
		}
		weapon.gameObject.SetActive(false);
		wing.gameObject.SetActive(false);
		ResetHeroView ();
	}
}
