/*
 * Sends cross-service battle registration and enter requests, and turns the registration reply
 * into a START_BATTLE_COMP notification. The protocol listener is added in OnRegister and removed
 * in OnRemove, so replies are only forwarded while the proxy is registered.
 */
using PrireLin.Managers;
using PureMVC.Patterns;
using NetProtocol;

public class CrossServiceBatlleProxy : Proxy
{
    public static new string NAME = "CrossServiceBatlleProxy";
    public CrossServiceBatlleProxy() : base(NAME) { }
    public override void OnRegister()
    {
        ProtocolManager.AddListener(CommandCode.CROSS_FIGHT_REGISTER_RESP, StartLineResp);        
    }
    public override void OnRemove()
    {
        ProtocolManager.RemoveListener(CommandCode.CROSS_FIGHT_REGISTER_RESP, StartLineResp);
    }
    void StartLineResp(params object[] args)
    {
        // args[0] is a result code; only 0 forwards the reply, and other codes are dropped without
        // notification.
        int ret = (int)args[0];
        if (ret == 0)
        {
            // The cast uses as, so a payload of another type is forwarded as null and the mediator
            // receives a null response.
            NetProtocol.CrossFightRegisterResp resp = args[1] as NetProtocol.CrossFightRegisterResp;
            SendNotification(CrossServiceBatlleNotes.START_BATTLE_COMP, resp);            
        }
    }

    public void StartLinReq(object body)
    {        
        // The body is passed through untouched as the registration request payload.
        ProtocolManager.instance.SendMessage(CommandCode.CROSS_FIGHT_REGISTER_REQ, body);
    }
    public void EnterBattleReq()
    {
        ProtocolManager.instance.SendMessage(CommandCode.CROSS_FIGHT_ENTER_REQ, null);
    }
}
