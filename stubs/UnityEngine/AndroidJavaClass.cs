// Stand-in for the Unity engine: AndroidJavaClass, the bridge to the platform's Java classes. Each
// static call is handed to the device stand-in, NativeSdk.Call(javaClass, method, args).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string m_ClassName;

        public AndroidJavaClass(string className) { m_ClassName = className; }

        public void CallStatic(string methodName, params object[] args) => NativeSdk.Call(m_ClassName, methodName, args);

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            object result = NativeSdk.Call(m_ClassName, methodName, args);
            if (result == null) return default(ReturnType);
            if (result is ReturnType r) return r;
            return (ReturnType)Convert.ChangeType(result, typeof(ReturnType), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
