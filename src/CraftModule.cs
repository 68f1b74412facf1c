using PrireLin.Managers.Helper;

/// <summary>
/// Registers the forging proxy, mediator and command on start and removes them on dispose.
/// </summary>
public class CraftModule : BaseModule
{
    public CraftModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new CraftProxy());
        facade.RegisterMediator(new CraftMediator(_data));
        facade.RegisterCommand(CraftCommand.NAME, typeof(CraftCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(CraftProxy.NAME);
        facade.RemoveMediator(CraftMediator.NAME);
        facade.RemoveCommand(CraftCommand.NAME);
    }
}
