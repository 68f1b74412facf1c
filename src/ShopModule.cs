/*
 * Shop module lifecycle. Start registers ShopProxy, ShopMediator and ShopCommand with the facade,
 * and Dispose removes the same three by their names.
 */
using PrireLin.Managers.Helper;

public class ShopModule : BaseModule
{
    public ShopModule() : base(null)
    {

    }
    protected override void _Start()
    {
        facade.RegisterProxy(new ShopProxy());
        facade.RegisterMediator(new ShopMediator(_data));
        facade.RegisterCommand(ShopCommand.NAME, typeof(ShopCommand));
    }
    protected override void _Dispose()
    {
        facade.RemoveProxy(ShopProxy.NAME);
        facade.RemoveMediator(ShopMediator.NAME);
        facade.RemoveCommand(ShopCommand.NAME);
    }
}
