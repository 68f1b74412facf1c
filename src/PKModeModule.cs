/*
 * Registers the PK mode proxy, mediator and command with the facade on start, and removes them by
 * the same names on dispose. The command is registered by type, so PureMVC creates a fresh
 * instance for each notification.
 */
using PrireLin.Managers.Helper;
using UnityEngine;

public class PKModeModule : BaseModule
{
    public PKModeModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new PKModeProxy());
        facade.RegisterMediator(new PKModeMediator(_data));
        facade.RegisterCommand(PKModeCommand.NAME, typeof(PKModeCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(PKModeProxy.NAME);
        facade.RemoveMediator(PKModeMediator.NAME);
        facade.RemoveCommand(PKModeCommand.NAME);
    }
}
