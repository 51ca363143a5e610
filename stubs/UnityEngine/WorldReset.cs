// Stand-in helper (no Unity counterpart): puts the world stand-ins' static state back to the
// engine's start values; EngineHost.Reset calls it.
namespace UnityEngine
{
    internal static class WorldReset
    {
        internal static void Reset()
        {
            Physics.ResetState();
            AudioListener.ResetState();
        }
    }
}
