/*
 * Connects the exchange feature to the network: OnRegister adds and OnRemove drops the listener
 * for the compose-goods response, and GetReward sends the compose request with the given body
 * unchanged.
 */
using PrireLin.Managers;
using PureMVC.Patterns;
using NetProtocol;

public class ExchangeActProxy : Proxy {
    public static string NAME = "ExchangeActProxy";

    public ExchangeActProxy() : base(NAME) { }
    
    public override void OnRegister() {
        
        ProtocolManager.AddListener(CommandCode.GOODS_ACTIVITY_COMPOSE_GOODS_RESP, InfoResp);
    }

    public override void OnRemove() {
        ProtocolManager.RemoveListener(CommandCode.GOODS_ACTIVITY_COMPOSE_GOODS_RESP, InfoResp);
    }

    void InfoResp(params object[] args) {
        // Acts only when the first argument is 0 and the response status is 1; then it notifies
        // the mediator and updates the festival feedback red point.
        if ((int)args[0] == 0) {
            var netMsg = args[1] as NetProtocol.GoodsActivityComposeGoodsResp; 
            if (netMsg.status == 1) {
                SendNotification(ExchangeActNotes.EXCHANGE_GET_REWARD_RESP);
                HolidayActivityLogic.UpdateFestivalFeedBackRedPoint();
            }
        }
    }

    public void GetReward(object body) {
        ProtocolManager.instance.SendMessage(CommandCode.GOODS_ACTIVITY_COMPOSE_GOODS_REQ, body);
    }
}
