// Stand-in for the YAds ad SDK's YAdsPosition (global namespace, as its callers use it without a using): the position id passed where an ad slot number goes.
public static class YAdsPosition
{
    public const int CENTER = 0;
}
