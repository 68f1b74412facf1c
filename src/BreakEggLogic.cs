/*
 * Keeps the break-egg activity's once-state red point and reads its daily limit from
 * configuration. The red point opens only while time activity type 8, subtype 15 is in progress.
 * The limit comes from the break-egg config row with id 1, and 35 is used when that row is
 * missing.
 */
using UnityEngine;
public class BreakEggLogic
{
    public static bool OS_BREAK_EGG = true;

    public static void UpdateBreakEggRedPoint(bool value = true)
    {
        OS_BREAK_EGG = value;
        // Reads the used-times count from NewActivityManager and passes it to the int overload.
        int breakEggUsedTimes = ManagerTemplate<NewActivityManager>.instance.breakEggUsedTimes;
        UpdateBreakEggRedPoint(breakEggUsedTimes);
    }
    public static void UpdateBreakEggRedPoint(int breakEggUsedTimes)
    {
        bool breakEggOpen = FestivalActivityLogic.timeActivityIsProcess(8, 15);
        if (breakEggOpen)
        {
            ManagerTemplate<RedPointManager>.instance.openOnceState("OS_BREAK_EGG");
        }
    }

    public static int GetBreakEggMaxTime()
    {
        Config.CfgBreakEgg cfgBreakEgg = GetBreakEggCfg(1);
        if (cfgBreakEgg != null)
        {
            return cfgBreakEgg.dailyTimes;
        }
        // Default limit used when config row 1 cannot be found.
        return 35;
    }

    public static Config.CfgBreakEgg GetBreakEggCfg(int index)
    {
        if (GetBreakEggTPL().data != null)
        {
            // Returns null when no row has this id, as well as when the table has no data.
            return GetBreakEggTPL().data.Find(c => c.id == index);
        }
        return null;
    }

    public static Config.BreakEggDataTbl GetBreakEggTPL()
    {
        return ConfigDataManage.getInstance().BreakEggDataTbl;
    }
}
