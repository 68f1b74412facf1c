/*
 * Wires the dungeon PureMVC parts into the facade on start and removes each of them by its NAME on
 * dispose. The command is registered by type, so the facade builds a new DungeonsCommand for each
 * notification.
 */
using PrireLin.Managers.Helper;

public class DungeonsModule : BaseModule
{
    public DungeonsModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new DungeonsProxy());
        facade.RegisterMediator(new DungeonsMediator(_data));
        facade.RegisterCommand(DungeonsCommand.NAME, typeof(DungeonsCommand));
    }

    override protected void _Dispose()
    {
        facade.RemoveProxy(DungeonsProxy.NAME);
        facade.RemoveMediator(DungeonsMediator.NAME);
        facade.RemoveCommand(DungeonsCommand.NAME);
    }
}
