/*
 * Mediator registered under NAME. It lists no notification interests, so PureMVC routes no
 * notifications to HandleNotification. The constructor does not keep its data argument.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;

public class ShopMediator : Mediator
{
    public static string NAME = "ShopMediator";

    ShopScene _scene;

    ShopView _UI;
    public ShopMediator(object data) : base(NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> intersets = new List<string>();
        return intersets;
    }

    public override void HandleNotification(INotification notification)
    {
    }
    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }
}
