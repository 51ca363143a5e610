// Stand-in helper (no Unity counterpart): finds script methods by name (any visibility, base
// classes too) for the lifecycle calls, SendMessage, Invoke and StartCoroutine(string).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class ScriptMethods
    {
        internal static readonly ScriptMethods Empty = new ScriptMethods();
        private static readonly Dictionary<Type, ScriptMethods> s_cache = new Dictionary<Type, ScriptMethods>();

        internal MethodInfo Awake, Start, Update, FixedUpdate, LateUpdate, OnEnable, OnDisable, OnDestroy;

        internal static ScriptMethods Of(Type type)
        {
            ScriptMethods m;
            if (!s_cache.TryGetValue(type, out m))
            {
                m = new ScriptMethods();
                m.Awake = Messages.Find(type, "Awake", 0);
                m.Start = Messages.Find(type, "Start", 0);
                m.Update = Messages.Find(type, "Update", 0);
                m.FixedUpdate = Messages.Find(type, "FixedUpdate", 0);
                m.LateUpdate = Messages.Find(type, "LateUpdate", 0);
                m.OnEnable = Messages.Find(type, "OnEnable", 0);
                m.OnDisable = Messages.Find(type, "OnDisable", 0);
                m.OnDestroy = Messages.Find(type, "OnDestroy", 0);
                s_cache[type] = m;
            }
            return m;
        }
    }

    internal static class Messages
    {
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_cache =
            new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // Instance methods of that name with at most one parameter, most derived first; the
        // engine's own base classes are not searched.
        internal static MethodInfo[] Candidates(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_cache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                s_cache[type] = byName;
            }
            MethodInfo[] result;
            if (byName.TryGetValue(name, out result))
            {
                return result;
            }
            List<MethodInfo> list = new List<MethodInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
                    {
                        continue;
                    }
                    bool overridden = false;
                    foreach (MethodInfo seen in list)
                    {
                        if (seen.GetBaseDefinition() == m.GetBaseDefinition() && seen != m)
                        {
                            overridden = true;
                        }
                    }
                    if (!overridden)
                    {
                        list.Add(m);
                    }
                }
            }
            result = list.ToArray();
            byName[name] = result;
            return result;
        }

        internal static MethodInfo Find(Type type, string name, int parameterCount)
        {
            foreach (MethodInfo m in Candidates(type, name))
            {
                if (m.GetParameters().Length == parameterCount)
                {
                    return m;
                }
            }
            return null;
        }

        // The method a call with (or without) that argument goes to, or null.
        internal static MethodInfo Pick(Type type, string name, object value, bool hasValue)
        {
            MethodInfo[] candidates = Candidates(type, name);
            if (hasValue)
            {
                foreach (MethodInfo m in candidates)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && Accepts(ps[0].ParameterType, value))
                    {
                        return m;
                    }
                }
            }
            foreach (MethodInfo m in candidates)
            {
                if (m.GetParameters().Length == 0)
                {
                    return m;
                }
            }
            return candidates.Length > 0 ? candidates[0] : null;
        }

        private static bool Accepts(Type parameterType, object value)
        {
            if (value == null)
            {
                return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            }
            if (parameterType.IsInstanceOfType(value))
            {
                return true;
            }
            return parameterType.IsPrimitive && value.GetType().IsPrimitive;
        }

        internal static object Arg(MethodInfo m, object value)
        {
            Type pt = m.GetParameters()[0].ParameterType;
            if (value == null)
            {
                return pt.IsValueType ? Activator.CreateInstance(pt) : null;
            }
            if (!pt.IsInstanceOfType(value) && pt.IsPrimitive && value.GetType().IsPrimitive)
            {
                return Convert.ChangeType(value, pt);
            }
            return value;
        }

        // Calls the method on one script; false when the script has no such method.
        private static bool CallOn(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m = Pick(mb.GetType(), name, value, hasValue);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && !hasValue)
            {
                Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name +
                    "\nCalling function " + name + " with no parameters but the function requires 1.");
                return true;
            }
            if (ps.Length == 1 && !Accepts(ps[0].ParameterType, value))
            {
                Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name +
                    "\nCalling function " + name + " with the wrong type of parameter.");
                return true;
            }
            Engine.Call(mb, m, ps.Length == 1 ? new object[] { Arg(m, value) } : null);
            return true;
        }

        private static bool SendToObject(GameObject go, string name, object value, bool hasValue)
        {
            if (go.m_destroyed || go.m_isAsset || !go.activeInHierarchy)
            {
                return false;
            }
            bool received = false;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_destroyed && CallOn(mb, name, value, hasValue))
                {
                    received = true;
                }
            }
            return received;
        }

        private static void NoReceiver(string name, SendMessageOptions options)
        {
            if (options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (!SendToObject(go, name, value, hasValue))
            {
                NoReceiver(name, options);
            }
        }

        internal static void SendUpwards(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = go.m_transform; t != null; t = t.m_parent)
            {
                received |= SendToObject(t.m_gameObject, name, value, hasValue);
            }
            if (!received)
            {
                NoReceiver(name, options);
            }
        }

        internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject g in Engine.PreOrder(go))
            {
                received |= SendToObject(g, name, value, hasValue);
            }
            if (!received)
            {
                NoReceiver(name, options);
            }
        }
    }
}
