using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// A slot of the upgrade-transfer storage: marks the chosen and the worn item; a click chooses its item.
/// </summary>
public class CraftTransferStorageSlot : UIStorageSlot
{
    public GameObject ChooseMark;
    public GameObject isEq;
    public ButtonHint nRedHit;

    protected override void OnClickbtnCusSlot(GameObject go)
    {
        if (slotItem != null)
        {
            Facade.Instance.SendNotification(SystemCommand.CRAFT_CHOOSE_TRANSFER_ITEM, slotItem);
        }
    }
}
