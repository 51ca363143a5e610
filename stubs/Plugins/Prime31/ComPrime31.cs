// Stand-in for Prime31's com.prime31 namespace: src/MagnetHelmet.cs imports it but uses nothing
// from it, so the namespace only has to exist.
namespace com.prime31
{
    internal static class ComPrime31
    {
    }
}
