/*
 * The note's Type picks the proxy call, and Body is cast to that call's request, so a mismatched
 * body throws InvalidCastException; any other Type does nothing.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

/// <summary>
/// Routes mount equipment actions by notification type to NewMountEquipProxy.
/// </summary>
public class NewMountEquipCommand : SimpleCommand
{
    public static string NAME = "NewMountEquipCommand";

    public override void Execute(INotification notification)
    {
        // proxy is null when the retrieved proxy is not a NewMountEquipProxy.
        NewMountEquipProxy proxy = Facade.RetrieveProxy(NewMountEquipProxy.NAME) as NewMountEquipProxy;
        switch (notification.Type)
        {
            case "PUT_ON_MOUNT_EQUIP":
                proxy.PutOnMountEquip((MountPutOnEquipReq)notification.Body);
                break;
            case "TAKE_OFF_MOUNT_EQUIP":
                proxy.TakeOffMountEquip((MountTakeOffEquipReq)notification.Body);
                break;
        }
    }
}
