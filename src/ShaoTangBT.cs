/*
 * One battle row of a sweep result: a numbered title and the battle's awards. Awards whose goods
 * id divided by 10000 is 29 go to the currency widgets, and all others go to the item slots. Both
 * lists are preallocated, and awards beyond their count are dropped.
 */
using System.Collections.Generic;
using PrireLin;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class ShaoTangBT : MonoBehaviour
{
	public UILabel nTitle;
	public UILabel nDec;

	public List<ClonePrefab> nMoneyList = new List<ClonePrefab>();

	public List<ClonePrefab> nItemList = new List<ClonePrefab>();

    /// <summary>
    /// Number words for the title; setInfo only uses entries for ids below 21.
    /// </summary>
    private string[] mStrNum = new string[] {"一","二","三","四","五","六","七","八","九","十","十一","十二","十三","十四","十五","十六","十七","十八","十九","二十","二十一","二十二","二十三"};

	/// <summary>
	/// Hides all widgets and shows the no-items text; setInfo clears that text only when a
	/// non-currency award appears.
	/// </summary>
	private void Clear()
    {
        for (int i = 0; i < nMoneyList.Count; i++)
        {
            nMoneyList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < nItemList.Count; i++)
        {
            nItemList[i].gameObject.SetActive(false);
        }

        nDec.text = "[868686]本次扫荡未获得任何物品";
    }

	public void setInfo(MainLineAward aw, int id)
	{
		// The title uses mStrNum[id-1]; for example, id 3 reads entry 2. Ids of 21 and above get a
		// fixed title.
		if(id < 21)
		{
			nTitle.text = "第" + mStrNum[id-1] + "战";
		}
		else
		{
			nTitle.text = "第N战";
		}
		int moneyId = 0;
		int itemId = 0;
		Clear();
		for (int i = 0; i < aw.awards.Length; i++)
		{
			Config.Goodscfg goodsCfg = ItemManager.instance.GetGoodsCfg(aw.awards[i].type);
			// Awards with no goods config are skipped entirely.
			if (goodsCfg != null)
			{
				// Integer division: for example, 290005 / 10000 is 29, so that award is treated as
				// currency.
				if(aw.awards[i].type / 10000 == 29)
				{
					if(moneyId < nMoneyList.Count)
					{
						nMoneyList[moneyId].gameObject.SetActive(true);
						((CurrencyOption)nMoneyList[moneyId].instance).Init(CurrencyParam.Create(aw.awards[i].type, aw.awards[i].num), false, false, false);
						++moneyId;
					}
				}
				else
				{
					nDec.text=string.Empty;
					if(itemId < nItemList.Count)
					{
						CommonItemSlot item = (CommonItemSlot)nItemList[itemId].instance;
						nItemList[itemId].gameObject.SetActive(true);
						item.UpdateSlotWithNum(aw.awards[i].type, Vector3.zero, aw.awards[i].num, item.txtItemName);
						item.txtItemNum.gameObject.SetActive(true);
						++itemId;
					}
				}
			}
		}
	}
}
