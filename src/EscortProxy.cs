/*
 * Sends escort requests to the server. Each method builds or forwards a request and passes it to
 * ProtocolManager with its command code; no responses are handled here.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class EscortProxy : Proxy
{
    public static string NAME = "EscortProxy";


    public EscortProxy()
        : base(NAME)
    {
    }


    public override void OnRegister()
    {
       
    }

    internal void StartEscort(int escortId)
    {
        StartEscortReq req = new StartEscortReq();
        req.escort_id = escortId;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.START_ESCORT_REQ, req);
    }

    internal void CommitEscort(CommitEscortReq req)
    {
        // The caller builds the full commit request, and it is forwarded unchanged.
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.COMMIT_ESCORT_REQ, req);
    }

    internal void RefreshEscortCommon(short id)
    {
        RefreshDailyEscortReq req = new RefreshDailyEscortReq();
        req.id = id;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.REFRESH_DAILY_ESCORT_REQ, req);
    }
}
