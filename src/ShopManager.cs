/*
 * Groups the NPC shop config rows by shopId into per-shop tables at Init and answers shop-name and
 * per-shop table lookups. Init must run before either lookup, because both read the data it loads.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using Config;

public class ShopManager
{
    private NpcShopTbl npcShopTbl;
    private Dictionary<int,NpcShopTbl>  shopTblDic = new Dictionary<int,NpcShopTbl>();
	public string ShopOpenIndex = string.Empty;
    public bool isNeedReposition;
    public int CurSelectShopPage = 0;
	
	
	public ShopManager()
    {
        if (_instance != null)
        {
            throw new UnityException(
                "Error: Please use instance to get NpcManager."
            );
        }        
    }
    private static ShopManager _instance = new ShopManager();
	/// <summary>
    /// 通过该单例访问类
    /// </summary>
    public static ShopManager instance
    {
        get { return _instance; }
    }
    public void Init()
    {
        npcShopTbl = ConfigDataManage.getInstance().NpcShopTbl;
        // Clearing first lets Init run again without adding the rows twice.
        shopTblDic.Clear();
        for (int i = 0; i < npcShopTbl.data.Count; i++)
        {
            NpcShopTemplate tbl = npcShopTbl.data[i];
            if (shopTblDic.ContainsKey(tbl.shopId))
            {
                shopTblDic[tbl.shopId].data.Add(tbl);
            }
            else
            {
                // Each shop gets its own new table that holds its rows in config order.
                NpcShopTbl tmpTable = NpcShopTbl.CreateInstance<NpcShopTbl>();
                tmpTable.data = new List<NpcShopTemplate>();
                tmpTable.data.Add(tbl);
                shopTblDic[tbl.shopId] = tmpTable;
            }
        }
    }
	
	public  string getShopName(int id)
    {
        // Scans the full config rather than the grouped dictionary and returns the name from the
        // first row with that shopId; an unknown ID gives an empty string.
        for (int i = 0; i < npcShopTbl.data.Count; i++)
        {
            NpcShopTemplate tbl = npcShopTbl.data[i];
            if (tbl.shopId == id)
            {
                return tbl.shopName;
            }
        }
        return string.Empty;
    }

    public NpcShopTbl getShopTbl(int id)
    {
        if (shopTblDic.ContainsKey(id))
        {
            return shopTblDic[id];
        }
        // An unknown shop ID gives null.
        return null;
     }
}
