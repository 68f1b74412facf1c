/// <summary>
/// Which iOS build/channel the Engine prefab was made for; none is a non-iOS build and test the
/// local build that logs in through the local login page.
/// </summary>
public enum IOSType
{
    none,
    test,
    xy,
    g1,
    ts,
    pp,
    ip,
    iphoneios,
    ky,
}
