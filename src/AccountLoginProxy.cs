/*
 * Empty PureMVC proxy registered under NAME; its hooks do nothing and it holds no data.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;

public class AccountLoginProxy : Proxy
{
    public static string NAME = "AccountLoginProxy";

    public AccountLoginProxy()
        : base(NAME)
    {

    }

    public override void OnRegister()
    {

    }

    public override void OnRemove()
    {
    }
}
