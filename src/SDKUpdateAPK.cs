using UnityEngine;

/// <summary>
/// The native installer update: the device fetches the package at url and installs it when its
/// MD5 matches.
/// </summary>
public class SDKUpdateAPK : SDKInterface<SDKUpdateAPK>
{
    public void Init()
    {
        CallAPI("Init", name);
    }

    public void UpdateAPK(string url, string md5)
    {
        CallAPI("UpdateAPK", url, md5);
    }

    protected override string GetJavaClass()
    {
        return "com.zalmerio.common.SDKUpdateAPK";
    }
}
