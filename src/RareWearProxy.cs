/*
 * Proxy registered under a fixed name whose only work is to send a new GodArmorReq, with no fields
 * set, as GOD_ARMOR_REQ; the reply is handled by the mediator's protocol listener.
 */
using NetProtocol;
using Config;
using JsonFx.Json;
using PrireLin.Net;
using PrireLin.Managers;


public class RareWearProxy : PureMVC.Patterns.Proxy
{
    public static string NAME = "RareWearProxy";
    public RareWearProxy()
        : base(NAME)
    {
    }
    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }

    /// <summary>
    /// 神甲神装信息请求
    /// </summary>
    public void RareWearInfoReQ()
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOD_ARMOR_REQ, new GodArmorReq());
    }
}
