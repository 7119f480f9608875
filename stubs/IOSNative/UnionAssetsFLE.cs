// Stand-in for iOS Native's UnionAssets.FLE namespace: only the namespace, which src imports without using anything from it.
namespace UnionAssets.FLE
{
    internal static class NamespacePlaceholder
    {
    }
}
