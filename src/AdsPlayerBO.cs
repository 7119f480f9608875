using System;

/// <summary>
/// One entry of the remote configuration's ads_values.ads_player list. No field is read in src/ yet.
/// </summary>
[Serializable]
public class AdsPlayerBO
{
}
