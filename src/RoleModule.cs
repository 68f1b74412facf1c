/*
 * Module lifecycle: _Start registers the role proxy, the mediator (given the module's _data) and
 * the command with the facade, and _Dispose removes the same three by their NAME keys.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers.Helper;

public class RoleModule : BaseModule
{
    public RoleModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new RoleProxy());
        facade.RegisterMediator(new RoleMediator(_data));
        facade.RegisterCommand(RoleCommand.NAME, typeof(RoleCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(RoleProxy.NAME);
        facade.RemoveMediator(RoleMediator.NAME);
        facade.RemoveCommand(RoleCommand.NAME);
    }
}
