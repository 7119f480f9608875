// Stand-in for HOTween (Holoville.HOTween): only the namespace, which src imports without using anything from it.
namespace Holoville.HOTween
{
    internal static class NamespacePlaceholder
    {
    }
}
