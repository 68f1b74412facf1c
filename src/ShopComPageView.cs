/*
 * Lays out one page of shop goods in a three-column grid with ceil(count/3) rows, for example 7
 * goods in 3 rows, and hands each goods entry and type to its MallShopItem.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ShopComPageView : MonoBehaviour
{
	public PhalanxBox pageContents;

	public void UpdateContent(List<NetProtocol.NewShopGoodsInfo> contents, int type)
	{
        pageContents.Reset(Mathf.CeilToInt(contents.Count / 3f), 3,contents.Count);
		for(int i=0;i<pageContents.items.Count;i++){
			pageContents.items[i].GetComponent<MallShopItem>().SetAllShopInfo(contents[i],type);
		}
	}
}
