/*
 * Dispatches one command name to many server requests. The notification's type string picks which
 * CraftProxy method receives the body, so a caller sends CraftCommand.NAME with the request object
 * as the body and the action as the type.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// Routes forging actions by notification type to CraftProxy; the body is the request sent.
/// </summary>
public class CraftCommand : SimpleCommand
{
    public static string NAME = "CraftCommand";

    public override void Execute(INotification notification)
    {
        // The proxy is looked up on every call, so it is whichever one is registered under
        // CraftProxy.NAME when the notification arrives.
        CraftProxy proxy = Facade.RetrieveProxy(CraftProxy.NAME) as CraftProxy;
        // A type not listed here falls through the switch, and nothing is sent.
        switch (notification.Type)
        {
            case "CRAFT_START_STRENGTHEN":
                proxy.Strengthen(notification.Body);
                break;
            case "CRAFT_BUY_STRENGTHEN_CHANCE":
                proxy.BuyStrengthenChance(notification.Body);
                break;
            case "CRAFT_START_DECOMPOSE":
                proxy.Decompose(notification.Body);
                break;
            case "CRAFT_REQ_GRADUALE":
                proxy.Graduale(notification.Body);
                break;
            case "GET_RANDOM_SPECIAL_EFFECT":
                proxy.RandomSpecialEffect(notification.Body);
                break;
            case "CHANGE_SPECIAL_EFFECT":
                proxy.ChangeSpecialEffect(notification.Body);
                break;
            // The transfer and refresh types map to proxy methods with different names
            // (StrengthenExtend, Replace, AttrExtend), so trace a request by its type string
            // rather than by a matching method name.
            case "CRAFT_TRANSFER_REQ":
                proxy.StrengthenExtend(notification.Body);
                break;
            case "CRAFT_REFRESH_2_REQ":
                proxy.Replace(notification.Body);
                break;
            case "CRAFT_TRANSFER_2_REQ":
                proxy.AttrExtend(notification.Body);
                break;
            case "CRAFT_START_COMPOSE":
                proxy.Compose(notification.Body);
                break;
            case "CRAFT_ZHULING_REQ":
                proxy.SpiritUse(notification.Body);
                break;
            case "NEW_STRENGTHEN":
                proxy.StrengthenLoc(notification.Body);
                break;
        }
    }
}
