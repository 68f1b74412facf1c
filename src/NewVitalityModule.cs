/*
 * Registers the vitality command, proxy and mediator on start and removes the same three on
 * dispose.
 */
using PrireLin.Managers.Helper;

public class NewVitalityModule : BaseModule
{
	public NewVitalityModule() : base(null) { }
	
	protected override void _Start()
	{
		facade.RegisterCommand(NewVitalityCommand.NAME, typeof(NewVitalityCommand));
		facade.RegisterProxy(new NewVitalityProxy());
		// The mediator's constructor already sends the command, which retrieves the proxy, so this
		// must come after both registrations above.
		facade.RegisterMediator(new NewVitalityMediator(_data));

	}

	protected override void _Dispose()
	{
		facade.RemoveProxy(NewVitalityProxy.NAME);
		facade.RemoveMediator(NewVitalityMediator.NAME);
		facade.RemoveCommand(NewVitalityCommand.NAME);
	}
}
