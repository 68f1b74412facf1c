using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// A slot of the spirit-infusion storage: marks the chosen item; a click chooses its item.
/// </summary>
public class CraftZhuLingStorageSlot : UIStorageSlot
{
    public GameObject ChooseMark;

    protected override void OnClickbtnCusSlot(GameObject go)
    {
        if (slotItem != null)
        {
            Facade.Instance.SendNotification(SystemCommand.CRAFT_CHOOSE_ZHULING_ITEM, slotItem);
        }
    }
}
