using System.Collections.Generic;

/// <summary>
/// The three prizes a challenge offers.
/// </summary>
[System.Serializable]
public class SlotsThimblerig
{
    public Prize prize1;
    public Prize prize2;
    public Prize prize3;

    public List<Prize> GetRoulettePrizeList()
    {
        return new List<Prize> { prize1, prize2, prize3 };
    }
}
