using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// A slot of the strengthen storage: marks the chosen item and shows whether it can be
/// strengthened; a click chooses its item, a click on an empty slot only refreshes the marks.
/// </summary>
public class CraftStrengthenStorageSlot : UIStorageSlot
{
    public GameObject checkmark;
    public ButtonHint nRedHit;

    protected override void OnClickbtnCusSlot(GameObject go)
    {
        if (slotItem != null)
        {
            Facade.Instance.SendNotification(SystemCommand.CRAFT_CHOOSE_STRENGTHEN_EQUIP, slotItem);
        }
        else
        {
            Facade.Instance.SendNotification(SystemCommand.CRAFT_CHOOSE_EMPTY_EQUIP_SLOT);
        }
    }
}
