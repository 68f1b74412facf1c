/*
 * When started, registers two PureMVC groups with the facade: the daily-activity proxy, mediator
 * and command, and the cross-server battle proxy, mediator and command that the battle views
 * notify.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers.Helper;

public class DailyActivityModule : BaseModule
{
    public DailyActivityModule() : base(null)
    {

    }

    protected override void _Start()
    {
        facade.RegisterProxy(new DailyActivityProxy());
        facade.RegisterMediator(new DailyActivityMediator(_data));
        facade.RegisterCommand(DailyActivityCommand.NAME, typeof(DailyActivityCommand));

        facade.RegisterProxy(new CrossServiceBatlleProxy());
        facade.RegisterMediator(new CrossServiceBatlleMediator(_data));
        facade.RegisterCommand(CrossServiceBatlleCommand.NAME, typeof(CrossServiceBatlleCommand));
    }

    /// <summary>
    /// Removes the same six registrations by name, so these names must match the ones used in
    /// _Start.
    /// </summary>
    protected override void _Dispose()
    {
        facade.RemoveProxy(DailyActivityProxy.NAME);
        facade.RemoveMediator(DailyActivityMediator.NAME);
        facade.RemoveCommand(DailyActivityCommand.NAME);

        facade.RemoveProxy(CrossServiceBatlleProxy.NAME);
        facade.RemoveMediator(CrossServiceBatlleMediator.NAME);
        facade.RemoveCommand(CrossServiceBatlleCommand.NAME);
    }
}
