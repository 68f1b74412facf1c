using PrireLin.Managers.Helper;

/// <summary>
/// Registers the auction proxy and command on start and removes them on dispose.
/// </summary>
public class AuctionModule : BaseModule
{
    public AuctionModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new AuctionProxy());
        facade.RegisterCommand(AuctionCommand.NAME, typeof(AuctionCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(AuctionProxy.NAME);
        facade.RemoveCommand(AuctionCommand.NAME);
    }
}
