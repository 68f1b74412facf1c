/*
 * Sits on each scroll-list cell and passes the cell's item id to its PointShopItem, ignoring
 * whether that entry can be exchanged.
 */
using UnityEngine;
using Config;
using PrireLin.Managers;
using NetProtocol;
using System.Security.Cryptography;

public class PointShopScrollView : MonoBehaviour
{
   
    public PointShopItem mPointShopItem;

    public void SetData(int iItemId)
    {
        InitItem(iItemId);
    }

    private void InitItem(int iItemId)
    {
        mPointShopItem.UpdateInfo(iItemId);
        
    }
}
