/*
 * Registers the VIP proxy, mediator and command with the facade on start and removes each by name
 * on dispose, so the VIP notes are handled only between the two.
 */
using PrireLin.Managers.Helper;

public class VipModule : BaseModule
{
    public VipModule() : base(null)
    { }

    protected override void _Start()
    {
        facade.RegisterProxy(new VipProxy());
        facade.RegisterMediator(new VipMediator(_data));
        facade.RegisterCommand(VipCommand.NAME, typeof(VipCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(VipProxy.NAME);
        facade.RemoveMediator(VipMediator.NAME);
        facade.RemoveCommand(VipCommand.NAME);
    }
}
