using UnityEngine;

/// <summary>
/// The place on the strengthen page that shows the chosen equipment; null empties it.
/// </summary>
public class CraftPlace : MonoBehaviour
{
    public CommonItemSlot itemSlot;

    public void UpdatePlace(InvGameItem item)
    {
        if (itemSlot == null) return;
        if (item == null)
        {
            itemSlot.ResetSlotStyle();
            return;
        }
        itemSlot.UpdateCommonItemSlot(item, true);
    }
}
