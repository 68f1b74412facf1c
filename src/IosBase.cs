/*
 * Base class for the iOS bridge. Functions linked into the iOS player (DllImport "__Internal")
 * cover voice recording, upload and playback, and Xunfei SDK setup, and are reached through public
 * wrappers. The virtual pay, update, login and Kingjoy methods have empty bodies here, and
 * _GetUserInfoEx returns an empty string. A subclass such as IosManager overrides the ones it
 * binds natively.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IosBase
{

    /// <summary>
    /// IOS 的语言 消息 加密 API 以及 循环播放 ，文件大小的获得
    /// </summary>
    #region   iOS respen
    [DllImport("__Internal")]
    private static extern void StartRecord(string reciveobj, string receivefunc);

    [DllImport("__Internal")]
    private static extern void StopRecord(string playerId, string uploadPath, string reciveobj, string receivefunc);

    [DllImport("__Internal")]
    private static extern void CloseConnection();

    [DllImport("__Internal")]
    private static extern void PlayRecord(string filePath, string soundValue);

    [DllImport("__Internal")]
    private static extern void StopPlayRecord();

    //讯飞sdk接口
    [DllImport("__Internal")]
    private static extern void initXunfeiSDK();

    [DllImport("__Internal")]
    private static extern float GetIosSystemInfo();
    #endregion

    #region api

    public virtual void _BuyProductEx(string productId)
    {
    }
    public virtual void _InitAppStorePayEx(string callBackObjectName, string payCallbackUrl)
    {
    }
    public virtual void _ResetPayCallBackUrlEx(string callBackUrl)
    {
    }
    public virtual void _StartBuyProductEx(string serverId, string orderId, string exInfo, string productId)
    {
    }

    public virtual void _UpdateAppEx(string url)
    {
    }
    public virtual void KingjoyInitEx(string cuKey, string gameKey, string channelID, string gameVersion, string callbackName)
    {
    }
    public virtual void KingjoyPayEx(string price, string productName, string buyInfo)
    {
    }
    public virtual void KingjoyStartLoginEx()
    {
    }
    public virtual void _InitEx(string callBackObjectName, string configFileName)
    {
    }
    public virtual void _LoginEx()
    {
    }
    /// <summary>
    /// The base returns an empty string, so callers get "" unless a subclass overrides this.
    /// </summary>
    public virtual string _GetUserInfoEx()
    {
        return string.Empty;
    }
    public virtual void _SettingEx()
    {
    }
    public virtual void _StartBuyProductEx(string buyInfo)
    {
    }
    public virtual void _SetAppIdKeyEx(string appId, string appKey)
    {
    }
    #endregion

    //获取系统
    public float getIosSysInfo()
    {
        return 0.0f;
    }

	//初始化讯飞sdk
	public void initXunfeiSDKEx()
	{
        // IosManager.InitFirst guards this call so it runs at most once there.
        initXunfeiSDK();
    }

    //开始录音
    public void MicStartRecord(string reciveobj, string receivefunc)
    {
        // Each Mic wrapper writes a 00 marker through JZLog.LogError before the native call and an
        // 11 marker after it, so the log shows whether the native call returned.
        JZLog.LogError("-----------------------MicStartRecord------------00------", "");
        StartRecord (reciveobj, receivefunc);
        JZLog.LogError("-----------------------MicStartRecord------------11------", "");
    }

    //停止录音上传
    public void MicStopRecord(string playerId, string uploadPath, string reciveobj, string receivefunc)
    {
        // Same 00/11 markers around the native stop-and-upload call.
        JZLog.LogError("-----------------------MicStopRecord------------00------", "");
        StopRecord (playerId, uploadPath, reciveobj, receivefunc);
        JZLog.LogError("-----------------------MicStopRecord------------11------", "");
    }

    //关闭链接
    public void MicCloseConnection()
    {
        JZLog.LogError("-----------------------MicCloseConnection------------00------", "");
        CloseConnection ();
        JZLog.LogError("-----------------------MicCloseConnection------------11------", "");
    }

    //播放麦克风声音
    public void MicPlayRecord(string filePath, string soundValue)
    {
        JZLog.LogError("-----------------------MicPlayRecord------------00------", "");
        PlayRecord (filePath, soundValue);
        JZLog.LogError("-----------------------MicPlayRecord------------11------", "");
    }

    //停止播放麦克风声音
    public void MicStopPlayRecord()
    {
        JZLog.LogError("-----------------------MicStopPlayRecord------------00------", "");
        StopPlayRecord ();
        JZLog.LogError("-----------------------MicStopPlayRecord------------11------", "");
    }
}
