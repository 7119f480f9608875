using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of ManagerCarDiscountOffer: the car offers on show.
/// </summary>
[Serializable]
public class _ManagerDiscountCarOffer
{
    public List<CarDiscountOffer> carOfferSelected = new List<CarDiscountOffer>();
}
