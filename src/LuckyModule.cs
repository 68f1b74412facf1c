/*
 * On start, wires the lucky feature's proxy, mediator and command into the shared facade. On
 * dispose, it removes all three by their names.
 */
using UnityEngine;
using PrireLin.Managers.Helper;
using PureMVC.Interfaces;

public class LuckyModule : BaseModule
{

    public LuckyModule() : base (null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new LuckyProxy());
        facade.RegisterMediator(new LuckyMediator(_data));
        facade.RegisterCommand(LuckyCommand.NAME, typeof(LuckyCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(LuckyProxy.NAME);
        facade.RemoveMediator(LuckyMediator.NAME);
        facade.RemoveCommand(LuckyCommand.NAME);
    }
}
