// Stand-in for the ironSource ads SDK's small types: ad unit names, banner size and position, placement and error.
public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
    public const string INTERSTITIAL = "interstitial";
    public const string BANNER = "banner";
}

public class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize SMART_BANNER = new IronSourceBannerSize("SMART");

    readonly string description;

    IronSourceBannerSize(string description)
    {
        this.description = description;
    }

    public override string ToString()
    {
        return description;
    }
}

public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2
}

/// <summary>
/// Unlike the SDK's IronSourcePlacement, which has getPlacementName, getRewardName and
/// getRewardAmount, this stub keeps the three values private and shows them only through ToString.
/// </summary>
public class IronSourcePlacement
{
    readonly string placementName;
    readonly string rewardName;
    readonly int rewardAmount;

    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
        this.placementName = placementName;
        this.rewardName = rewardName;
        this.rewardAmount = rewardAmount;
    }

    public override string ToString()
    {
        return placementName + " : " + rewardName + " : " + rewardAmount;
    }
}

public class IronSourceError
{
    readonly int code;
    readonly string description;

    public IronSourceError(int errorCode, string errorDescription)
    {
        code = errorCode;
        description = errorDescription;
    }

    internal static IronSourceError NoFill()
    {
        return new IronSourceError(509, "No ads to show");
    }

    public string getDescription()
    {
        return description;
    }

    public override string ToString()
    {
        return code + " : " + description;
    }
}
