// Stand-in for the Unity engine: how the engine finds a script's message methods — by name on the
// runtime type, the most derived declaration first, walking up the base types, public or not — and
// how SendMessage delivers a message to every MonoBehaviour (enabled or
// not) on an active GameObject.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Candidates = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<(Type, string), MethodInfo> s_NoArg = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo[] Candidates(Type type, string name)
        {
            lock (s_Candidates)
            {
                if (s_Candidates.TryGetValue((type, name), out MethodInfo[] found)) return found;
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(Flags))
                        if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
                found = list.ToArray();
                s_Candidates[(type, name)] = found;
                return found;
            }
        }

        // The parameterless message method (Awake, Start, Update...), or null.
        internal static MethodInfo FindNoArg(Type type, string name)
        {
            lock (s_NoArg)
            {
                if (s_NoArg.TryGetValue((type, name), out MethodInfo m)) return m;
                m = null;
                foreach (MethodInfo c in Candidates(type, name))
                    if (c.GetParameters().Length == 0) { m = c; break; }
                s_NoArg[(type, name)] = m;
                return m;
            }
        }

        // A method taking the value (or nothing); prefers the one-argument form when a value fits.
        internal static MethodInfo Find(Type type, string name, object value, bool allowNoArg)
        {
            MethodInfo noArg = null;
            foreach (MethodInfo m in Candidates(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1)
                {
                    Type pt = ps[0].ParameterType;
                    if (value == null ? (!pt.IsValueType || Nullable.GetUnderlyingType(pt) != null) : pt.IsInstanceOfType(value))
                        return m;
                }
                else if (ps.Length == 0 && noArg == null) noArg = m;
            }
            return allowNoArg ? noArg : null;
        }

        // Calls a method, logging (not throwing) what it throws, as the engine does. Returns its result.
        internal static object Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static bool Send(GameObject go, string methodName, object value)
        {
            bool received = false;
            if (!go.activeInHierarchy) return false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                MethodInfo m = Find(c.GetType(), methodName, value, true);
                if (m == null) continue;
                received = true;
                Call(m, c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            return received;
        }
    }
}
