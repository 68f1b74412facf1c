/// <summary>
/// Static and mutable, so a change holds for the whole process.
/// </summary>
public class RedPointSwitch
{
    /// <summary>
    /// 战魂商城
    /// </summary>
    public static bool PVP_SHOP = true;
}
