/*
 * Displays one currency or item amount with its icon, taking every setting from a CurrencyParam
 * through Init. Init resolves the icon index and goods id, then calls Refresh. Refresh picks the
 * label and switches icons, loading an item icon when the index is 0. It colours the amount red
 * when the player cannot afford it and the param allows that check. The optional material button
 * opens the material source panel for the stored goods id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CurrencyOption : UIViewBase
{
	public List<UISprite> iconList;
	public UIButton MaterialButton;

	public UILabel value;
	public string currencyType; // 拥有的货币类型
	public int currencyValue; // 拥有的货币数量
	public int currencyIndex;
	private int goodsId;
	static public Color grayColor = new Color(163 / 255f, 190 / 255f, 209 / 255f);
	
	/// <summary>
	/// Last icon index whose sprites were switched; it starts at -1, so the first Refresh sets
	/// every icon.
	/// </summary>
	private int lastCurrenyIndex = -1;

	public void Init(CurrencyParam currecnyParam, bool showMaterialGetWay = false, bool omit = false, bool justShowADecimalPoint = false)
	{
		// A null param leaves the previous display unchanged.
		if (currecnyParam == null) return;
		currencyType = currecnyParam.currencyType;
		currencyIndex = CurrencyUtil.P2V(currecnyParam.currencyType);
		currencyValue =  currecnyParam.value;
		goodsId = CurrencyUtil.P2G(currecnyParam.currencyType);
		Refresh(currecnyParam, showMaterialGetWay, omit, justShowADecimalPoint);
	}

	private void Start()
	{
		UIEventListener.Get(this.MaterialButton.gameObject).onClick = this.OnClickMaterial;
	}

	private void OnClickMaterial(GameObject go)
	{
		// A goods id of 0 has no material source to show, so the click does nothing.
		if(goodsId == 0) return;
		TipsManager.ShowMaterialOutPutPanel(goodsId, new CloseParam());
	}

	private void Refresh(CurrencyParam currecnyParam, bool showMaterialGetWay, bool omit, bool justShowADecimalPoint)
	{
		this.MaterialButton.gameObject.SetActive(false);
		if (showMaterialGetWay)
		{
			this.MaterialButton.gameObject.SetActive(true);
			UIEventListener.Get(this.MaterialButton.gameObject).onClick = this.OnClickMaterial;
		}
		//参数
		bool isInvalid = currecnyParam.isInvalid;
		bool isNumShort = currecnyParam.isNumShort;
		Color maskColor = currecnyParam.maskColor;
		UILabel refreshValueLabel;
		// When the caller supplies its own label, the amount goes there and this view's label is
		// blanked, leaving one visible number.
		if (currecnyParam.valueLabel != null)
		{
			refreshValueLabel = currecnyParam.valueLabel;
			this.value.text = string.Empty;
		}
		else
		{
			refreshValueLabel = this.value;
		}
		refreshValueLabel.pivot = currecnyParam.pricePivot;
		refreshValueLabel.gameObject.SetActive(currecnyParam.showPrice);
		int spriteCount = this.iconList.Count;
		if (currencyIndex < spriteCount)
		{
			// A missing sprite slot falls back to index 0, which loads an item icon below.
			if (this.iconList[currencyIndex] == null)
			{
				currencyIndex = 0;
			}
			else
			{
				this.iconList[currencyIndex].gameObject.SetActive(currecnyParam.showIcon);	
			}
		}
		if (lastCurrenyIndex != currencyIndex)
		{
			lastCurrenyIndex = currencyIndex;
			for (int i = 0; i < spriteCount; i++)
			{
				UISprite iconSprite = this.iconList[i];
				if (iconSprite == null)
				{
					continue;
				}
				iconSprite.gameObject.SetActive(i == currencyIndex && currecnyParam.showIcon);
			}
		}
		// Index 0 treats currencyType as a numeric item id, parsed with Convert.ToInt32. It draws
		// the icon in sprite slot 16, with a background unless the item is flagged as having none.
		if (currencyIndex == 0)
		{
			UISprite itemIconSprite = null;
			itemIconSprite = this.iconList[16];
			itemIconSprite.gameObject.SetActive(currecnyParam.showIcon);
			var noBg = ItemManager.instance.HasNoBg(Convert.ToInt32(currecnyParam.currencyType));
			AniResManager.instance.SetItemIcon(itemIconSprite, currecnyParam.currencyType, !noBg);
		}
		// A negative amount clears the text and skips the colour and font steps.
		if (this.currencyValue < 0)
		{
			refreshValueLabel.text = string.Empty;
			return;
		}
		string valueStr = CurrencyUtil.GetCurrencyNum(this.currencyValue, true, omit, justShowADecimalPoint);
		// The amount turns red only when isInvalid is false and the player's balance is below it;
		// for example, a balance of 40 against an amount of 50 gives red.
		if (!isInvalid && !(ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(currecnyParam.currencyType) >= this.currencyValue))
		{
			maskColor = Color.red;
		}
		refreshValueLabel.text = currecnyParam.bbcode + valueStr;
		// A fontSize of 0, the default, keeps the label's current size.
		if (currecnyParam.fontSize != default(int))
		{
			refreshValueLabel.fontSize = currecnyParam.fontSize;
		}

		if (currecnyParam.useMaskColor)
		{
			refreshValueLabel.color = maskColor;
		}
	}
}
