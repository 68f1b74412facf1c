/*
 * Plugs the check-player feature into the shared facade. _Start registers the proxy, the mediator
 * and the command. _Dispose removes the same three by their NAME keys.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers.Helper;

public class CheckPlayerModule : BaseModule
{
    public CheckPlayerModule()
        : base(null)
    { }
    protected override void _Start()
    {
        BaseModule.facade.RegisterProxy(new CheckPlayerProxy());
        BaseModule.facade.RegisterMediator(new CheckPlayerMediator(_data));
        BaseModule.facade.RegisterCommand(CheckPlayerCommand.NAME, typeof(CheckPlayerCommand));
    }
    protected override void _Dispose()
    {
        BaseModule.facade.RemoveProxy(CheckPlayerProxy.NAME);
        BaseModule.facade.RemoveMediator(CheckPlayerMediator.NAME);
        BaseModule.facade.RemoveCommand(CheckPlayerCommand.NAME);
    }
}
