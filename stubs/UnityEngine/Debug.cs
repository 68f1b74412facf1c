// Stand-in for the Unity engine: Debug, whose Log* calls write to standard error (and reach the
// log callbacks registered through Application).
using System;

namespace UnityEngine
{
    public sealed class Debug
    {

        static void Write(LogType type, object message, Exception e = null)
        {
            string text = message == null ? "Null" : message.ToString();
            string stack = e != null ? e.ToString() : "";
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.Error.WriteLine(prefix + text + (e != null ? Environment.NewLine + stack : ""));
            Application.Dispatch(text, stack, type);
        }

        public static void Log(object message) => Write(LogType.Log, message);
        /// <summary>
        /// The context object is ignored in this stub, while Unity uses it to highlight that object
        /// when the message is selected in the editor Console.
        /// </summary>
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception);
        public static void LogException(Exception exception, Object context) => LogException(exception);
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public class UnityException : SystemException
    {
        public UnityException() : base("A Unity Runtime error occurred!") { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception innerException) : base(message, innerException) { }
    }
}
