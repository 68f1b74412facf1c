/*
 * A PureMVC command whose Execute retrieves the account-login proxy from the facade, looked up
 * under the proxy's NAME key.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class AccountLoginCommand : SimpleCommand
{
    public static string NAME = "AccountLoginCommand";

    public AccountLoginCommand() : base()
    {

    }

    public override void Execute(INotification notification)
    {
        AccountLoginProxy accountLoginProxy = (AccountLoginProxy)Facade.RetrieveProxy(AccountLoginProxy.NAME);
    }
}
