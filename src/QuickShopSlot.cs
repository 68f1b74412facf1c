/*
 * Quick-shop storage slot that turns its tips on each time it is enabled.
 */
using UnityEngine;
using PrireLin.Managers;

public class QuickShopSlot  : UIStorageSlot
{
    void OnEnable()
    {
		isShowTips = true;
    }

    protected override void OnClickbtnCusSlot(GameObject go)
    {
		if(observedItem != null)
		{
		}
    }
}
