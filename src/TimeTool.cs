/*
 * Formats second counts as clock strings; negative input gives "00:00" in both methods.
 */
using UnityEngine;

public class TimeTool
{
    /// <summary>
    /// Gets the time string.
    /// </summary>
    /// <returns>The time string.</returns>
    /// <param name="timeTemp">Time temp.</param>
    public static string GetTimeStr(long timeTemp)
    {
        if (timeTemp < 0)
        {
            return "00:00";
        }

        long RemainderSec = timeTemp % 60;
        long RemainderMin = (timeTemp / 60) % 60;
        // Whole hours, not wrapped at 24, so 90000 seconds shows 25 hours.
        long RemainderHour = timeTemp / 3600;

        string strSec = string.Empty;
        string strMin = string.Empty;
        string strHour = string.Empty;

        if (RemainderSec < 10)
        {
            strSec = "0";
        }

        strSec += RemainderSec.ToString();

        if (RemainderMin < 10)
        {
            strMin = "0";
        }

        strMin += RemainderMin.ToString();

        if (RemainderHour < 10)
        {
            strHour = "0";
        }

        strHour += RemainderHour.ToString();

        string timefinal = strMin + ":" + strSec;
        if (RemainderHour > 0)
        {
            timefinal = strHour + ":" + timefinal;
        }

        return timefinal;
    }

    /// <summary>
    /// Hours and minutes only, with seconds dropped by integer division: 3725 gives "01:02" and 59
    /// gives "00:00".
    /// </summary>
    public static string GetTimeStr2(long timeTemp)
    {
        if (timeTemp < 0)
        {
            return "00:00";
        }

        long RemainderMin = (timeTemp / 60) % 60;
        long RemainderHour = timeTemp / 3600;

        string strMin = RemainderMin.ToString();
        string strHour = RemainderHour.ToString();

        if (RemainderMin < 10)
        {
            strMin = "0" + strMin;
        }

        if (RemainderHour < 10)
        {
            strHour = "0" + strHour;
        }

        string timefinal = strHour + ":" + strMin;

        return timefinal;
    }

}
