/*
 * Wraps a CommonItemSlot as a selectable trade entry, showing MaskBoard while it is selected and
 * relaying the slot's click event.
 */
using UnityEngine;

public class TransactionItem : MonoBehaviour
{

    public CommonItemSlot Item;

    public bool IsSelectItem;



    public event UIEventListener.VoidDelegate OnClickCommonItemSlot;

    void Start()
    {
        // Only handlers subscribed before Start are relayed, because the event's delegate value at
        // this moment is what gets added to the slot.
        Item.OnClickCommonItemSlot += OnClickCommonItemSlot;
    }

    public void SetSelectState(bool isSelect)
    {
        MaskBoard.SetActive(isSelect);
        IsSelectItem = isSelect;
    }

    public GameObject MaskBoard;


    public void UpdateCommonItemSlot(InvGameItem cfg,bool showTips)
    {
        Item.UpdateCommonItemSlot(cfg, showTips,CommonItemSlot.ShowLevelType.strength);
    }

    public void ResetSlotStyle()
    {
        Item.ResetSlotStyle();
    }
}
