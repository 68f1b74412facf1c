/*
 * Registers the warehouse proxy, mediator and command with the facade on start and removes each by
 * name on dispose, so warehouse notes are handled only while the module runs.
 */
using PrireLin.Managers.Helper;

public class WarehouseModule : BaseModule
{
    public WarehouseModule() : base(null)
    { }

    protected override void _Start()
    {
        facade.RegisterProxy(new WarehouseProxy());
        facade.RegisterMediator(new WarehouseMediator(_data));
        facade.RegisterCommand(WarehouseCommand.NAME, typeof(WarehouseCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(WarehouseProxy.NAME);
        facade.RemoveMediator(WarehouseMediator.NAME);
        facade.RemoveCommand(WarehouseCommand.NAME);
    }
}
