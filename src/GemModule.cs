using PrireLin.Managers.Helper;

/// <summary>
/// Registers the gem proxy and command on start and removes them on dispose.
/// </summary>
public class GemModule : BaseModule
{
    public GemModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new GemProxy());
        facade.RegisterCommand(GemCommand.NAME, typeof(GemCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(GemProxy.NAME);
        facade.RemoveCommand(GemCommand.NAME);
    }
}
