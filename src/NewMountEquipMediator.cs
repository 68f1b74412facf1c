using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;

/// <summary>
/// Follows the mount equipment: when ItemManager has applied a change (MOUNT_EQUIP_CHANGE) the
/// item tips that may show the old piece are closed and the mount red points are recomputed.
/// </summary>
public class NewMountEquipMediator : Mediator
{
    public new static string NAME = "NewMountEquipMediator";

    public NewMountEquipMediator(object data) : base(NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("MOUNT_EQUIP_CHANGE");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "MOUNT_EQUIP_CHANGE":
                ManagerTemplate<UIManager>.instance.CloseTips();
                ManagerTemplate<MountManager>.instance.UpdateRedPoint();
                break;
        }
    }
}
