// Stand-in for Unity's Application: scene loading (through the host's registered scenes), the
// platform (Android), OpenURL and paths.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static void LoadLevel(string name)
        {
            Engine.RequestLoad(name);
        }

        public static void LoadLevel(int index)
        {
            Engine.RequestLoad(index);
        }

        public static int loadedLevel { get { return Engine.s_loadedLevel; } }

        public static string loadedLevelName { get { return Engine.s_loadedLevelName; } }

        public static bool isLoadingLevel { get { return Engine.s_loading; } }

        public static int levelCount { get { return Engine.s_scenes.Count; } }

        /// <summary>
        /// The address is only logged, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        /// <summary>
        /// Fixed to Android whatever machine runs this, whereas Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static bool isEditor { get { return false; } }

        public static bool isMobilePlatform { get { return true; } }

        public static void Quit()
        {
            Engine.s_quitRequested = true;
        }

        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }

        public static string temporaryCachePath { get { return Directory.GetCurrentDirectory(); } }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }
}
