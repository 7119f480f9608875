using System;

/// <summary>
/// A car's upgrade level, with the price of each level and the level-up event.
/// </summary>
[Serializable]
public class CarProgressController
{
    public delegate void CarProgressLevelUpCallBack(CarInfo carInfo);
    public static event CarProgressLevelUpCallBack OnCarProgressLevelUp;

    public int level
    {
        get { throw new NotImplementedException("cars, issue 5"); }
    }

    /// <summary>
    /// The entry of the current level.
    /// </summary>
    public CarProgress progress
    {
        get { throw new NotImplementedException("cars, issue 5"); }
    }

    public int GetHighLevel()
    {
        throw new NotImplementedException("cars, issue 5");
    }

    public bool isHighLevel()
    {
        throw new NotImplementedException("cars, issue 5");
    }

    public CarProgress GetNextLevel()
    {
        throw new NotImplementedException("cars, issue 5");
    }

    public void IncreaseLevel()
    {
        throw new NotImplementedException("cars, issue 5");
    }
}
