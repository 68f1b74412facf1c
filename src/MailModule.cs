/*
 * Wires the mail feature into the PureMVC facade: starting registers the proxy, mediator and
 * command, and disposing removes each one by the same NAME, so those names must stay matched with
 * what was registered.
 */
using UnityEngine;
using PrireLin.Managers;
using PrireLin.Managers.Helper;
using PureMVC.Interfaces;
using PureMVC.Patterns;



public class MailModule : BaseModule
{
    public MailModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new MailProxy());
        facade.RegisterMediator(new MailMediator(_data));
        facade.RegisterCommand(MailCommand.NAME, typeof(MailCommand));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(MailProxy.NAME);
        facade.RemoveMediator(MailMediator.NAME);
        facade.RemoveCommand(MailCommand.NAME);
    }
}
