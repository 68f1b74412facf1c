// Stand-in for the Unity engine: ScriptableObject, a data asset; CreateInstance runs its Awake and OnEnable.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract) return null;
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.Message("Awake");
            so.Message("OnEnable");
            return so;
        }

        public static ScriptableObject CreateInstance(string className) => CreateInstance(PlayerLoop.FindType(className));

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        internal void Message(string name)
        {
            MethodInfo m = Messages.FindNoArg(GetType(), name);
            if (m != null) Messages.Call(m, this, null);
        }
    }
}
