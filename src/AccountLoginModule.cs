/*
 * Sets up the account-login scene module: on start it registers the login command, proxy and
 * mediator with the PureMVC facade, and on dispose it removes the same three by their NAME keys.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers.Helper;

public class AccountLoginModule : BaseModule
{
    /// <summary>
    /// Passes the AccountLogin scene name, as a string, to the base module.
    /// </summary>
    public AccountLoginModule()
        : base(SceneConfig.SceneName.AccountLogin.ToString()) { }

    protected override void _Start()
    {
        facade.RegisterCommand(AccountLoginCommand.NAME, typeof(AccountLoginCommand));
        facade.RegisterProxy(new AccountLoginProxy());
        facade.RegisterMediator(new AccountLoginMediator());
    }

    protected override void _Dispose()
    {  
        facade.RemoveProxy(AccountLoginProxy.NAME);
        facade.RemoveMediator(AccountLoginMediator.NAME);
        facade.RemoveCommand(AccountLoginCommand.NAME);
    }
}
