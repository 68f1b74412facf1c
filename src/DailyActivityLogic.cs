/*
 * Answers timing queries about a configured daily activity tied to a function: whether it is in
 * its preview or open window, its opening time, the countdown to opening and the preview start.
 * Each query checks that the player owns the function, loads the activity's time slots and the
 * function's preview lead, and reads the clock as seconds since midnight. It then scans the slots
 * in list order and acts on the first whose window, from open minus lead up to close, holds now.
 * The queries differ only in what they return on a match or a miss.
 */
using Config;
using System.Collections.Generic;

public class DailyActivityLogic {
    /// <summary>
    /// An unowned function or a missing config gives false.
    /// </summary>
    public static bool isWillOpen(int dailyActivityId, int FmId)
    {
        if (!ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(FmId))
        {
            return false;
        }
        CfgDailyActivity cfgDailyActivity = GetCfgDailyActivity(dailyActivityId);
        if (cfgDailyActivity == null)
            return false;
        List<TimeConfig> times = cfgDailyActivity.time;
        int h, m, s;
        ManagerTemplate<TimeManager>.instance.GetTimeFormat(out h, out m, out s);
        // Seconds since midnight: 20:15:30 gives 20*3600 + 15*60 + 30 = 72930.
        int curTime = h * 3600 + m * 60 + s;
        int preTime = getPreTime(FmId);
        for (int i = 0, cnt = times.Count; i < cnt; i++)
        {
            // Slot times are HHMM integers: 2030 gives 20*3600 + 30*60 = 73800, and a slot carries
            // no seconds.
            int openTime = times[i].openTime / 100 * 3600 + times[i].openTime % 100 * 60;
            int closeTime = times[i].closeTime / 100 * 3600 + times[i].closeTime % 100 * 60;
            // The window is half-open: with open 73800, lead 600 and close 75600, now 73200
            // matches and now 75600 does not. A slot whose close comes before its preview start
            // never matches.
            if (openTime - preTime <= curTime && curTime < closeTime)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the negation of isWillOpen, so an unowned function or a missing config counts as
    /// ended.
    /// </summary>
    public static bool isEnd(int dailyActivityId, int FmId)
    {
        if (!ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(FmId))
        {
            return true;
        }
        CfgDailyActivity cfgDailyActivity = GetCfgDailyActivity(dailyActivityId);
        if (cfgDailyActivity == null)
            return true;
        List<TimeConfig> times = cfgDailyActivity.time;
        int h, m, s;
        ManagerTemplate<TimeManager>.instance.GetTimeFormat(out h, out m, out s);
        int curTime = h * 3600 + m * 60 + s;
        int preTime = getPreTime(FmId);
        for (int i = 0, cnt = times.Count; i < cnt; i++)
        {
            int openTime = times[i].openTime / 100 * 3600 + times[i].openTime % 100 * 60;
            int closeTime = times[i].closeTime / 100 * 3600 + times[i].closeTime % 100 * 60;
            if (openTime - preTime <= curTime && curTime < closeTime)
                return false;
        }
        return true;
    }

    /// <summary>
    /// During the preview this returns an opening that is still ahead; any miss gives 0.
    /// </summary>
    public static int getOpenTime(int dailyActivityId, int FmId)
    {
        if (!ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(FmId))
        {
            return 0;
        }
        CfgDailyActivity cfgDailyActivity = GetCfgDailyActivity(dailyActivityId);
        if (cfgDailyActivity == null)
            return 0;
        List<TimeConfig> times = cfgDailyActivity.time;
        
        int h, m, s;
        ManagerTemplate<TimeManager>.instance.GetTimeFormat(out h, out m, out s);
        int curTime = h * 3600 + m * 60 + s;
        int preTime = getPreTime(FmId);
        for (int i = 0, cnt = times.Count; i < cnt; i++)
        {
            int openTime = times[i].openTime / 100 * 3600 + times[i].openTime % 100 * 60;
            int closeTime = times[i].closeTime / 100 * 3600 + times[i].closeTime % 100 * 60;
            if (openTime - preTime <= curTime && curTime < closeTime)
                return openTime;
        }
        return 0;
    }

    public static int getPreSurplusTime(int dailyActivityId, int FmId)
    {
        if (!ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(FmId))
        {
            return 0;
        }
        CfgDailyActivity cfgDailyActivity = GetCfgDailyActivity(dailyActivityId);
        if (cfgDailyActivity == null)
            return 0;
        List<TimeConfig> times = cfgDailyActivity.time;
        int h, m, s;
        ManagerTemplate<TimeManager>.instance.GetTimeFormat(out h, out m, out s);
        int curTime = h * 3600 + m * 60 + s;
        int preTime = getPreTime(FmId);
        for (int i = 0, cnt = times.Count; i < cnt; i++)
        {
            int openTime = times[i].openTime / 100 * 3600 + times[i].openTime % 100 * 60;
            int closeTime = times[i].closeTime / 100 * 3600 + times[i].closeTime % 100 * 60;
            if (openTime - preTime <= curTime && curTime < closeTime)
            {
                // With open 73800 and lead 600, now 73500 returns 300; from 73800 on the result is
                // 0.
                if (curTime > openTime)
                {
                    return 0;
                }
                else
                {
                    return openTime - curTime;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取预告时间
    /// </summary>
    public static int getPreStartTime(int dailyActivityId, int FmId)
    {
        if (!ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(FmId))
        {
            return 0;
        }
        CfgDailyActivity cfgDailyActivity = GetCfgDailyActivity(dailyActivityId);
        if (cfgDailyActivity == null)
            return 0;
        List<TimeConfig> times = cfgDailyActivity.time;
        int h, m, s;
        ManagerTemplate<TimeManager>.instance.GetTimeFormat(out h, out m, out s);
        int curTime = h * 3600 + m * 60 + s;
        int preTime = getPreTime(FmId);
        for (int i = 0, cnt = times.Count; i < cnt; i++)
        {
            int openTime = times[i].openTime / 100 * 3600 + times[i].openTime % 100 * 60;
            int closeTime = times[i].closeTime / 100 * 3600 + times[i].closeTime % 100 * 60;
            if (openTime - preTime <= curTime && curTime < closeTime)
            {
                // Start of the preview window, e.g. 73800 - 600 = 73200.
                return openTime - preTime;
            }
        }
        return 0;
    }

    /// <summary>
    /// The lead comes from the function config and is subtracted from seconds; with no config it is
    /// 0, so the window starts at the slot's own opening.
    /// </summary>
    public static int getPreTime(int fmId)
    {
        var fmCfg = ManagerTemplate<UIManager>.instance.GetFuncCfgWithOpenIndex(fmId);
        if (fmCfg != null)
        {
            return fmCfg.activityOpenPretime;
        }
        return 0;
    }

    /// <summary>
    /// Every query treats a null config from this lookup as a miss.
    /// </summary>
    public static CfgDailyActivity GetCfgDailyActivity(int dailyActivityId)
    {
        return ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(dailyActivityId);
    }
}
