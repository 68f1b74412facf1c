/*
 * On start, registers the mount command, proxy and mediator with the shared facade, along with
 * their mount equipment counterparts, and on dispose removes each of them by name.
 */
using PrireLin.Managers.Helper;
using UnityEngine;
using PureMVC.Patterns;

public class NewRideModule : BaseModule
{
    public NewRideModule() : base(null) { }

    protected override void _Start()
    {
        //注册坐骑相关
        BaseModule.facade.RegisterCommand(NewRideCommand.NAME, typeof(NewRideCommand));
        BaseModule.facade.RegisterProxy(new NewRideProxy());
        BaseModule.facade.RegisterMediator(new NewRideMediator(_data));

        //注册坐骑装备相关
        BaseModule.facade.RegisterCommand(NewMountEquipCommand.NAME, typeof(NewMountEquipCommand));
        BaseModule.facade.RegisterProxy(new NewMountEquipProxy());
        BaseModule.facade.RegisterMediator(new NewMountEquipMediator(_data));
    }

    protected override void _Dispose()
    {
        BaseModule.facade.RemoveProxy(NewRideProxy.NAME);
        BaseModule.facade.RemoveMediator(NewRideMediator.NAME);
        BaseModule.facade.RemoveCommand(NewRideCommand.NAME);

        BaseModule.facade.RemoveProxy(NewMountEquipProxy.NAME);
        BaseModule.facade.RemoveMediator(NewMountEquipMediator.NAME);
        BaseModule.facade.RemoveCommand(NewMountEquipCommand.NAME);
    }
}
