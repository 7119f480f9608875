// Stand-in for Unity IAP (UnityEngine.Purchasing): only the namespace, which src imports without using anything from it; no store is reached.
namespace UnityEngine.Purchasing
{
    internal static class NamespacePlaceholder
    {
    }
}
