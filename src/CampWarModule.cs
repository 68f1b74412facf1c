/*
 * Registers the camp-war proxy, mediator and command on start and removes all three on dispose.
 * _Start must run before any CampWarCommand notification, because the command retrieves the proxy
 * by name.
 */
using PrireLin.Managers.Helper;

public class CampWarModule : BaseModule
{
    public CampWarModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new CampWarProxy());
        facade.RegisterMediator(new CampWarMediator(_data));
        facade.RegisterCommand(CampWarCommand.NAME, typeof(CampWarCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(CampWarProxy.NAME);
        facade.RemoveMediator(CampWarMediator.NAME);
        facade.RemoveCommand(CampWarCommand.NAME);
    }
}
