/*
 * Builds or reuses GoodsItem rows under this object from a list of culture configs, then asks the
 * grid to lay them out again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows are reused by index; extra rows from a longer earlier list are hidden.
/// </summary>
public class GoodsItemCreater : MonoBehaviour {

	public GameObject tempGoodsItem;
	public UIGrid grid;

	List<GameObject> goodsItemList = new List<GameObject>();
	public void Create(List<Config.GuildTreeLevelCfg> cultureInfos)
	{
		// The template stays hidden; each clone is switched on before SetInfo runs.
		tempGoodsItem.SetActive (false);
		for (int i = 0; i < cultureInfos.Count; i++) {
			if(i >= goodsItemList.Count)
			{
				GameObject objitem = NGUITools.AddChild(gameObject, tempGoodsItem);
				goodsItemList.Add(objitem);
				objitem.SetActive(true);
				objitem.GetComponent<GoodsItem>().SetInfo(cultureInfos[i]);
			}
			else
			{
				goodsItemList[i].SetActive(true);
				goodsItemList[i].GetComponent<GoodsItem>().SetInfo(cultureInfos[i]);
			}
		}
		for (int i = cultureInfos.Count; i < goodsItemList.Count; i++) {
			goodsItemList[i].SetActive(false);
		}
		// Makes UIGrid re-arrange its children on its next update.
		grid.repositionNow = true;
	}
}
