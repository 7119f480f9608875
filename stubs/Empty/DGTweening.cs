// Stand-in for DOTween (DG.Tweening): only the namespace, which src imports without using anything from it.
namespace DG.Tweening
{
    internal static class NamespacePlaceholder
    {
    }
}
