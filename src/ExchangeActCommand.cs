/*
 * Handles notifications by their type string: an EXCHANGE_GET_REWARD notification hands its body
 * to the exchange proxy's GetReward, and any other type does nothing.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ExchangeActCommand : SimpleCommand {
    public static string NAME = "ExchangeActCommand";
    public override void Execute(INotification notification) {
        ExchangeActProxy proxy = Facade.RetrieveProxy(ExchangeActProxy.NAME) as ExchangeActProxy;

        string type = notification.Type;
        switch (type) {
            case "EXCHANGE_GET_REWARD":
                proxy.GetReward(notification.Body);
                break;

        }
    }
}
