/*
 * Sends VIP reward claims to the server. GetAward narrows the level to a byte, so 256 would wrap
 * to 0, and sends the request over the socket manager.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;

public class VipProxy : Proxy
{
    public static string NAME = "VipProxy";

    public VipProxy():base(NAME)
    {

    }

    public override void OnRegister()
    {
    }

    internal void GetAward(int p)
    {
        PlayerVipRewardReq req = new PlayerVipRewardReq();
        req.level = (byte) p;
        SocketManager.instance.SendMessage((int)NetProtocol.Protocol.CM_GET_VIP_AWARD, req);
    }
}
