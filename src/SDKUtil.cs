using System;
using UnityEngine;

/// <summary>
/// The bridge to the platform's native SDK: each call goes to a static method of the native
/// class named by ClassName (set by the calling SDKInterface just before the call).
/// </summary>
public class SDKUtil
{
    public string ClassName;

    /// <summary>
    /// Check-test mode of the native side (set through SDKInterface.SetCheckTestMode).
    /// </summary>
    public bool mIsCheckTest;

    public void CallAPI(string apiName, params object[] args)
    {
        try
        {
            using (AndroidJavaClass javaClass = new AndroidJavaClass(ClassName))
            {
                javaClass.CallStatic(apiName, args);
            }
        }
        catch (Exception ex)
        {
            JZLog.LogError("CallAPI:" + apiName + "," + ClassName + "," + ex.Message + "," + ex.StackTrace);
        }
    }

    /// <summary>
    /// A failed call is logged and gives default(T).
    /// </summary>
    public T CallAPI<T>(string apiName, params object[] args)
    {
        try
        {
            using (AndroidJavaClass javaClass = new AndroidJavaClass(ClassName))
            {
                return javaClass.CallStatic<T>(apiName, args);
            }
        }
        catch (Exception ex)
        {
            JZLog.LogError("CallAPI:" + apiName + "," + ClassName + "," + ex.Message + "," + ex.StackTrace);
            return default(T);
        }
    }

    public void SetActivityIndicatorStyle()
    {
        CallAPI("SetActivityIndicatorStyle");
    }

    public void StartActivityIndicator()
    {
        CallAPI("StartActivityIndicator");
    }

    public void StopActivityIndicator()
    {
        CallAPI("StopActivityIndicator");
    }
}
