/*
 * Sets up the fund feature. _Start registers the proxy, mediator and command with the facade, and
 * _Dispose removes each of them by the same names.
 */
using UnityEngine;
using PrireLin.Managers.Helper;
using PrireLin.Managers;
using PureMVC.Patterns;

public class FundModule : BaseModule
{
    public FundModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new FundProxy());
        facade.RegisterMediator(new FundMediator(_data));
        facade.RegisterCommand(FundCommand.NAME, typeof(FundCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(FundProxy.NAME);
        facade.RemoveMediator(FundMediator.NAME);
        facade.RemoveCommand(FundCommand.NAME);
    }
}
