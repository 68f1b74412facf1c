/*
 * Registers the mall proxy, mediator and command on start, and removes them by name on dispose.
 */
using PrireLin.Managers.Helper;

public class MallModule : BaseModule
{

    public MallModule() : base(null)
    {

    }

    protected override void _Start()
    {
        facade.RegisterProxy(new MallProxy());
        facade.RegisterMediator(new MallMediator(_data));
        facade.RegisterCommand(MallCommand.NAME, typeof(MallCommand));
    }

    /// <summary>
    /// Undoes each registration made in _Start.
    /// </summary>
    protected override void _Dispose()
    {
		facade.RemoveProxy (MallProxy.NAME);
		facade.RemoveMediator (MallMediator.NAME);
		facade.RemoveCommand (MallCommand.NAME);
    }
}
