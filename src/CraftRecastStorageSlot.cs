using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// A slot of the special-effect recast storage: marks the chosen and the worn item and shows whether the recast can be paid; a click chooses its item.
/// </summary>
public class CraftRecastStorageSlot : UIStorageSlot
{
    public GameObject ChooseMark;
    public GameObject isEq;
    public ButtonHint buttonHint;

    protected override void OnClickbtnCusSlot(GameObject go)
    {
        if (slotItem != null)
        {
            Facade.Instance.SendNotification(SystemCommand.CRAFT_CHOOSE_RECAST_ITEM, slotItem);
        }
    }
}
