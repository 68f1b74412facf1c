using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// A slot of the stat-reroll storage: marks the chosen and the worn item and shows whether it can be rerolled; a click chooses its item.
/// </summary>
public class CraftRefreshStorageSlot : UIStorageSlot
{
    public GameObject ChooseMark;
    public GameObject isEq;
    public ButtonHint nRedHit;

    protected override void OnClickbtnCusSlot(GameObject go)
    {
        if (slotItem != null)
        {
            Facade.Instance.SendNotification(SystemCommand.CRAFT_CHOOSE_REFRESH_ITEM, slotItem);
        }
    }
}
