/// <summary>
/// The server setups ServerInfoConfig knows (one DataNode each); also the names the server-info
/// XML uses in its name and current attributes.
/// </summary>
public enum ServerInfoType
{
    ZALMERIO_INNER,
    ZALMERIO_OUT,
    ZALMERIO_PINGCE,
    TEST,
    PT,
    IOS,
    IOS_ONESDK,
    UC_RELEASE,
    WYR,
}
