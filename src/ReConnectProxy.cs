/*
 * PureMVC proxy for the reconnect module, registered under NAME so ReConnectCommand can retrieve
 * it; it holds no data and its hooks are empty.
 */
using PrireLin.Managers.Helper;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ReConnectProxy : Proxy
{
    public static string NAME = "ReConnectProxy";

    public ReConnectProxy()
        : base(NAME)
    {

    }

    /// <summary>
    /// 注册Proxy 执行于RegisterProxy时
    /// </summary>
    public override void OnRegister()
    {

    }

    /// <summary>
    /// 撤销Proxy 执行于RemoveProxy时
    /// </summary>
    public override void OnRemove()
    {
        
    }
}
