/*
 * Sends the online-time query and reward requests, both with a null body, and listens for the
 * query response from OnRegister until OnRemove. When the first argument is 0, the response
 * message is forwarded as the body of ONLINE_PANEL_INFO_RESP; no reward response is handled here.
 */
using PrireLin.Managers;
using PureMVC.Patterns;
using NetProtocol;

public class OnlineGiftProxy : Proxy {
    public static string NAME = "OnlineGiftProxy";

    public OnlineGiftProxy() : base(NAME) { }

    public override void OnRegister() {
        ProtocolManager.AddListener(CommandCode.ACTIVITY_ONLINE_TIME_QUERY_RESP, InfoResp);
    }

    public override void OnRemove() {
        ProtocolManager.RemoveListener(CommandCode.ACTIVITY_ONLINE_TIME_QUERY_RESP, InfoResp);
    }

    void InfoResp(params object[] args) {
        if ((int)args[0] == 0) {
            var netMsg = args[1] as NetProtocol.ActivityOnlineTimeQueryResp;
            SendNotification(OnlineGiftNotes.ONLINE_PANEL_INFO_RESP, netMsg);
        }
    }

    public void GetPanelInfo() {
        ProtocolManager.instance.SendMessage(CommandCode.ACTIVITY_ONLINE_TIME_QUERY_REQ, null);
    }

    public void GetReward() {
        ProtocolManager.instance.SendMessage(CommandCode.ACTIVITY_ONLINE_TIME_REWARD_REQ, null);
    }
}
