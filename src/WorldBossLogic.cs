/*
 * Treats the world boss as open when the dungeon manager's nWBOSR exists and its state is nonzero.
 */
using Config;
public class WorldBossLogic
{
    public static bool IsOpenWorldBoss()
    {
        //开放条件--》关闭状态
        if (ManagerTemplate<DungeonsManager>.instance.nWBOSR != null && ManagerTemplate<DungeonsManager>.instance.nWBOSR.state != 0)
        {
            return true;
        }
        return false;
    }
}
