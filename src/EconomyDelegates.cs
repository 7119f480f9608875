/// <summary>
/// Called once a purchase has been paid.
/// </summary>
public delegate void DoPurchase();

/// <summary>
/// Called when an ad closes.
/// </summary>
public delegate void DoSomethingOnCloseAds();
