/*
 * A potion storage slot. Clicking its button sends TOWN_SELECT_USE_POTION through the PureMVC
 * facade with the slot's observed item, and an empty slot sends nothing.
 */
using UnityEngine;
using PureMVC.Patterns;
using PrireLin;

public class PotionStorageSlot : UIStorageSlot
{
	public UIButton btnPotionStorageSlot;
    protected override void _InitSlot()
    {
        Pool.GetComponent<UIEventListener>(this.btnPotionStorageSlot).onClick = OnClickbtnPotionStorageSlot;
    }

    private void OnClickbtnPotionStorageSlot(GameObject go)
    {
        InvGameItem item = this.observedItem;
        if(item != null)
        {
            Facade.Instance.SendNotification("TOWN_SELECT_USE_POTION", item);
        }

    }


}
