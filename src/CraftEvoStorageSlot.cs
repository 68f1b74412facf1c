using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// A slot of the evolution storage: marks the chosen and the worn item and shows whether it can evolve; a click chooses its item.
/// </summary>
public class CraftEvoStorageSlot : UIStorageSlot
{
    public GameObject ChooseMark;
    public GameObject isEq;
    public ButtonHint nRedHit;

    protected override void OnClickbtnCusSlot(GameObject go)
    {
        if (slotItem != null)
        {
            Facade.Instance.SendNotification(SystemCommand.CRAFT_CHOOSE_EVOLUTION_ITEM, slotItem);
        }
    }
}
