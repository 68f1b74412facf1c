/*
 * Registers the recharge proxy, the mediator, RechargeCommand and GiftCommand with the shared
 * facade on start, and removes all four by NAME on dispose. The base class receives null instead
 * of a scene name.
 */
using PureMVC.Interfaces;
using PrireLin.Managers;
using PrireLin.Managers.Helper;

public class RechargeModule : BaseModule
{
    public RechargeModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        BaseModule.facade.RegisterProxy(new RechargeProxy());
        BaseModule.facade.RegisterMediator(new RechargeMediator(_data));
        BaseModule.facade.RegisterCommand(RechargeCommand.NAME, typeof(RechargeCommand));
        BaseModule.facade.RegisterCommand(GiftCommand.NAME, typeof(GiftCommand));
    }

    protected override void _Dispose()
    {
        BaseModule.facade.RemoveProxy(RechargeProxy.NAME);
        BaseModule.facade.RemoveMediator(RechargeMediator.NAME);
        BaseModule.facade.RemoveCommand(RechargeCommand.NAME);
        BaseModule.facade.RemoveCommand(GiftCommand.NAME);
    }
}
