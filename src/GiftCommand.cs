using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// Claims recharge gifts: "get_gift_req" (body: the gift id) sends GetGiftReq (46003);
/// "GET_FIRST_RECHARGE_REQ" sends GetFirstRechargeGiftReq (20068), which claims the
/// first-recharge reward.
/// </summary>
public class GiftCommand : SimpleCommand
{
    public static string NAME = "GiftCommand";

    public override void Execute(INotification notification)
    {
        switch (notification.Type)
        {
            case "get_gift_req":
                GetGiftReq req = new GetGiftReq();
                req.id = (int)notification.Body;
                ProtocolManager.instance.SendMessage(46003, req);
                break;
            case "GET_FIRST_RECHARGE_REQ":
                ProtocolManager.instance.SendMessage(CommandCode.GET_FIRST_RECHARGE_GIFT_REQ, new GetFirstRechargeGiftReq());
                break;
        }
    }
}
