/*
 * Level-filtered logging forwarded to JZLog with the method name prefixed; enable switches all of
 * it off. LOG_LEVEL defaults to 0, so nothing passes until it is set; at 2, errors and warnings
 * pass but debug messages do not.
 */
namespace PrireLin.Log
{
    using PrireLin.Managers;
    using UnityEngine;

    public class Logger
    {
        public static bool enable = true;
        private const int LEVEL_DEBUG = 3;
        private const int LEVEL_WARN = 2;
        private const int LEVEL_ERROR = 1;
        public static int LOG_LEVEL;

        public static void Debug(string method, string message)
        {
            if (!enable || (LOG_LEVEL < 3))
            {
            }
            else
            {
                // No tag is passed, so JZLog drops this message whenever a current log tag is set.
                JZLog.Log(method+" - "+message);
            }
        }

        public static void Error(string method, string message)
        {
            if (!enable || (LOG_LEVEL < 1))
            {
            }
            else
            {
                JZLog.LogError(method + " - " + message);
            }
        }

        public static void Warn(string method, string message)
        {
            if (!enable || (LOG_LEVEL < 2))
            {
            }
            else
            {
                JZLog.LogWarning(method + " - " + message);
            }
        }
    }
}
