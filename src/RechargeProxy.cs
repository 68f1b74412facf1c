/*
 * Sends recharge order requests to the server and hands each order response to SDKManager.Pay.
 * OnRegister adds the protocol listener and OnRemove takes it off, so responses reach this proxy
 * only while it is registered.
 */
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class RechargeProxy : Proxy
{
    public static string NAME = "RechargeProxy";

    public RechargeProxy() : base(NAME)
    {
        
    }

    /// <summary>
    /// 注册Proxy 执行于RegisterProxy时
    /// </summary>
    public override void OnRegister()
    {
        ProtocolManager.instance.AddProtocolListent((int)ProtocolName.NET_REQUEST_RECHARGE_ORDER_REQ, OnRechargeOrderResp);
    }

    /// <summary>
    /// 撤销Proxy 执行于RemoveProxy时
    /// </summary>
    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolName.NET_REQUEST_RECHARGE_ORDER_REQ, OnRechargeOrderResp);
    }

    private void OnRechargeOrderResp(params object[] args)
    {
        // The response object arrives as the second argument of the listener call.
        ResponseRechargeOrderResp resp = args[1] as ResponseRechargeOrderResp;
        ManagerTemplate<SDKManager>.instance.Pay(resp);
    }

    internal void RechargeReq(RequestRechargeOrderReq rechargeInfo)
    {
        SocketManager.instance.SendMessage((int)ProtocolName.NET_REQUEST_RECHARGE_ORDER_REQ, rechargeInfo);
        // Dispatching the "recharge_req" event lets RechargeView show its waiting indicator while
        // the order is pending.
        EventManager.instance.DispatchEvent(EventManager.instance, SDKManager.PAY_SDK_COMPLETE, "recharge_req");
    }
}
