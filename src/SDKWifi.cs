using UnityEngine;

/// <summary>
/// Network state from the device: whether a network is up and whether it is Wi-Fi.
/// </summary>
public class SDKWifi : SDKInterface<SDKWifi>
{
    public void Init()
    {
        CallAPI("Init", name);
    }

    public bool IsConnected
    {
        get { return CallAPI<bool>("IsConnected"); }
    }

    public bool IsWifi
    {
        get { return CallAPI<bool>("IsWifi"); }
    }

    public bool IsNetworkConnecting()
    {
        return IsConnected;
    }

    protected override string GetJavaClass()
    {
        return "com.zalmerio.common.SDKWifi";
    }
}
