using System;
using UnityEngine;

/// <summary>
/// The crash reporter: once enabled, every unhandled exception is passed to the registered log
/// callback as a LogType.Exception entry with its stack trace.
/// </summary>
public static class BuglyAgent
{
    public delegate void LogCallbackDelegate(string condition, string stackTrace, LogType type);

    private static LogCallbackDelegate _logCallback;
    private static bool _enabled;

    public static void RegisterLogCallback(LogCallbackDelegate callback)
    {
        _logCallback = callback;
    }

    /// <summary>
    /// Installs the handler once; later calls do nothing.
    /// </summary>
    public static void EnableExceptionHandler()
    {
        if (_enabled)
        {
            return;
        }
        _enabled = true;
        AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
    }

    private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        Exception ex = e.ExceptionObject as Exception;
        if (_logCallback != null && ex != null)
        {
            _logCallback(ex.GetType().Name + ": " + ex.Message, ex.StackTrace, LogType.Exception);
        }
    }
}
