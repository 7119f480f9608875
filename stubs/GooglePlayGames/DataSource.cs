// Stand-in for Google Play Games' DataSource (GooglePlayGames.BasicApi): where a read may come from; the local stand-in has one source.
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork = 1,
        ReadNetworkOnly = 2
    }
}
