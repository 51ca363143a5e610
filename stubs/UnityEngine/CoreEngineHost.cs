// Stand-in helper (no Unity counterpart): the host's and the tests' door into the engine - scenes,
// resources, prefab assets, frames, touches and keys, logs.
using System;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static float s_frameTime = 1f / 30f;

        public static float FrameTime
        {
            get { return s_frameTime; }
            set { s_frameTime = value; }
        }

        public static int FrameCount { get { return Time.s_frameCount; } }

        public static string PrefsPath
        {
            get { return PlayerPrefs.s_path; }
            set { PlayerPrefs.SetPath(value); }
        }

        public static event Action<string> SceneLoaded;

        public static event Action<string, string> Logged;

        public static bool QuitRequested { get { return Engine.s_quitRequested; } }

        internal static void RaiseLogged(string type, string message)
        {
            Action<string, string> handler = Logged;
            if (handler != null)
            {
                handler(type, message);
            }
        }

        internal static void RaiseSceneLoaded(string name)
        {
            Action<string> handler = SceneLoaded;
            if (handler != null)
            {
                handler(name);
            }
        }

        public static void Reset()
        {
            Engine.ResetAll();
            Time.ResetState();
            Input.ResetState();
            Random.seed = 0;
            WorldReset.Reset();
            // The scene listeners belong to the session that is ending.
            SceneLoaded = null;
        }

        public static void RegisterScene(string name, Action build)
        {
            Engine.s_scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>(name, build));
        }

        public static void RegisterResource(string path, Object asset)
        {
            Engine.s_resources[path] = asset;
        }

        public static IDisposable Assets()
        {
            Engine.s_assetScope++;
            return new AssetScope();
        }

        private sealed class AssetScope : IDisposable
        {
            private bool m_closed;

            public void Dispose()
            {
                if (!m_closed)
                {
                    m_closed = true;
                    Engine.s_assetScope--;
                }
            }
        }

        public static void Step()
        {
            Engine.Step(s_frameTime);
        }

        public static void RunFor(float seconds)
        {
            double elapsed = 0;
            while (elapsed + 1e-6 < seconds)
            {
                Step();
                elapsed += s_frameTime;
            }
        }

        public static void SetTouch(Vector2 position)
        {
            int frame = Input.EventFrame;
            if (!Input.s_touching)
            {
                Input.s_touching = true;
                Input.s_touchBeganFrame = frame;
                Input.s_touchDelta = Vector2.zero;
            }
            else if (position != Input.s_touchPosition)
            {
                Input.s_touchDelta = position - Input.s_touchPosition;
                Input.s_touchMovedFrame = frame;
            }
            Input.s_touchPosition = position;
        }

        public static void EndTouch()
        {
            Input.s_touching = false;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down && Input.s_keysHeld.Add(key))
            {
                Input.s_keyDownFrame[key] = Input.EventFrame;
            }
            else if (!down && Input.s_keysHeld.Remove(key))
            {
                Input.s_keyUpFrame[key] = Input.EventFrame;
            }
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.s_axes[axisName] = value;
        }
    }
}
