/*
 * An equipment slot with an optional extra button. Clicking it opens a tips panel for the item the
 * slot currently observes, with null as the second argument. An empty slot does nothing on click.
 */
using UnityEngine;

public class CheckEquipmentSlot : UIEquipmentSlot
{
    public UIButton btnCheckEquipmentSlot;
    // Use this for initialization
    void Start()
    {
        if (btnCheckEquipmentSlot != null)
        {
            Pool.GetComponent<UIEventListener>(btnCheckEquipmentSlot).onClick = OnClickbtnCheckEquipmentSlot;
        }
    }

    void OnClickbtnCheckEquipmentSlot(GameObject go)
    {
        InvGameItem item = observedItem;
        if (item != null)
        {
            NewNormalTips tips = ManagerTemplate<UIManager>.instance.CreateTips();
            tips.ShowTips(item, null);
        }
    }
}
