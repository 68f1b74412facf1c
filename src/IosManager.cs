/*
 * Concrete iOS bridge, created lazily on first access to instance and shared by AppStoreHelper and
 * IOSJailbreakSDKHelper. It binds the App Store pay and app update calls to functions linked into
 * the iOS player, while the other IosBase virtuals keep their base bodies. InitFirst starts the
 * Xunfei SDK at most once.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// 旧的 版本管理，用新的adapter
/// </summary>
public class IosManager : IosBase
{
    private static IosManager _instance;
    public static IosManager instance
    {
        get 
        {
            // Created on first access; every later call returns the same object.
            if(_instance==null) 
            {
                _instance = new IosManager();
            }
            return _instance;
        }
    }
    private bool isInit = false;
    public void InitFirst()
    {
        // The flag makes repeated calls skip the Xunfei init.
        if(!isInit) 
        {
            initXunfeiSDKEx();
        }
        isInit = true;
    }

    #region pay 相关

    [DllImport("__Internal")]
    private static extern void _BuyProduct(string productId);

    [DllImport("__Internal")]
    private static extern void _InitAppStorePay(string callBackObjectName, string payCallbackUrl);

    [DllImport("__Internal")]
    private static extern void _ResetPayCallBackUrl(string callBackUrl);

    [DllImport("__Internal")]
    private static extern void _StartBuyProduct(string serverId, string orderId, string exInfo, string productId);

    

    [DllImport("__Internal")]
    private static extern void _UpdateApp(string url);

    /// <summary>
    /// Each override passes its arguments unchanged to the native function of the same name without
    /// the Ex suffix.
    /// </summary>
    public override void _BuyProductEx(string productId)
    {
        _BuyProduct(productId);
    }
    public override void _InitAppStorePayEx(string callBackObjectName, string payCallbackUrl)
    {
        _InitAppStorePay(callBackObjectName, payCallbackUrl);
    }
    public override void _ResetPayCallBackUrlEx(string callBackUrl)
    {
        _ResetPayCallBackUrl(callBackUrl);
    }
    public override void _StartBuyProductEx(string serverId, string orderId, string exInfo, string productId)
    {
        _StartBuyProduct(serverId, orderId, exInfo, productId);
    }
    public override void _UpdateAppEx(string url)
    {
        _UpdateApp(url);
    }
    #endregion
}
