/*
 * Wires the tips feature into the PureMVC facade: _Start registers the proxy, mediator and
 * command, and _Dispose removes the same three by name.
 */
using UnityEngine;
using PureMVC.Patterns;

public class TipsModule : PrireLin.Managers.Helper.BaseModule
{
    public TipsModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new TipsProxy());
        facade.RegisterMediator(new TipsMediator(_data));
        facade.RegisterCommand(TipsCommand.NAME, typeof(TipsCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(TipsProxy.NAME);
        facade.RemoveMediator(TipsMediator.NAME);
        facade.RemoveCommand(TipsCommand.NAME);
    }
}
