/*
 * Proxy that forwards a PK mode change body straight to the server through ProtocolManager, under
 * the change-mode protocol id.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

public class PKModeProxy : Proxy
{
    public new static string NAME = "PKModeProxy";
    public PKModeProxy() : base(NAME)
    {
    }

    public override void OnRegister()
    {
    }

    public void ChangePKMode(object body)
    {
        PlayerChangeModeReq vo = body as PlayerChangeModeReq;
        ProtocolManager.instance.SendMessage((int)CSProtoID.ID_PlayerChangeModeReq, body);
    }
}
