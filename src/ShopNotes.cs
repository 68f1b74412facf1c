/*
 * String constants matching the notification types ShopCommand switches on.
 */
using UnityEngine;

public class ShopNotes
{
    //商店购买物品
    public const string SHOP_BUY_ITEM = "SHOP_BUY_ITEM";

    public const string SHOP_BUY_CHEA = "SHOP_BUY_CHEA";
}
