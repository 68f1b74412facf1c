/*
 * Drives the right-hand strengthening panel for one equipment slot. A caller passes an item, its
 * server strengthen info and a slot location to UpdatePreview. UpdatePreview looks up the config
 * for the next level, then fills the preview slot, level bar, property labels, success rate and
 * costs, and records whether currency and material are sufficient. The strengthen button reads
 * those flags and either opens a source panel for the missing resource or sends a strengthen
 * request for the cached location. Results come back through PlayStrengthenSuccessAni, which
 * toggles effect objects, and OnEnable and OnDisable clear effects and the preview.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class NewStrengthRightItem : UIViewBase
{
	public UIButton StrengthenMetarialButton;
	public UIButton StrengthenGoldButton;
	public UISprite UseMaterial;
	
	
	public UIButton btnHelp;
	public UIButton btnStrengthen;
	public CommonItemSlot PreviewItemSlot;
	public StrengthenLvView strLvView;
	public UILabel txtBaseCost;
	public UISprite costMeterialIcon;
	public UILabel costMeterialCount;
	public UILabel txtSuccessPrecentage;
	public UILabel txtLevelDownTip;
	public GameObject StrengthenDetail;
	public UISprite nextSpr1;
	public UISprite nextSpr2;
	
	public GameObject strengthenEffect;
	public GameObject strengthenLastEffect;
	public GameObject strengthenSuccessEffect_tips;
	public GameObject strengthenFailEffect_tips;
	public GameObject UIEffectPanel;
	
	public UILabel propertyLabel_now;
	public UILabel propertyLabel_next;
	
	public UILabel txtStrengthenHint;
	
	public ClonePrefab nCloneCheck;

	/// <summary>
	/// Item being previewed; null means nothing is selected, which UpdatePreview, ResetPreview and
	/// the strengthen button all check.
	/// </summary>
	private InvGameItem mStrengthenItem;
	private int mSaftyItem;
	
	/// <summary>
	/// Highest strengthen level, read once in Awake from PlayerManager; a config whose level is
	/// above this is treated as past the cap.
	/// </summary>
	int max_strength_lv;
	
	/// <summary>
	/// First material cost of the current config, or null when the config has none or is past the
	/// cap; the strengthen button opens its source panel when material is short.
	/// </summary>
	Config.GoodsList meterial;
	
	private int maxLv10 = 10;
	private int maxLv12 = 12;
	private int maxLv15 = 15;

	/// <summary>
	/// Local x positions for strLvView matched to caps of 10, 12 and 15 levels; any other cap falls
	/// back to the 10-level position.
	/// </summary>
	private int maxStrengthenLv10_x = -350;
	private int maxStrengthenLv12_x = -405;
	private int maxStrengthenLv15_x = -363;


	/// <summary>
	/// Both start true and are only recomputed when the item and config are non-null and within the
	/// cap; in every other case the previous values stand.
	/// </summary>
	private bool isMeterialFulfill = true;
	private bool isCurrencyFulfill = true;

	/// <summary>
	/// Config for the level after the current one (info.lv + 1), or null when no such level exists.
	/// </summary>
	private Config.NewStrengthen cachedNewStrengthen;
	private NetProtocol.StrenInfo cachedStrenInfo;
	/// <summary>
	/// Slot location sent in the strengthen request, where it is truncated to a byte.
	/// </summary>
	private int cachedLoc;

	/// <summary>
	/// True once any effect method has run since OnEnable; PlayLastEffect only shows its effect
	/// while this is still false.
	/// </summary>
	bool isRetrunedResult = false;
	
	void Awake()
	{

		max_strength_lv = ManagerTemplate<PlayerManager>.instance.MaxNewStrengthLv;

		// Assigning onClick replaces any earlier handler on each button rather than adding another
		// one.
		Pool.GetComponent<UIEventListener>(btnHelp).onClick = OnClickbtnHelp;
		Pool.GetComponent<UIEventListener>(btnStrengthen).onClick = OnClickbtnStrengthen;
		Pool.GetComponent<UIEventListener>(StrengthenMetarialButton).onClick = OnClickStrengthenMetarialButton;
		Pool.GetComponent<UIEventListener>(StrengthenGoldButton).onClick = OnClickStrengthenGoldButton;
	}
	/// <summary>
	/// 打开综合材料购买面板
	/// </summary>
	/// <param name="go">Go.</param>
	void OnClickStrengthenMetarialButton(GameObject go)
	{

		// The material id is parsed from the sprite name, so Convert.ToInt32 throws
		// FormatException if the sprite name is not a number.
		int metarialId = System.Convert.ToInt32(UseMaterial.spriteName);
		
		// Same panel path and funEx as the gold and strengthen buttons, handed to the material
		// output panel.
		CloseParam args = new CloseParam();
		
		args.name = "UI/Prefab/BackPack/RoleComPanel";
		args.funEx = "7";
		
		TipsManager.ShowMaterialOutPutPanel(metarialId,args);
	}

	void OnClickStrengthenGoldButton(GameObject go)
	{
		// Always the coin goods id, whatever currency the current config charges.
		int goldId = ConfigGroup.CURRENCY_GOODS_ID_COIN;


		CloseParam args = new CloseParam();
		
		args.name = "UI/Prefab/BackPack/RoleComPanel";
		args.funEx = "7";
		
		TipsManager.ShowMaterialOutPutPanel(goldId,args);
	}
	
	
	void OnEnable()
	{
		// Hide every effect and clear the result flag so a reopened panel starts with no leftover
		// animation.
		strengthenEffect.SetActive(false);
		strengthenLastEffect.SetActive(false);
		strengthenSuccessEffect_tips.SetActive(false);
		strengthenFailEffect_tips.SetActive(false);

		isRetrunedResult = false;
	}
	
	
	void OnDisable()
	{
		// Clears the item and effects whenever the panel is hidden, so it stays empty until
		// UpdatePreview is called again.
		ResetPreview();
	}
	
	//显示是否有绑定材料警示框
	void ShowTiShi()
	{
		// nCloneCheck.instance is cast to TiShiView, so the clone must hold that view; confirm
		// starts strengthening and cancel only hides the dialog.
		TiShiView tishi = (TiShiView)nCloneCheck.instance;
		tishi.setEvent(ComfirmDeCom, CloseDecom);
		tishi.setBtName("确 定", "取 消", 0, 0, 1, string.Empty, string.Empty);
		tishi.setDec("你所用于强化的材料中含有[ff0000]绑定[-]的材料\n绑定材料会使强化的装备变成绑定状态\n是否确定强化？",0,0);
		nCloneCheck.SetActive(true);
	}
	//若含绑定材料强化
	void ComfirmDeCom(GameObject obj)
	{
		// The request goes out before the dialog is hidden.
		StartStengthen();
		nCloneCheck.SetActive(false);
	}

	void StartStengthen()
	{
		PlayerStrenLocReq req = new PlayerStrenLocReq();
		// The click effect starts right away, before any server reply arrives.
		req.loc = (byte)cachedLoc;
		Facade.Instance.SendNotification(CraftCommand.NAME, req, "NEW_STRENGTHEN");
		
		PlayStrengthenSuccessAni(3);
	}

	void CloseDecom(GameObject obj)
	{
		nCloneCheck.SetActive(false);
	}

	void OnClickbtnStrengthen(GameObject go)
	{
		// Material is checked first, then currency; only when both suffice and an item is selected
		// is the cap checked and the request sent. For example, with a cap of 10 and a cached
		// config of level 11, the tip shows and nothing is sent.
		if (isMeterialFulfill)
		{
			if (!isCurrencyFulfill)
			{
				OnClickStrengthenGoldButton(StrengthenGoldButton.gameObject);
				return;
			}

			if (mStrengthenItem != null)
			{
				if (cachedNewStrengthen != null && cachedNewStrengthen.strengthenLevel >= max_strength_lv + 1)
				{
					TipsManager.ShowTip("已达到最大强化等级！");
					return;
				}
				StartStengthen();
			}
		}
		else
		{
			// meterial is null when the config has no material cost, so nothing opens in that
			// case.
			if (meterial != null)
			{

				int metarialId = meterial.goodsId;
				CloseParam args = new CloseParam();
				
				args.name = "UI/Prefab/BackPack/RoleComPanel";
				args.funEx = "7";
				
				TipsManager.ShowMaterialOutPutPanel(metarialId,args);
			}
		}
	}
	
	void OnClickbtnHelp(GameObject go)
	{
		TextTip.show(4);
	}
	
	public void UpdatePreview (NetProtocol.StrenInfo info,short loc)
	{
		// Keeps the item already previewed and only refreshes its strengthen info and location, as
		// after a server result.
		UpdatePreview(mStrengthenItem, info, loc);
	}
	public void UpdatePreview (InvGameItem item,
	                           NetProtocol.StrenInfo info,int loc)
	{
		this.propertyLabel_now.text = string.Empty;
		this.propertyLabel_next.text = string.Empty;
		
		
		this.cachedLoc = loc;
		this.cachedStrenInfo = info;
		
		// info.lv 4 looks up config level 5; a null info looks up level 1.
		cachedNewStrengthen = ManagerTemplate<PlayerManager>.instance.GetNewStrengthenByLv(info != null ? (info.lv + 1) : 1);
		mStrengthenItem = item;
		if (item != null)
		{
			// Within the cap, show the bar and arrows; a level-5 config passes 4 as the current
			// level to ShowStrenthenLv.
			if (cachedNewStrengthen != null && cachedNewStrengthen.strengthenLevel <= max_strength_lv)
			{
				
				StrengthenDetail.SetActive(true);
				nextSpr1.gameObject.SetActive(true);
				nextSpr2.gameObject.SetActive(true);
				strLvView.gameObject.SetActive(true);
				
				
				// Default position when the cap matches none of the three known values.
				int new_x = maxStrengthenLv10_x;
				if (maxLv10 == max_strength_lv)
				{
					new_x = maxStrengthenLv10_x;
				}
				else if (maxLv12 == max_strength_lv)
				{
					new_x = maxStrengthenLv12_x;
				}
				else if (maxLv15 == max_strength_lv)
				{
					new_x = maxStrengthenLv15_x;
				}
				
				strLvView.transform.localPosition = new Vector3(new_x, strLvView.transform.localPosition.y, strLvView.transform.localPosition.z);
				//--强化
				strLvView.ShowStrenthenLv(max_strength_lv,cachedNewStrengthen.strengthenLevel - 1, max_strength_lv);
				
			}
			else
			{
				StrengthenDetail.SetActive(false);
				strLvView.gameObject.SetActive(false);
				nextSpr1.gameObject.SetActive(false);
				nextSpr2.gameObject.SetActive(false);
			}
			
			
			PreviewItemSlot.ResetSlotStyle();
			PreviewItemSlot.UpdateCommonItemSlot(mStrengthenItem, true, true, true,
			                                     CommonItemSlot.ShowLevelType.strength, true);
			               
			// An equipped item with the same item id marks the preview slot as equipped.
			InvGameItem sameItem = ManagerTemplate<ItemManager>.instance.EquipList.Find(e => e.miteminfo.id == mStrengthenItem.miteminfo.id);
			PreviewItemSlot.UpdateEquippedIconShow(sameItem != null ? true : false);

			string colorCode = ManagerTemplate<ItemManager>.instance.GetColorCode(mStrengthenItem.itemcfg);
			// Prepends the item's colour code in NGUI bracket markup to the name that
			// UpdateCommonItemSlot just wrote.
			PreviewItemSlot.txtItemName.text = "[" + colorCode + "]" + PreviewItemSlot.txtItemName.text;
			
		}
		else
		{
			PreviewItemSlot.ResetSlotStyle();
			StrengthenDetail.SetActive(false);
			strLvView.gameObject.SetActive(false);
			nextSpr1.gameObject.SetActive(false);
			nextSpr2.gameObject.SetActive(false);
		}
		
		// Both helpers read cachedNewStrengthen, so it must be set above before these calls.
		UpdateStrengthenHint(mStrengthenItem);
		UpdateStrengthenCostAndPrecent(mStrengthenItem, cachedNewStrengthen);
	}
	public void ResetPreview()
	{
		_ResetEffect();
		
		mStrengthenItem = null;
		PreviewItemSlot.ResetSlotStyle();
		PreviewItemSlot.UpdateCommonItemSlot(null, false, CommonItemSlot.ShowLevelType.strength);
		// The level bar is reset to 0 before being hidden so it shows no stale level when next
		// displayed.
		strLvView.ShowStrenthenLv(max_strength_lv,0, max_strength_lv);
		strLvView.gameObject.SetActive(false);
		txtStrengthenHint.gameObject.SetActive(true);
		txtStrengthenHint.text = ColorConst.colorStringA + OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT11");
		StrengthenDetail.SetActive(false);
	}
	
	private void _ResetEffect()
	{
		
		strengthenEffect.SetActive(false);
		
		strengthenLastEffect.SetActive(false);
		
		strengthenSuccessEffect_tips.SetActive(false);
		
		strengthenFailEffect_tips.SetActive(false);
	}
	
	private void UpdateStrengthenHint (InvGameItem equip)
	{
		 
		// No item shows the default hint; an item with no next-level config shows the other hint;
		// otherwise the hint is hidden.
		if (equip == null)
		{
			txtStrengthenHint.gameObject.SetActive(true);
			txtStrengthenHint.text = ColorConst.colorStringA + OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT11");
		}
		else if(cachedNewStrengthen == null)
		{
			txtStrengthenHint.text = ColorConst.colorString06+OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT10");
			txtStrengthenHint.gameObject.SetActive(true);
		}
		else
		{
			txtStrengthenHint.gameObject.SetActive(false);
		}
	}
	
	private void UpdateProperList(InvGameItem equip, Config.NewStrengthen cfg, bool isMax)
	{
		if(equip == null || cfg == null)
			return;

		// The current bonus comes from the config one level below cfg; when that lookup returns
		// null the bonus is 0.
		Config.NewStrengthen lastLevel =  ManagerTemplate<PlayerManager>.instance.GetNewStrengthenByLv(cfg.strengthenLevel - 1);
		int lastLv = lastLevel != null ? lastLevel.propertyRate : 0;
		// At the cap, cfg is the current level and its own level is shown; otherwise cfg is the
		// next level and the current one is level − 1.
		int colorLv = isMax?(cfg.strengthenLevel):(cfg.strengthenLevel - 1);

		this.propertyLabel_now.text = ColorConst.colorStringC +"[b]强化+" + colorLv + "[/b]\n"
			+ColorConst.colorString06 + "强化属性加成+" + lastLv + "%\n"+ ColorConst.colorStringC;


		string pre;
		// Each line shows the property name, base value and rounded-up bonus; for example, value
		// 120 with a 15% bonus gives +18. A newline follows every line but the last.
		for(int i = 0; i < equip.mitemcfg.equipAttr.addProperty.Count; i++)
		{
			pre = i == equip.mitemcfg.equipAttr.addProperty.Count - 1 ? "" : "\n";
			propertyLabel_now.text +=
				(OTManager.instance.GetOT("property_" + equip.mitemcfg.equipAttr.addProperty[i].propertyType) + "   " +
				 equip.mitemcfg.equipAttr.addProperty[i].propertyValue) + ColorConst.colorString06 + "   +" +
					Mathf.CeilToInt(equip.mitemcfg.equipAttr.addProperty[i].propertyValue *(lastLv / 100f)) + "[-]" + pre;
		}
	
		if(isMax)
		{
			this.propertyLabel_next.text = string.Empty;
		}
		else
		{
			this.propertyLabel_next.text = "+" + cfg.strengthenLevel + "\n" +
				"+" + cfg.propertyRate + "%\n";

			// Next-level bonus per property with the same rounding; for example, 120 at 20% gives
			// +24.
			for(int i = 0; i < equip.mitemcfg.equipAttr.addProperty.Count; i++)
			{
				pre = i == equip.mitemcfg.equipAttr.addProperty.Count - 1 ? "" : "\n";
				propertyLabel_next.text +=
					("+" + Mathf.CeilToInt(equip.mitemcfg.equipAttr.addProperty[i].propertyValue *(cfg.propertyRate / 100f)) + "") + pre;
			}

		}
	}
	
	private void UpdateStrengthenCostAndPrecent (InvGameItem equip, Config.NewStrengthen cfg)
	{
		if(equip == null)
		{
			propertyLabel_now.text = string.Empty;
			propertyLabel_next.text = string.Empty;
		}
		else
		{
			if (cfg == null)
			{
				// With no next-level config, properties are shown for the max level from
				// PlayerManager, with the next column left empty.
				Config.NewStrengthen maxCfg = ManagerTemplate<PlayerManager>.instance.GetNewStrengthenByLv(ManagerTemplate<PlayerManager>.instance.MaxNewStrengthLv);
				if (maxCfg != null)
					UpdateProperList(equip, maxCfg,true);
			}
			else
			{
				UpdateProperList(equip, cfg,false);
			}
		}
		// When the item or config is missing, the costs, flags and meterial keep their previous
		// values.
		if(equip == null || cfg == null)
		{
			return;
		}
		
		meterial = null;
		if (cfg.strengthenLevel <= max_strength_lv)
		{
			isCurrencyFulfill = true;
			isMeterialFulfill = true;
			// upChance is in hundredths of a percent: 2550 shows as 25.5%.
			float precent = (float)cfg.upChance / 100;
			
			txtSuccessPrecentage.text = precent.ToString() + "%";
			// A zero downChance selects one level-down text; any other value selects the other
			// one.
			if(cfg.downChance == 0)
			{
				txtLevelDownTip.text = ColorConst.colorString06 + OTManager.Get("CRAFT_STRENTHEN_LEVEL_DOWN1");
			}
			else
			{
				txtLevelDownTip.text = ColorConst.colorString04 + OTManager.Get("CRAFT_STRENTHEN_LEVEL_DOWN2");
			}
			
			// Only the first currency cost and the first goods cost are checked and shown.
			if (cfg.costCurs.Count > 0)
			{
				string countText = SimpleCalculator.FormatNum_Tenthousand(cfg.costCurs[0].value, "f2");
				// Short currency colours the amount with colorString07 and clears
				// isCurrencyFulfill.
				if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(cfg.costCurs[0].type) < cfg.costCurs[0].value)
				{
					txtBaseCost.text = ColorConst.colorString07 + countText;
					isCurrencyFulfill = false;
				}
				else
				{
					txtBaseCost.text = ColorConst.colorStringA + countText;
				}
			}
			if (cfg.costGoods.Count > 0)
			{
				meterial = cfg.costGoods[0];
				Goodscfg goodcfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.costGoods[0].goodsId);
				if (goodcfg != null)
				{
					ManagerTemplate<AniResManager>.instance.SetItemIcon(costMeterialIcon, goodcfg.icon, false);
				}
				
				int currencyCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cfg.costGoods[0].goodsId);
				// Short material colours the owned count with colorString07 and clears
				// isMeterialFulfill; for example, 3 owned against 5 needed shows 3/5.
				if (currencyCount < cfg.costGoods[0].num)
				{
					costMeterialCount.text = ColorConst.colorString07 + currencyCount + ColorConst.colorStringA + "/" + cfg.costGoods[0].num;
					isMeterialFulfill = false;
				}
				else
				{
					costMeterialCount.text = ColorConst.colorStringA + currencyCount + "/" + cfg.costGoods[0].num;
				}
			}
		}
	}
	
	public void PlayStrengthenSuccessAni(int type)
	{
		// Type 1 is success, 2 is failure and 3 is the click; any other value does nothing. The
		// methods are called by name, so renaming them breaks these calls.
		if(type == 1)
		{
			Invoke("PlaySuccessEffect", 0f);
			
		}
		else if(type == 2)
		{
			Invoke("PlayFailEffect", 0f);
			
		}
		else if(type == 3)
		{
			Invoke("PlayClickEffect", 0);
			
		}
		
	}
	
	public void PlaySuccessEffect()
	{
		// Switching both tips off before turning one on means a tip that is already showing is
		// disabled and re-enabled, so its enable logic runs again.
		strengthenFailEffect_tips.SetActive(false);
		strengthenSuccessEffect_tips.SetActive(false);
		
		strengthenSuccessEffect_tips.SetActive(true);
		isRetrunedResult = true;
	}
	public void PlayFailEffect()
	{
		strengthenSuccessEffect_tips.SetActive(false);
		strengthenFailEffect_tips.SetActive(false);
		
		strengthenFailEffect_tips.SetActive(true);
		isRetrunedResult = true;
	}
	public void PlayClickEffect()
	{
		strengthenLastEffect.SetActive(false);
		// The lingering effect is scheduled half a second later and appears only if
		// isRetrunedResult is false at that moment.
		Invoke("PlayLastEffect", 0.5f);
		
		
		strengthenEffect.SetActive(false);
		// Off then on restarts the effect even if it is already active.
		strengthenEffect.SetActive(true);
		isRetrunedResult = true;
	}
	
	/**在强化中*/
	private void PlayLastEffect()
	{
		if(isRetrunedResult == false)
		{
			// Unity's object check skips an effect object that has been destroyed.
			if(strengthenLastEffect)
			{
				strengthenLastEffect.SetActive(true);
			}
		}
	}
}
