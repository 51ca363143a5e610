// Stand-in helper (no Unity counterpart): Object.Instantiate's copy of a GameObject hierarchy with
// its components and serialised fields; references into the copied hierarchy point to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static partial class Engine
    {
        internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null || original.m_destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Cloner cloner = new Cloner();
            GameObject source = original as GameObject;
            if ((object)source == null && original is Component)
            {
                source = ((Component)original).m_gameObject;
            }
            if ((object)source == null)
            {
                Object copy = original.CloneShallow();
                cloner.CopyFields(original, copy);
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }

            List<GameObject> sources = PreOrder(source);
            List<GameObject> copies = new List<GameObject>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            foreach (GameObject s in sources)
            {
                GameObject d = new GameObject(s.m_name);
                d.tag = s.tag;
                d.layer = s.layer;
                d.m_activeSelf = s.m_activeSelf;
                Transform st = s.m_transform;
                Transform dt = d.m_transform;
                dt.m_localPosition = st.m_localPosition;
                dt.m_localRotation = st.m_localRotation;
                dt.m_localScale = st.m_localScale;
                cloner.Map(s, d);
                cloner.Map(st, dt);
                foreach (Component c in s.m_components)
                {
                    if (c == (object)st || c.m_destroyed)
                    {
                        continue;
                    }
                    Component dc = CreateComponent(d, c.GetType());
                    cloner.Map(c, dc);
                    pairs.Add(new KeyValuePair<Component, Component>(c, dc));
                }
                copies.Add(d);
            }
            for (int i = 1; i < sources.Count; i++)
            {
                copies[i].m_transform.SetParentRaw((Transform)cloner.Mapped(sources[i].m_transform.m_parent));
            }
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                Behaviour sb = pair.Key as Behaviour;
                if (sb != null)
                {
                    ((Behaviour)pair.Value).m_enabled = sb.m_enabled;
                }
                cloner.CopyFields(pair.Key, pair.Value);
            }

            GameObject root = copies[0];
            root.m_name = source.m_name + "(Clone)";
            Transform rt = root.m_transform;
            if (placed)
            {
                rt.m_localPosition = position;
                rt.m_localRotation = rotation;
            }
            else
            {
                rt.m_localPosition = source.m_transform.position;
                rt.m_localRotation = source.m_transform.rotation;
            }

            if (!root.m_isAsset)
            {
                foreach (GameObject d in copies)
                {
                    RefreshObject(d);
                }
            }
            return (Object)cloner.Mapped(original);
        }
    }

    internal sealed class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_plans = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, bool> s_deepStructs = new Dictionary<Type, bool>();
        private static readonly Assembly s_engineAssembly = typeof(Object).Assembly;

        private readonly Dictionary<object, object> m_map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);

        internal void Map(object source, object copy)
        {
            m_map[source] = copy;
        }

        internal object Mapped(object source)
        {
            object copy;
            return m_map.TryGetValue(source, out copy) ? copy : source;
        }

        internal void CopyFields(object source, object copy)
        {
            foreach (FieldInfo f in PlanFor(source.GetType()))
            {
                f.SetValue(copy, Copy(f.GetValue(source), 0));
            }
        }

        // The fields a copy takes over: every field of the engine's own stand-in types; of game
        // scripts only what Unity serialises (public or [SerializeField], of a serialisable type).
        private static FieldInfo[] PlanFor(Type type)
        {
            FieldInfo[] plan;
            if (s_plans.TryGetValue(type, out plan))
            {
                return plan;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) &&
                 t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool engine = t.Assembly == s_engineAssembly;
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (engine)
                    {
                        list.Add(f);
                    }
#pragma warning disable SYSLIB0050
                    else if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 &&
                             (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
                    {
                        list.Add(f);
                    }
#pragma warning restore SYSLIB0050
                }
            }
            plan = list.ToArray();
            s_plans[type] = plan;
            return plan;
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            if (t.Assembly == s_engineAssembly)
            {
                return !t.IsInterface;
            }
            if (t.FullName != null && t.FullName.StartsWith("System.", StringComparison.Ordinal))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !t.IsGenericTypeDefinition;
        }

        private static bool NeedsDeepCopy(Type structType)
        {
            bool deep;
            if (s_deepStructs.TryGetValue(structType, out deep))
            {
                return deep;
            }
            s_deepStructs[structType] = false;
            foreach (FieldInfo f in structType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type ft = f.FieldType;
                if ((!ft.IsValueType && ft != typeof(string)) || (ft.IsValueType && !ft.IsPrimitive && !ft.IsEnum && ft != structType && NeedsDeepCopy(ft)))
                {
                    deep = true;
                }
            }
            s_deepStructs[structType] = deep;
            return deep;
        }

        private object Copy(object value, int depth)
        {
            if (value == null)
            {
                // A null stays null in the copy, while Unity's serialiser turns a null field of a
                // serializable class type into a new instance.
                return null;
            }
            Object obj = value as Object;
            if ((object)obj != null)
            {
                return Mapped(obj);
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal || value is Delegate || value is Type || value is MemberInfo)
            {
                return value;
            }
            if (t.IsValueType)
            {
                if (!NeedsDeepCopy(t) || t.FullName.StartsWith("System.", StringComparison.Ordinal))
                {
                    return value;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    f.SetValue(value, Copy(f.GetValue(value), depth + 1));
                }
                return value;
            }
            object done;
            // A value reached again through another field resolves to the same copy, so shared
            // instances stay shared in the copy; Unity's default serialisation gives each such
            // field its own separate copy of a plain serializable class.
            if (m_map.TryGetValue(value, out done))
            {
                return done;
            }
            if (depth > 10)
            {
                return value;
            }
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(t.GetElementType(), source.Length);
                m_map[value] = array;
                for (int i = 0; i < source.Length; i++)
                {
                    array.SetValue(Copy(source.GetValue(i), depth + 1), i);
                }
                return array;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                m_map[value] = list;
                foreach (object item in (IList)value)
                {
                    list.Add(Copy(item, depth + 1));
                }
                return list;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary dict = (IDictionary)Activator.CreateInstance(t);
                m_map[value] = dict;
                foreach (DictionaryEntry e in (IDictionary)value)
                {
                    dict[Copy(e.Key, depth + 1)] = Copy(e.Value, depth + 1);
                }
                return dict;
            }
            bool own = t.Assembly == s_engineAssembly ||
                       (t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System.", StringComparison.Ordinal));
            if (!own)
            {
                return value;
            }
            // The copy has the value's runtime type, whereas Unity's default serialisation of
            // plain serializable classes keeps only the field's declared type.
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
            m_map[value] = copy;
            CopyFields(value, copy);
            return copy;
        }
    }
}
