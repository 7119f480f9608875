// Stand-in for MasterAudio (DarkTonic.MasterAudio): only the namespace, which src imports without using anything from it.
namespace DarkTonic.MasterAudio
{
    internal static class NamespacePlaceholder
    {
    }
}
