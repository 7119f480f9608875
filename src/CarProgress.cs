using System;

/// <summary>
/// One upgrade level of a car and what it costs.
/// </summary>
[Serializable]
public class CarProgress
{
    public int level;
    public Price[] prices;
}
