/// <summary>
/// Backpack grid slot. Resetting it hides the mask and cannot-recover icons, and clicking an
/// occupied slot sends BACKPACK_SELECT_ITEM with its item.
/// </summary>
public class BackpackSlot : UIStorageSlot
{
    protected override void _ResetSlot()
    {
        iconMask.SetActive(false);
        iconCantRecover.SetActive(false);
    }

    protected override void OnClickbtnCusSlot(UnityEngine.GameObject go)
    {
        if (slotItem != null)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification(BackPackNotes.BACKPACK_SELECT_ITEM, slotItem);
        }
    }
}
