// Stand-in for Unity's Debug: each log call prints one line to the console and raises
// EngineHost.Logged; the drawing calls do nothing.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Debug
    {
        internal static void Write(string type, string message)
        {
            Console.Out.WriteLine(type + ": " + message.Replace("\r", "").Replace("\n", " | "));
            EngineHost.RaiseLogged(type, message);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message) { Write("Log", Text(message)); }
        /// <summary>
        /// The context object is ignored, whereas Unity attaches it to the log entry so the editor
        /// can point at it.
        /// </summary>
        public static void Log(object message, Object context) { Write("Log", Text(message)); }
        public static void LogWarning(object message) { Write("Warning", Text(message)); }
        public static void LogWarning(object message, Object context) { Write("Warning", Text(message)); }
        public static void LogError(object message) { Write("Error", Text(message)); }
        public static void LogError(object message, Object context) { Write("Error", Text(message)); }

        public static void LogException(Exception exception)
        {
            string where = "";
            StackFrame frame = new StackTrace(exception, false).GetFrame(0);
            if (frame != null && frame.GetMethod() != null)
            {
                where = " (at " + frame.GetMethod().DeclaringType + "." + frame.GetMethod().Name + ")";
            }
            Write("Error", exception.GetType().Name + ": " + exception.Message + where);
        }

        public static void LogException(Exception exception, Object context) { LogException(exception); }

        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        /// <summary>
        /// Always false, whereas Unity gives true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
    }
}
