/*
 * Registers the social proxy, mediator and command with the facade on start, and removes the same
 * three by name on dispose.
 */
using PrireLin.Managers.Helper;
using PrireLin.Managers;
using UnityEngine;

public class Social_NewModule : BaseModule
{
    protected override void _Start()
    {
        facade.RegisterProxy(new Social_NewProxy());
        // The module's _data is passed to the mediator's constructor.
        facade.RegisterMediator(new Social_NewMediator(_data));
        facade.RegisterCommand(Social_NewCommand.NAME, typeof(Social_NewCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(Social_NewProxy.NAME);
        facade.RemoveMediator(Social_NewMediator.NAME);
        facade.RemoveCommand(Social_NewCommand.NAME);
    }
}
