/*
 * Starts and stops the activity feature by registering its proxy, mediator and command with the
 * facade, and removing them by name when disposed. The command is registered under
 * ActivityCommand.NAME, so senders reach it through that name.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PrireLin.Managers.Helper;


public class ActivityModule : BaseModule
{

    public  ActivityModule() : base(null)
	{

    }

    protected override void _Start()
    {
        // The proxy is registered before the command can run, since the command looks the proxy up
        // by name when it executes.
        facade.RegisterProxy(new ActivityProxy());
        facade.RegisterMediator(new ActivityMediator(_data));
        facade.RegisterCommand(ActivityCommand.NAME, typeof(ActivityCommand));

    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(ActivityProxy.NAME);
        facade.RemoveMediator(ActivityMediator.NAME);
        facade.RemoveCommand(ActivityCommand.NAME);
    }
}
