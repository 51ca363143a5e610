// Stand-in helper (no Unity counterpart): the engine's object lists and its lifecycle - Awake,
// OnEnable/OnDisable, Start, the frame loop, Destroy, scene loading - that EngineHost drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static partial class Engine
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Behaviour> s_behaviours = new List<Behaviour>();
        internal static readonly List<KeyValuePair<string, Action>> s_scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly Dictionary<string, Object> s_resources = new Dictionary<string, Object>();

        private sealed class PendingDestroy
        {
            public Object target;
            public double due;
        }

        private static readonly List<PendingDestroy> s_destroys = new List<PendingDestroy>();
        private static readonly List<GameObject> s_buildCreated = new List<GameObject>();
        private static readonly List<Behaviour> s_snapshot = new List<Behaviour>();

        internal static int s_assetScope;
        internal static bool s_building;
        internal static bool s_inStep;
        internal static bool s_loading;
        internal static bool s_quitRequested;
        internal static int s_loadedLevel;
        internal static string s_loadedLevelName = "";
        private static int s_pendingLevel = -1;
        private static double s_fixedAccumulator;
        private static bool s_hasDead;

        // ---- objects ----

        internal static void RegisterGameObject(GameObject go)
        {
            go.m_isAsset = s_assetScope > 0;
            s_objects.Add(go);
            if (s_building && !go.m_isAsset)
            {
                go.m_createdInBuild = true;
                s_buildCreated.Add(go);
            }
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            for (int i = 0; i < s_objects.Count; i++)
            {
                GameObject go = s_objects[i];
                if (!go.m_destroyed && !go.m_isAsset)
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                    continue;
                }
                foreach (Component c in go.m_components)
                {
                    if (!c.m_destroyed && type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found;
        }

        internal static Component AddComponent(GameObject go, Type type, bool activate)
        {
            if ((object)go == null || go.m_destroyed)
            {
                return null;
            }
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (needed != null && !needed.IsAbstract && go.GetComponent(needed) == null)
                    {
                        AddComponent(go, needed, activate);
                    }
                }
            }
            Component c = CreateComponent(go, type);
            Behaviour b = c as Behaviour;
            if (activate && b != null)
            {
                RefreshBehaviour(b);
            }
            return c;
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = go;
            go.m_components.Add(c);
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                b.m_methods = ScriptMethods.Of(type);
                if (!go.m_isAsset)
                {
                    s_behaviours.Add(b);
                }
            }
            return c;
        }

        private static readonly Dictionary<string, Type> s_typesByName = new Dictionary<string, Type>();

        internal static Type FindType(string className)
        {
            Type found;
            if (s_typesByName.TryGetValue(className, out found))
            {
                return found;
            }
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && t.Name == className && typeof(Component).IsAssignableFrom(t))
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            if (found != null)
            {
                s_typesByName[className] = found;
            }
            return found;
        }

        internal static bool TypeHasName(Type t, string name)
        {
            return t.Name == name;
        }

        // ---- activation ----

        // Brings one behaviour's Awake / OnEnable / OnDisable in line with its object's state.
        internal static void RefreshBehaviour(Behaviour b)
        {
            GameObject go = b.m_gameObject;
            if (b.m_destroyed || (object)go == null || go.m_isAsset || (s_building && go.m_createdInBuild))
            {
                return;
            }
            bool active = !go.m_destroyed && go.activeInHierarchy;
            if (active && !b.m_awoken)
            {
                b.m_awoken = true;
                Call(b, b.m_methods.Awake);
                if (b.m_destroyed)
                {
                    return;
                }
                active = !go.m_destroyed && go.activeInHierarchy;
            }
            bool want = active && b.m_enabled && b.m_awoken;
            if (want && !b.m_onEnableCalled)
            {
                b.m_onEnableCalled = true;
                Call(b, b.m_methods.OnEnable);
            }
            else if (!want && b.m_onEnableCalled)
            {
                b.m_onEnableCalled = false;
                Call(b, b.m_methods.OnDisable);
            }
            if (!active && b is MonoBehaviour)
            {
                StopAllCoroutines((MonoBehaviour)b);
            }
        }

        internal static void RefreshObject(GameObject go)
        {
            Component[] comps = go.m_components.ToArray();
            foreach (Component c in comps)
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    RefreshBehaviour(b);
                }
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.m_destroyed)
            {
                return;
            }
            RefreshObject(go);
            Transform[] children = go.m_transform.m_children.ToArray();
            foreach (Transform child in children)
            {
                RefreshTree(child.m_gameObject);
            }
        }

        internal static void OnParentChanged(GameObject go)
        {
            Transform p = go.m_transform.m_parent;
            if (p != null && p.m_gameObject.m_isAsset && !go.m_isAsset)
            {
                foreach (GameObject g in PreOrder(go))
                {
                    g.m_isAsset = true;
                }
            }
            RefreshTree(go);
        }

        internal static List<GameObject> PreOrder(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            AddPreOrder(root.m_transform, list);
            return list;
        }

        private static void AddPreOrder(Transform t, List<GameObject> list)
        {
            list.Add(t.m_gameObject);
            foreach (Transform child in t.m_children)
            {
                AddPreOrder(child, list);
            }
        }

        // Calls a lifecycle or message method; a returned IEnumerator starts as a coroutine and an
        // exception is logged, as the engine does.
        internal static bool Call(Behaviour b, MethodInfo m, params object[] args)
        {
            if (m == null)
            {
                return false;
            }
            object result;
            try
            {
                result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return true;
            }
            // Any invoked method that returns an IEnumerator becomes a coroutine, Awake and the
            // update methods included, whereas Unity runs only Start and some event messages this
            // way.
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = b as MonoBehaviour;
            if (routine != null && mb != null)
            {
                StartCoroutine(mb, routine, null);
            }
            return true;
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            PendingDestroy d = new PendingDestroy();
            d.target = obj;
            d.due = Time.s_time + t;
            s_destroys.Add(d);
        }

        private static void ProcessDestroys()
        {
            for (int round = 0; round < 10 && s_destroys.Count > 0; round++)
            {
                List<Object> ready = new List<Object>();
                for (int i = s_destroys.Count - 1; i >= 0; i--)
                {
                    if (s_destroys[i].due <= Time.s_time + 1e-6)
                    {
                        ready.Add(s_destroys[i].target);
                        s_destroys.RemoveAt(i);
                    }
                }
                if (ready.Count == 0)
                {
                    break;
                }
                for (int i = ready.Count - 1; i >= 0; i--)
                {
                    DestroyNow(ready[i]);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            Component c = obj as Component;
            if ((object)c != null)
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    if (b.m_onEnableCalled)
                    {
                        b.m_onEnableCalled = false;
                        Call(b, b.m_methods.OnDisable);
                    }
                    if (b.m_awoken)
                    {
                        Call(b, b.m_methods.OnDestroy);
                    }
                    s_hasDead = true;
                }
                c.m_destroyed = true;
                if (c.m_gameObject != null)
                {
                    c.m_gameObject.m_components.Remove(c);
                }
                return;
            }
            obj.m_destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> tree = PreOrder(go);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && !b.m_destroyed && b.m_onEnableCalled)
                    {
                        b.m_onEnableCalled = false;
                        Call(b, b.m_methods.OnDisable);
                    }
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && !b.m_destroyed && b.m_awoken)
                    {
                        Call(b, b.m_methods.OnDestroy);
                    }
                }
            }
            foreach (GameObject g in tree)
            {
                g.m_destroyed = true;
                foreach (Component c in g.m_components)
                {
                    c.m_destroyed = true;
                }
            }
            go.m_transform.SetParentRaw(null);
            s_hasDead = true;
        }

        private static void Compact()
        {
            if (!s_hasDead)
            {
                return;
            }
            s_hasDead = false;
            s_objects.RemoveAll(g => g.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
        }

        // ---- frame ----

        internal static void Step(float frameTime)
        {
            if (s_inStep)
            {
                throw new InvalidOperationException("EngineHost.Step called inside a frame.");
            }
            ProcessDestroys();
            s_inStep = true;
            try
            {
                Time.s_frameCount++;
                Time.s_unscaledDeltaTime = frameTime;
                Time.s_unscaledTime += frameTime;
                // deltaTime is the raw frame time times timeScale with no upper limit, whereas
                // Unity clamps it to Time.maximumDeltaTime. So here one long frame feeds the whole
                // gap into the fixed-step loop below.
                Time.s_deltaTime = frameTime * Time.s_timeScale;
                Time.s_time += Time.s_deltaTime;

                TakeSnapshot();
                foreach (Behaviour b in s_snapshot)
                {
                    if (!b.m_destroyed && !b.m_started && b.m_onEnableCalled)
                    {
                        b.m_started = true;
                        Call(b, b.m_methods.Start);
                    }
                }

                float fixedDt = Time.s_fixedDeltaTime;
                if (fixedDt > 0f)
                {
                    s_fixedAccumulator += Time.s_deltaTime;
                    while (s_fixedAccumulator >= fixedDt - 1e-7)
                    {
                        s_fixedAccumulator -= fixedDt;
                        Time.s_fixedTime += fixedDt;
                        Time.s_inFixedStep = true;
                        try
                        {
                            RunUpdates(1);
                            Physics.Simulate(fixedDt);
                        }
                        finally
                        {
                            Time.s_inFixedStep = false;
                        }
                    }
                }

                RunUpdates(0);
                RunInvokes();
                RunCoroutines();
                RunUpdates(2);
                ProcessDestroys();
                Compact();
                CompactTimers();
            }
            finally
            {
                s_inStep = false;
                Time.s_inFixedStep = false;
            }
            ProcessPendingLoad();
        }

        private static void TakeSnapshot()
        {
            s_snapshot.Clear();
            s_snapshot.AddRange(s_behaviours);
        }

        // kind: 0 Update, 1 FixedUpdate, 2 LateUpdate.
        private static void RunUpdates(int kind)
        {
            TakeSnapshot();
            foreach (Behaviour b in s_snapshot)
            {
                if (b.m_destroyed || !b.m_onEnableCalled)
                {
                    continue;
                }
                if (!b.m_started)
                {
                    // Made during this frame's Start calls: it starts before its first update.
                    if (kind == 2)
                    {
                        continue;
                    }
                    b.m_started = true;
                    Call(b, b.m_methods.Start);
                    if (b.m_destroyed || !b.m_onEnableCalled)
                    {
                        continue;
                    }
                }
                MethodInfo m = kind == 0 ? b.m_methods.Update : kind == 1 ? b.m_methods.FixedUpdate : b.m_methods.LateUpdate;
                if (m != null)
                {
                    Call(b, m);
                }
            }
        }

        // ---- scenes ----

        internal static void RequestLoad(string name)
        {
            for (int i = 0; i < s_scenes.Count; i++)
            {
                if (s_scenes[i].Key == name)
                {
                    RequestLoad(i);
                    return;
                }
            }
            Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= s_scenes.Count)
            {
                Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            s_pendingLevel = index;
            if (!s_inStep && !s_loading)
            {
                ProcessPendingLoad();
            }
        }

        private static void ProcessPendingLoad()
        {
            while (s_pendingLevel >= 0 && !s_inStep && !s_loading)
            {
                int index = s_pendingLevel;
                s_pendingLevel = -1;
                LoadNow(index);
            }
        }

        private static void LoadNow(int index)
        {
            s_loading = true;
            try
            {
                List<GameObject> roots = new List<GameObject>();
                foreach (GameObject go in SceneObjects())
                {
                    if (go.m_transform.m_parent == null && !go.m_dontDestroyOnLoad)
                    {
                        roots.Add(go);
                    }
                }
                foreach (GameObject go in roots)
                {
                    DestroyNow(go);
                }
                Compact();

                string name = s_scenes[index].Key;
                s_loadedLevel = index;
                s_loadedLevelName = name;

                s_buildCreated.Clear();
                s_building = true;
                try
                {
                    s_scenes[index].Value();
                }
                finally
                {
                    s_building = false;
                    foreach (GameObject go in s_buildCreated)
                    {
                        go.m_createdInBuild = false;
                    }
                }
                List<GameObject> created = new List<GameObject>(s_buildCreated);
                s_buildCreated.Clear();
                foreach (GameObject go in created)
                {
                    if (!go.m_destroyed && !go.m_isAsset)
                    {
                        RefreshObject(go);
                    }
                }

                ProcessDestroys();
                Compact();

                List<GameObject> all = new List<GameObject>(SceneObjects());
                foreach (GameObject go in all)
                {
                    if (!go.m_destroyed && go.activeInHierarchy)
                    {
                        Messages.Send(go, "OnLevelWasLoaded", index, true, SendMessageOptions.DontRequireReceiver);
                    }
                }
                EngineHost.RaiseSceneLoaded(name);
            }
            finally
            {
                s_loading = false;
            }
        }

        // ---- reset ----

        internal static void ResetAll()
        {
            s_pendingLevel = -1;
            s_building = false;
            s_buildCreated.Clear();
            s_assetScope = 0;
            for (int round = 0; round < 10; round++)
            {
                List<GameObject> roots = new List<GameObject>();
                foreach (GameObject go in s_objects)
                {
                    if (!go.m_destroyed && go.m_transform.m_parent == null)
                    {
                        roots.Add(go);
                    }
                }
                if (roots.Count == 0)
                {
                    break;
                }
                foreach (GameObject go in roots)
                {
                    DestroyNow(go);
                }
                s_objects.RemoveAll(g => g.m_destroyed);
            }
            foreach (GameObject go in s_objects)
            {
                go.m_destroyed = true;
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_destroys.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_scenes.Clear();
            s_resources.Clear();
            s_hasDead = false;
            s_loading = false;
            s_quitRequested = false;
            s_loadedLevel = 0;
            s_loadedLevelName = "";
            s_fixedAccumulator = 0;
        }
    }
}
