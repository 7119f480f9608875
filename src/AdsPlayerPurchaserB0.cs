using System;

/// <summary>
/// One entry of the remote configuration's ads_values.ads_player_purchaser list. No field is read in src/ yet.
/// </summary>
[Serializable]
public class AdsPlayerPurchaserB0
{
}
