// Stand-in for the YAds ad SDK's DraraVia namespace, which two callers import though the ad types they use are global.
namespace DraraVia
{
    internal static class NamespacePlaceholder
    {
    }
}
